/*
 * Runs game scripts from two assemblies, reached through the part1 and part3 aliases, inside the
 * stubbed engine. Each test builds objects with Scene helpers, steps Engine frames and feeds keys,
 * clicks or SendMessage calls. It then checks GameStat values, transforms or what was drawn. xUnit
 * makes a new instance per test, so the constructor's reset runs before every one. Prefab, Ghoul,
 * Effects and Waypoint build the shared fixtures: inactive templates, monsters with an Animator
 * and a CharacterController, the fireball and particle pools, and tagged patrol nodes with a
 * marker child.
 */
extern alias part1;
extern alias part3;
using System.Linq;
using UnityEngine;
using Xunit;
using Monster = part1::Monster;
using Beh = part1::Beh;
using TurnBasedBattle = part1::TurnBasedBattle;
using NPCAndMonsterAI = part3::NPCAndMonsterAI;
using WeaponCotrol = part3::WeaponCotrol;
using Posession = part3::Posession;

namespace Game.Tests
{
    /// <summary>Jobs E1-E11: monsters, battles, damage, drops, spawns, waypoints, creature AI, weapons.</summary>
    public class CombatTests
    {
        public CombatTests()
        {
            Scene.Fresh();
            // Zeroed so that budget returned by deaths counts up from nothing: E1 expects 1 after
            // one kill, and E7 sets its own starting value of 1.
            GameStat.MaxMonsters = 0;
        }

        /// <summary>A prefab: an object under an inactive holder, so it never wakes but its copies do.</summary>
        static T Prefab<T>(string name, System.Action<T> inspector = null) where T : Component
        {
            var holder = Scene.Object("Prefabs");
            // The holder is inactive, so the template under it is not active in the hierarchy and
            // its scripts stay idle. Copies carry the "(Clone)" suffix that E1, E3 and E6 look up.
            holder.SetActive(false);
            var go = Scene.Object(name);
            go.transform.SetParent(holder.transform, false);
            var c = go.AddComponent<T>();
            inspector?.Invoke(c);
            return c;
        }

        static Monster Ghoul(Vector3 at, System.Action<Monster> inspector)
        {
            var m = Scene.Add<Monster>("Ghoul", m =>
            {
                // Added before the test's own settings run. E1 reads the controller after death,
                // and E5 reads the animator.
                m.gameObject.AddComponent<Animator>();
                m.gameObject.AddComponent<CharacterController>();
                inspector(m);
            }, at, "Monster");
            // Turns each monster toward the origin: from (0,0,-8) that is +z. A monster placed at
            // the origin keeps its rotation, since LookAt skips a zero direction.
            m.transform.LookAt(Vector3.zero);
            return m;
        }

        [Fact]
        public void E1_Monster_sees_the_player_closes_in_strikes_and_dies_once_with_its_rewards()
        {
            Scene.Hosted("Game");
            var bones = Prefab<Transform>("Bones").gameObject;
            var m = Ghoul(new Vector3(0, 0, -8), m => // behind the player, clear of the sign ahead
            {
                m.Behavior = Beh.Agressive; m.MonsterDamage = 20; m.ExpAndPoints = new Vector2(30, 5); m.Coins = 7;
                m.CreateOnDeath = bones;
            });
            var watcher = Ghoul(new Vector3(0, 0, -30), m => { m.Behavior = Beh.Agressive; m.UsingFieldOfView = true; m.Patrolling = part1::Patrol.StandStill; });
            // Overrides Ghoul's LookAt: from z = -30, facing the origin would be +z, so -z turns
            // it away.
            watcher.transform.rotation = Quaternion.LookRotation(-Vector3.forward);

            Engine.Frames(200);
            Assert.Equal(-30f, watcher.transform.position.z, 3); // beyond its alarm range and facing away
            // The striker has walked 3.5 to 4.5 units from -8 and stopped at striking distance.
            Assert.InRange(m.transform.position.z, -4.5f, -3.5f);
            Assert.Equal(80f, GameStat.PlayerHP);

            m.SendMessage("TakeDamage", 150f);
            Engine.Frames(5);
            // Each reward is paid once: ExpAndPoints (30, 5) goes to experience and score slot 0,
            // and Coins 7 to coin slot 0. One unit of monster budget comes back on top of the
            // constructor's 0. The five frames give a repeated death path time to pay twice.
            Assert.Equal((30, 5, 7, 1), (GameStat.CurrentExp, GameStat.CurrScore[0], GameStat.CoinsTotal[0], GameStat.MaxMonsters));
            // Single also proves CreateOnDeath spawned exactly one copy.
            Assert.Single(Engine.Live(), g => g.name == "Bones(Clone)");
            Assert.False(m.GetComponent<CharacterController>().enabled);
        }

        [Fact]
        public void E1_Monster_waits_while_there_is_no_player_and_strikes_without_an_animator()
        {
            Scene.Add<Monster>("Rat", m => { m.gameObject.AddComponent<CharacterController>(); m.Behavior = Beh.Agressive; m.MonsterDamage = 20; },
                new Vector3(0, 0, -8), "Monster");
            // Five frames pass with no player in the scene, so the monster's update must cope with
            // a missing target.
            Engine.Frames(5);
            // The player arrives only now, after the monster has started.
            Host.Scenes.Build(Host.Scenes.PlayScene);
            Engine.Frames(200);
            // The same 80 as in E1 shows the strike lands although the Rat has no Animator.
            Assert.Equal(80f, GameStat.PlayerHP);
        }

        [Fact]
        public void E1_Monster_patrols_out_and_back_from_the_nearest_waypoint_and_an_escaping_one_leaves_at_the_EscapePoint()
        {
            Scene.Object("Player", new Vector3(0, 0, -50), "Player");
            Waypoint("Post", new Vector3(0, 0, 10));
            var rest = Waypoint("Rest", new Vector3(20, 0, 0));
            Waypoint("EscapePoint", new Vector3(20, 0, 12));
            // Post lies 10 from the origin and Rest 20, so Post is the guard's nearest waypoint.
            var guard = Ghoul(Vector3.zero, m => m.Patrolling = part1::Patrol.TwoPointPatrol);
            var coward = Ghoul(new Vector3(20, 0, 0), m => { m.Behavior = Beh.Escaping; m.Patrolling = part1::Patrol.AdvancedPatrol; m.WaypointO = rest.gameObject; });
            Engine.Frame();
            // Damage sets the Escaping monster running, and by the end it has left through the
            // EscapePoint.
            coward.SendMessage("TakeDamage", 10f);

            Engine.Frames(220);
            // Near Post (z 10) but short of it: the guard stops between 7.5 and 8.5.
            Assert.InRange(guard.transform.position.z, 7.5f, 8.5f);
            Engine.Frames(200);
            // 200 frames later the guard is back close to its start at z 0.
            Assert.InRange(guard.transform.position.z, 1f, 2.5f);
            Assert.True(coward == null);
        }

        [Fact]
        public void E2_TurnBasedBattle_started_by_a_monster_ends_when_it_is_beaten()
        {
            Scene.Hosted("Game");
            // A fixed seed repeats the battle's random rolls, so the health range below holds on
            // every run.
            Random.InitState(3);
            // Slot 0 of WeaponID names item 9. The third option needs GameStat.Item[9], which is
            // set further down.
            Scene.Add<TurnBasedBattle>("Battle", b => b.WeaponID[0] = 9);
            var m = Ghoul(new Vector3(0, 0, 3), m =>
            {
                m.Behavior = Beh.TurnBasedEnemy; m.MonsterHP = 60; m.MonsterDamage = 10; m.MonsterName = new[] { "Rat", "Крыса" };
            });
            GameStat.PlayerMP = 30;
            // Steps until Turn reaches 3, the value at which the loop below makes its presses, or
            // for at most 300 frames.
            for (int i = 0; i < 300 && GameStat.Turn != 3; i++) Engine.Frame();
            // The label uses the first MonsterName entry, which matches the stub's English
            // systemLanguage.
            Assert.Contains("Rat Has attacked you", Scene.Drawn("Label"));
            Assert.InRange(GameStat.PlayerHP, 90, 95);

            Engine.Press(KeyCode.Alpha3); // no knife yet: nothing happens
            Engine.Frame();
            // Only two options are drawn while item 9 is missing.
            Assert.Equal(new[] { "1. Attack x1", "2. Concentrate" }, Scene.Drawn());
            Engine.Press(KeyCode.Alpha2);
            Engine.Frame();
            // Concentrate cost 10 MP: 30 before, 20 after.
            Assert.Equal(20f, GameStat.PlayerMP);
            // The first button is now labelled "Attack x2" after Concentrate, and clicking it uses
            // up the turn.
            Engine.Click("1. Attack x2");
            Engine.Frame();
            Assert.NotEqual(3, GameStat.Turn);

            // With item 9 held, each turn presses 3 until the monster's HP reaches 0 or 2000
            // frames pass.
            GameStat.Item[9] = 1;
            for (int i = 0; i < 2000 && m.MonsterHP > 0; i++)
            {
                if (GameStat.Turn == 3) Engine.Press(KeyCode.Alpha3);
                Engine.Frame();
            }
            Engine.Frames(2);
            // Two more frames let the battle close, and Turn goes back to 0.
            Assert.Equal(0, GameStat.Turn);
            Assert.True(m.MonsterHP <= 0 && GameStat.PlayerHP > 0);
            Assert.False(m.GetComponent<CharacterController>().enabled);
        }

        [Fact]
        public void E2_The_battle_also_ends_when_the_monster_beats_the_player()
        {
            Scene.Hosted("Game");
            Scene.Add<TurnBasedBattle>("Battle");
            Ghoul(new Vector3(0, 0, 3), m => { m.Behavior = Beh.TurnBasedEnemy; m.MonsterDamage = 30; });
            GameStat.PlayerHP = 10;
            // MonsterDamage 30 against 10 HP: one hit is enough.
            for (int i = 0; i < 300 && GameStat.PlayerHP > 0; i++) Engine.Frame();
            // Health is expected to stop at 0 rather than go negative, and the battle to end with
            // Turn 0.
            Assert.Equal((0f, 0), (GameStat.PlayerHP, GameStat.Turn));
        }

        /// <summary>The effects pools of a scene: Fireballs with its four particle prefabs.</summary>
        static part1::Fireballs Effects()
        {
            ParticleSystem Fx(string name) => Prefab<ParticleSystem>(name);
            var fly = Fx("FireBall");
            // Only the fireball template gets FireballFly; Explosion, Dust and Blood stay plain
            // particle templates.
            fly.gameObject.AddComponent<part1::FireballFly>();
            return Scene.Add<part1::Fireballs>("Effects", f =>
            {
                f.FireBall = fly.gameObject; f.Explosion = Fx("Explosion").gameObject;
                f.Dust = Fx("Dust").gameObject; f.Blood = Fx("Blood").gameObject;
            });
        }

        [Fact]
        public void E3_Damage_receivers_take_the_hits_the_game_sends()
        {
            Effects();
            var player = Scene.Add<part1::DamageRes>("Player", null, default, "Player");
            var car = Scene.Add<part1::DamageRes>("Car", d => d.Car = true);
            var zombie = Ghoul(new Vector3(0, 0, 5), m => m.MonsterHP = 100);
            var head = Scene.Add<part1::ZombieHead>("Head", h => { h.Monster = zombie.gameObject; h.DamageMultiplier = 3; });
            var crate = Scene.Add<part1::Destructble>("Crate", null, new Vector3(3, 0, 0), "Dest");
            var barrel = Scene.Add<part3::Destroyable>("Barrel", d => { d.HP = 10; d.DestrObject = Prefab<Transform>("Debris").gameObject; }, new Vector3(6, 0, 0));
            Engine.Frame();
            // Set after the first frame, once the scene's scripts have started.
            GameStat.PlayerCarHP = 50;

            player.SendMessage("TakeDamage", 12f);
            car.SendMessage("TakeDamage", 12f);
            head.SendMessage("TakeDamage", 10f);
            crate.SendMessage("TakeDamage", 25f);
            barrel.SendMessage("TakeDamage", 25f);

            // Player 100 - 12 = 88, car 50 - 12 = 38, and zombie 100 - 10 × 3 = 70 through the
            // head's DamageMultiplier.
            Assert.Equal((88f, 38f, 70f), (GameStat.PlayerHP, GameStat.PlayerCarHP, zombie.MonsterHP));
            Assert.False(crate.gameObject.activeSelf);
            // The crate hides and a Dust effect plays at the spot where it stood.
            Assert.Contains(part1::Fireballs.Dusts, d => d.GetComponent<ParticleSystem>().isPlaying && d.transform.position == crate.transform.position);
            Assert.False(barrel.gameObject.activeSelf);
            // 25 damage exceeds the barrel's HP of 10, so it hides and a copy of its DestrObject
            // appears at its position.
            Assert.Equal(barrel.transform.position, GameObject.Find("Debris(Clone)").transform.position);
        }

        [Fact]
        public void E4_A_cast_fireball_flies_hurts_the_monster_it_meets_and_explodes()
        {
            Effects();
            var caster = Scene.Object("Caster", new Vector3(0, 1, 0));
            var m = Ghoul(new Vector3(0, 1, 6), m => m.MonsterHP = 100);
            Scene.Object("Player", new Vector3(0, 0, -60), "Player");
            Engine.Frame();
            GameStat.Skills[5] = 2; GameStat.PlayerMP = 50;

            part1::Fireballs.CastFireBall(caster.transform, Vector3.forward, 30);
            // MP 50 → 30, so the cast spent 20 points.
            Assert.Equal(30f, GameStat.PlayerMP);
            Engine.Frames(30);

            // 100 → 70: the fireball dealt 30.
            Assert.Equal(70f, m.MonsterHP);
            var boom = System.Array.Find(part1::Fireballs.Explosions, e => e.GetComponent<ParticleSystem>().isPlaying);
            // The monster stands at z 6, and the explosion lands between 4.5 and 5.5, where the
            // fireball met it.
            Assert.InRange(boom.transform.position.z, 4.5f, 5.5f);
            // The expected startSize of 2 equals the value set in Skills[5].
            Assert.Equal(2f, boom.GetComponent<ParticleSystem>().startSize);
        }

        [Fact]
        public void E5_RagControl_keeps_the_ragdoll_still_until_the_monster_dies()
        {
            Scene.Object("Player", new Vector3(0, 0, -60), "Player");
            var m = Ghoul(Vector3.zero, m =>
            {
                var rag = m.gameObject.AddComponent<part1::RagControl>();
                rag.RagParts = new GameObject[16];            // more than the default 15
                for (int i = 0; i < 2; i++)
                {
                    var part = Scene.Object("Limb" + i);
                    part.transform.SetParent(m.transform, false);
                    part.AddComponent<BoxCollider>(); part.AddComponent<Rigidbody>();
                    rag.RagParts[i] = part;
                }
            });
            // Only slots 0 and 1 of the 16 hold limbs; the rest stay null.
            var limb = m.GetComponent<part1::RagControl>().RagParts[0];
            Engine.Frame();
            // While the monster lives, each limb has its collider off and its body kinematic.
            Assert.False(limb.GetComponent<BoxCollider>().enabled);
            Assert.True(limb.GetComponent<Rigidbody>().isKinematic);

            // After 500 damage both flip back and the Animator is switched off.
            m.SendMessage("TakeDamage", 500f);
            Engine.Frame();
            Assert.True(limb.GetComponent<BoxCollider>().enabled);
            Assert.False(limb.GetComponent<Rigidbody>().isKinematic);
            Assert.False(m.GetComponent<Animator>().enabled);
        }

        [Fact]
        public void E6_A_slain_monster_drops_its_item_and_the_player_walks_over_to_take_it()
        {
            Scene.Hosted("Game");
            var key = Prefab<Transform>("KeyPickup").gameObject;
            Scene.Add<part1::DropController>("Drops", d => { d.Drop[0] = key; d.IDOfDrop[0] = 12; });
            var m = Ghoul(new Vector3(0, 0, 3), m =>
            {
                var drop = m.gameObject.AddComponent<part1::ItemDrop>();
                // ChanseToDrop 100 is what the test relies on for a drop on every run.
                drop.ChanseToDrop = 100; drop.ItemName = new[] { "Key", "Ключ" };
            });
            Engine.Frame();
            m.SendMessage("TakeDamage", 500f);
            Engine.Frames(12);
            var shown = GameObject.Find("KeyPickup(Clone)");
            // The key appears 1 unit above the monster's spot at (0, 0, 3).
            Assert.Equal(new Vector3(0, 1, 3), shown.transform.position);

            // W stays held while the loop runs, until item 12 is counted or 100 frames pass.
            Engine.Hold(KeyCode.W);
            for (int i = 0; i < 100 && GameStat.Item[12] == 0; i++) Engine.Frame();
            Assert.Equal(1, GameStat.Item[12]);
            // The message uses the first ItemName entry and a count of 1.
            Assert.Equal("Key + 1", GameStat.MessageLineText);
            Assert.False(shown.activeSelf);
        }

        [Fact]
        public void E7_Respavner_spends_the_monster_budget_that_each_death_gives_back_once()
        {
            Scene.Object("Player", Vector3.zero, "Player");
            var wolf = Prefab<Monster>("Wolf", m => m.Patrolling = part1::Patrol.StandStill);
            Scene.Add<part1::Respavner>("Den", r =>
            {
                Scene.Object("Marker").transform.SetParent(r.transform, false);
                r.Monster = wolf.gameObject; r.Timer = 1;
            }, new Vector3(0, 0, 20));
            GameStat.MaxMonsters = 1;
            Monster[] Wolves() => Object.FindObjectsOfType<Monster>();

            Engine.Frames(100);
            Assert.Single(Wolves());
            // Spawning one wolf spent the single unit of budget.
            Assert.Equal(0, GameStat.MaxMonsters);
            // The spawner's Marker child no longer exists once it has run.
            Assert.Null(GameObject.Find("Marker"));

            Wolves()[0].SendMessage("TakeDamage", 500f);
            Engine.Frames(150);
            // The dead wolf still counts as a Monster, and one new wolf has spawned. Budget back
            // at 0 shows the returned unit was spent once, not twice.
            Assert.Equal(2, Wolves().Length);
            Assert.Equal(0, GameStat.MaxMonsters);
        }

        /// <summary>A patrol node with its marker child, tagged as monsters look for it.</summary>
        static part1::AdvansedWaypoint Waypoint(string name, Vector3 at, System.Action<part1::AdvansedWaypoint> inspector = null) =>
            Scene.Add<part1::AdvansedWaypoint>(name, w => { Scene.Object("Marker").transform.SetParent(w.transform, false); inspector?.Invoke(w); }, at, "AdvansedWaypoint");

        [Fact]
        public void E8_Waypoints_link_to_their_nearest_visible_neighbour_and_a_scanner_finds_ground_to_wander_to()
        {
            Scene.Object("Player", new Vector3(0, 0, -50), "Player");
            var a = Waypoint("A", new Vector3(0, 0, 10), w => w.gameObject.AddComponent<BoxCollider>());
            var b = Waypoint("B", new Vector3(10, 0, 10), w => w.gameObject.AddComponent<BoxCollider>());
            var c = Waypoint("C", new Vector3(40, 0, 10), w => w.gameObject.AddComponent<BoxCollider>());
            var patrol = Ghoul(Vector3.zero, m => m.Patrolling = part1::Patrol.AdvancedPatrol);
            // A 1-unit-thick box centred at y -1.5 has its top at y -1, below the monsters' feet,
            // and gives the scanner ground to hit.
            Scene.Object("Floor", new Vector3(0, -1.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
            var wanderer = Ghoul(new Vector3(-20, 0, 0), m => { m.Patrolling = part1::Patrol.Wandering; m.gameObject.AddComponent<part3::WaypointScanner>().Range = 10; });
            // Heard collects the GetWaypoint messages the scanner sends to the wanderer.
            var heard = wanderer.gameObject.AddComponent<Heard>();

            Engine.Frames(300);
            // A is the nearest node to the origin: 10 away, against about 14.1 for B and 41.2 for
            // C.
            Assert.True(Vector3.Distance(patrol.transform.position, a.transform.position) <= 1);
            Engine.Frames(202);
            // B is 10 from A and 30 from C, so it is the nearest neighbour of both. B's two links
            // go to A first, then C.
            Assert.Same(b.gameObject, a.WaypointToMove_1);
            Assert.Same(b.gameObject, c.WaypointToMove_1);
            Assert.Equal(new[] { a.gameObject, c.gameObject }, new[] { b.WaypointToMove_1, b.WaypointToMove_2 });
            Engine.Frames(300);
            // After linking, the patroller has moved on from A to B.
            Assert.True(Vector3.Distance(patrol.transform.position, b.transform.position) <= 1.5f);
            // Points[0] is where the scanner sent the wanderer and Points[1] where it stood at the
            // next call. Less than 2 units apart on x and z means it got there.
            var walked = heard.Points[0] - heard.Points[1];
            Assert.InRange(new Vector2(walked.x, walked.z).magnitude, 0, 2);

            // D has only its second link set. No assert follows: the loop needs only that twenty
            // WID calls finish without an exception.
            var onlySecond = Waypoint("D", new Vector3(-40, 0, 40), w => w.WaypointToMove_2 = c.gameObject);
            for (int i = 0; i < 20; i++) onlySecond.WID(patrol.gameObject); // rolls of 3 and 4 wrap round to the set slot
        }

        [Fact]
        public void E9_Only_the_creature_closest_to_the_player_is_shown_and_it_attacks()
        {
            Scene.Hosted("Game");
            // The body is a separate object under the creature and is what the helper returns, so
            // the tests check the body's active state.
            GameObject Creature(Vector3 at, NPCAndMonsterAI.Beh behavior) => Scene.Add<NPCAndMonsterAI>("Creature", c =>
            {
                c.MonsterBody = Scene.Object("Body", at);
                c.MonsterBody.transform.SetParent(c.transform);
                c.Behavior = behavior; c.ExistedMonsters = NPCAndMonsterAI.Exist.OnlyClosest;
                c.Aggression = 20; c.AttackCooldown = 0.2f; c.DamageMin = c.DamageMax = 4;
            }).MonsterBody;
            var near = Creature(new Vector3(0, 0, 4), NPCAndMonsterAI.Beh.Passive);
            var far = Creature(new Vector3(0, 0, -6), NPCAndMonsterAI.Beh.FollowPlayer);
            var bodyless = Scene.Add<NPCAndMonsterAI>("Bodyless", null, new Vector3(1.5f, 0, 0)); // MonsterBody left empty: it is its own body
            var standing = Scene.Add<NPCAndMonsterAI>("Real", c =>
            {
                c.BodyType = NPCAndMonsterAI.Bod.RealBody;
                c.MonsterBody = Scene.Object("Body", new Vector3(10, 0, 10)); // its controller's bottom on the floor
                c.MonsterBody.AddComponent<CharacterController>();
            }).MonsterBody;

            Engine.Frames(3);
            Assert.Equal(-1f, bodyless.transform.forward.x, 3); // faces the player within its attack range
            // With OnlyClosest, the body 4 away is shown and the one 6 away is hidden.
            Assert.True(near.activeSelf);
            Assert.False(far.activeSelf);

            // Holding S for 50 frames moves the player toward -z until the FollowPlayer body is
            // the closer one.
            Engine.Hold(KeyCode.S);
            Engine.Frames(50);
            Engine.Release(KeyCode.S);
            Assert.False(near.activeSelf);
            Assert.True(far.activeSelf);
            Engine.Frames(100);
            // Each hit deals exactly 4, since DamageMin equals DamageMax. Health therefore falls
            // in steps of 4, at least one hit landing and none of them fatal.
            Assert.InRange(GameStat.PlayerHP, 1, 96);
            Assert.Equal(0, GameStat.PlayerHP % 4);
            Assert.InRange(standing.transform.position.y, -0.05f, 0.05f); // stands, does not sink
        }

        [Fact]
        public void E10_Keys_fire_the_pistol_switch_to_the_knife_and_stab_the_monster_ahead()
        {
            Scene.Hosted("Game");
            Effects();
            var m = Ghoul(new Vector3(0, 1, 5), m => m.MonsterHP = 100);
            // Items 5 and 7 match the ItemID of slots 0 and 1. Item 6 holds 10 rounds that the
            // shot below draws from.
            GameStat.Item[5] = 1; GameStat.Item[6] = 10; GameStat.Item[7] = 1;
            var weapons = Scene.Add<WeaponCotrol>("Weapons", w =>
            {
                void Arm(int slot, int id, WeaponCotrol.AllWeapons.ModeWep mode, int damage)
                {
                    var a = w.Weapons[slot];
                    a.SceneObject = Scene.Object("Weapon" + id); a.Hands = Scene.Object("Hands" + id); a.Hands.AddComponent<Animator>();
                    a.ItemID = id; a.WeaponMode = mode; a.HitDamage = damage; a.ClipCapacity = 6; a.AmmoItems = 6; a.ReloadTime = 0.1f;
                }
                Arm(0, 5, WeaponCotrol.AllWeapons.ModeWep.RangedWeapon, 25);
                Arm(1, 7, WeaponCotrol.AllWeapons.ModeWep.CloseCombat, 40);
                w.Weapons[1].AmmoItems = 0;                     // the knife takes no ammo
                w.Weapons[2].SceneObject = Scene.Object("Torch"); w.Weapons[2].ItemID = 9; // no hands, no muzzle flash
                w.PlayerInteractor = GameObject.FindWithTag("Player");
            });
            Scene.Add<part3::InputManager>("Input", i =>
            {
                // Both buttons send their message names to the weapons object: Mouse0 calls Shoot,
                // and Q calls ChangeWeapon.
                i.AllButtons[0].ObjectToCall = i.AllButtons[1].ObjectToCall = weapons.gameObject;
                i.AllButtons[0].SendMessage = "Shoot"; i.AllButtons[0].Keys[0] = KeyCode.Mouse0;
                i.AllButtons[1].SendMessage = "ChangeWeapon"; i.AllButtons[1].Keys[0] = KeyCode.Q;
            });
            Engine.Frames(20);
            // After 20 frames the pistol is out with a full clip of 6 and the knife hidden.
            Assert.Equal((6, true, false), (GameStat.ShootsInWeapon, weapons.Weapons[0].SceneObject.activeSelf, weapons.Weapons[1].SceneObject.activeSelf));

            Engine.Press(KeyCode.Mouse0);
            Engine.Frame();
            // One shot: 100 - 25 = 75 HP, clip 6 → 5, and item 6 10 → 9. A Blood effect plays at
            // the hit.
            Assert.Equal((75f, 5, 9), (m.MonsterHP, GameStat.ShootsInWeapon, GameStat.Item[6]));
            Assert.Contains(part1::Fireballs.Bloods, b => b.GetComponent<ParticleSystem>().isPlaying);

            // Q swaps to the knife, and the 30 frames let the swap finish.
            Engine.Press(KeyCode.Q);
            Engine.Frames(30);
            Assert.True(weapons.Weapons[1].SceneObject.activeSelf);
            Engine.Press(KeyCode.Mouse0);
            Engine.Frame();
            // The stab deals 40: 75 → 35.
            Assert.Equal(35f, m.MonsterHP);
            var hands = weapons.Weapons[1].HandsAnim;
            // The stab sets the hands' State to 1.
            Assert.Equal(1, hands.GetInteger("State"));
            new part3::MeleeAtk().OnStateEnter(hands, default, 0); // the animator enters the stab state
            Assert.Equal(0, hands.GetInteger("State"));

            Engine.Frames(30);
            Engine.Press(KeyCode.Q);
            Engine.Frames(2);
            Assert.Equal(6, GameStat.ShootsInWeapon);         // back to the pistol: loaded from its own ammo
        }

        [Fact]
        public void E11_A_source_spends_its_points_raising_the_possession_of_nearby_monsters_of_its_name()
        {
            GameObject[] stages = null;
            Scene.Add<Posession>("Haunted", p =>
            {
                p.Name = "Cursed";
                stages = new[] { "Calm", "Restless", "Wild" }.Select((n, i) =>
                {
                    // Stage i starts at 2i points: Calm 0, Restless 2, Wild 4.
                    p.PossesionStages[i].Object = Scene.Object(n); p.PossesionStages[i].StartFrom = 2 * i;
                    return p.PossesionStages[i].Object;
                }).ToArray();
            }, new Vector3(0, 0, 5), "Monster");
            GameStat.CoinsTotal[2] = 1;
            // The altar draws its points from StartPoints 5 and PointsFromCoinsTotal 2, with coin
            // slot 2 set to 1 just above.
            Scene.Add<Posession>("Altar", p => { p.Mode = Posession.MdP.Source; p.Name = "Cursed"; p.StartPoints = 5; p.PointsFromCoinsTotal = 2; });

            Engine.Frame();
            Assert.Equal(new[] { true, false, false }, stages.Select(s => s.activeSelf));
            // Steps until Wild shows or 5000 frames pass.
            for (int i = 0; i < 5000 && !stages[2].activeSelf; i++) Engine.Frame();
            Assert.Equal(new[] { false, false, true }, stages.Select(s => s.activeSelf));
            // The object created as "Haunted" ends up named after its Name field.
            Assert.Equal("Cursed", GameObject.FindWithTag("Monster").name);
        }
    }

    /// <summary>Records where a scanner sends its object (the point), then where the object stands when the next comes.</summary>
    public class Heard : MonoBehaviour
    {
        public System.Collections.Generic.List<Vector3> Points = new System.Collections.Generic.List<Vector3>();
        /// <summary>
        /// Points never holds more than two entries, so E8 reads exactly [0] and [1], and later
        /// calls change nothing.
        /// </summary>
        void GetWaypoint(GameObject point) { if (Points.Count < 2) Points.Add(Points.Count == 0 ? point.transform.position : transform.position); }
    }
}
