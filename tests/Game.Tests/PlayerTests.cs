/*
 * Drives player-facing components through scripted engine frames and checks where the player, the
 * camera and the scenery end up. Each test builds its objects with the Scene helpers or loads the
 * host's play scene, feeds keys, axes, touches or messages through Engine, and then steps whole
 * frames. The expected numbers assume 0.02 s per frame, so 10 frames are 0.2 s and 50 frames are
 * one second. Target records the messages that clicks, weapons and taps deliver, so each test can
 * assert which messages arrived and in what order.
 */
extern alias part1;
extern alias part3;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Jobs D1-D6: player movement, input and camera.</summary>
    public class PlayerTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this constructor runs before each one and
        /// clears the static state that tests would otherwise leak into each other.
        /// </summary>
        public PlayerTests()
        {
            Scene.Fresh();
            // ItemType is static and is not covered by Scene.Fresh, so it is zeroed here as well.
            part1::CharacterInteractor.ItemType = 0;
        }

        /// <summary>The player of the host's play scene, with its camera.</summary>
        static Transform PlayScene(out Transform camera)
        {
            // Hosted has the host build the scene, which places a Player-tagged object and the
            // main camera; both lookups below depend on that.
            Scene.Hosted(Host.Scenes.PlayScene);
            camera = Camera.main.transform;
            return GameObject.FindWithTag("Player").transform;
        }

        /// <summary>
        /// The BoxCollider is what lets raycasts from the camera, the player or a touch hit the
        /// object and deliver messages to T.
        /// </summary>
        static T Solid<T>(string name, Vector3 position, string tag = "Untagged") where T : Component
        {
            var go = Scene.Object(name, position, tag);
            go.AddComponent<BoxCollider>();
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Replaces the touch list that later frames read; calling it with no touches leaves none,
        /// which ends any touch input.
        /// </summary>
        static void Touch(params Touch[] touches) { Engine.Touches.Clear(); Engine.Touches.AddRange(touches); }

        /// <summary>
        /// Positions are screen pixels; delta is the per-frame movement that touchpad looking
        /// reads.
        /// </summary>
        static Touch At(float x, float y, TouchPhase phase, Vector2 delta = default) =>
            new Touch { position = new Vector2(x, y), phase = phase, deltaPosition = delta };

        [Fact]
        public void W13Core_follows_the_Player_tagged_object()
        {
            var player = Scene.Object("Player", new Vector3(1, 0, 0), "Player");
            var controller = player.AddComponent<CharacterController>();

            // W13Core exposes the same player transform and controller that GameStat tracks;
            // moving through its controller shows up in PlayerP, here (1,0,0) plus (0,0,2).
            Assert.Same(player.transform, part3::W13Core.PlayerT);
            Assert.Same(GameStat.PlayerT, part3::W13Core.PlayerT);
            Assert.Same(controller, part3::W13Core.CharContrloller);
            part3::W13Core.CharContrloller.Move(new Vector3(0, 0, 2));
            Assert.Equal(new Vector3(1, 0, 2), part3::W13Core.PlayerP);
        }

        [Fact]
        public void D1_FPSControl_walks_runs_and_strafes_with_keys_and_the_joystick()
        {
            var player = Scene.Object("Player", Vector3.zero, "Player");
            player.AddComponent<CharacterController>();
            Scene.Object("Main Camera", new Vector3(0, 1.6f, 0), "MainCamera").AddComponent<Camera>();
            Scene.Add<part1::FPSControl>("Controls");
            // One frame is needed before any input so that FPSControl has found the Player-tagged
            // object.
            Engine.Frame(); // finds the player

            Engine.Hold(KeyCode.W); Engine.Hold(KeyCode.LeftShift);
            Engine.Frames(10);
            // W plus LeftShift runs: 6 units/s × 0.2 s = 1.2 along z.
            Assert.Equal(1.2f, player.transform.position.z, 3); // 6 units/s
            Engine.Release(KeyCode.W); Engine.Release(KeyCode.LeftShift);
            Engine.Hold(KeyCode.A);
            Engine.Frames(10);
            // Strafing left is 4.5 units/s × 0.2 s = 0.9, hence x = -0.9.
            Assert.Equal(-0.9f, player.transform.position.x, 3); // 4.5 units/s to the left
            Engine.Release(KeyCode.A);

            GameStat.JoyInputY = 1; // stick pulled back lightly: half speed backwards
            Engine.Frames(10);
            GameStat.JoyInputY = 0;
            // JoyInputY = 1 moves backwards at 1.5 units/s: 1.2 − 1.5 × 0.2 = 0.9.
            Assert.Equal(0.9f, player.transform.position.z, 3);
            Engine.Hold(KeyCode.UpArrow);
            Engine.Frames(10);
            Engine.Release(KeyCode.UpArrow);
            // 0.9 + 3 × 0.2 = 1.5.
            Assert.Equal(1.5f, player.transform.position.z, 3); // the Vertical axis: 3 units/s

            // TimeStat 2 locks the game, so S is held but the position must not change at all.
            GameStat.TimeStat = 2; // locked pause: keys do not move the player
            var before = player.transform.position;
            Engine.Hold(KeyCode.S);
            Engine.Frames(10);
            Assert.Equal(before, player.transform.position);
        }

        [Fact]
        public void D2_FPSPlayer_walks_runs_and_looks_in_the_play_scene()
        {
            var player = PlayScene(out var camera);

            Engine.Hold(KeyCode.W);
            Engine.Frames(10);
            // Walking at 3 units/s for 0.2 s gives 0.6; the next 10 frames add 6 × 0.2 = 1.2,
            // giving 1.8.
            Assert.Equal(0.6f, player.position.z, 3); // 3 units/s
            Engine.Hold(KeyCode.LeftShift);
            Engine.Frames(10);
            Assert.Equal(1.8f, player.position.z, 3); // 6 units/s
            // At z = 1.8 a Look button is the only button drawn.
            Assert.Equal(new[] { "Look" }, Scene.Drawn()); // the host's sign is now within reach
            Engine.Release(KeyCode.W); Engine.Release(KeyCode.LeftShift);

            Engine.SetAxis("Mouse X", 1); Engine.SetAxis("Mouse Y", 2);
            // Yaw is 1 × 6 × 2 = 12 degrees and pitch is 2 × 6 × 2 = 24 degrees, which shows on
            // the camera as 360 − 24 = 336.
            Engine.Frame(); // sensitivity 2: 6 x 2 degrees per unit of axis
            Engine.SetAxis("Mouse X", 0); Engine.SetAxis("Mouse Y", 0);
            Assert.Equal(12f, player.eulerAngles.y, 3);
            Assert.Equal(336f, camera.localEulerAngles.x, 3); // looks 24 degrees up
            Engine.Hold(KeyCode.D);
            Engine.Frames(10);
            // The body has turned 12 degrees, so a 0.9 strafe along its right has an x component
            // of 0.9 × cos 12°.
            Assert.Equal(0.9f * Mathf.Cos(12 * Mathf.Deg2Rad), player.position.x, 3); // 4.5 units/s to the body's right
        }

        [Fact]
        public void D2_FPSPlayer_crouches_jumps_and_takes_damage_from_a_long_fall()
        {
            var player = PlayScene(out _);
            var controller = player.GetComponent<CharacterController>();
            // Starting 10 units up gives a long enough fall to cost health.
            player.position = new Vector3(0, 10, 0); // 10 above the play scene's floor

            Engine.Frames(80);
            Assert.Equal(0f, player.position.y, 3);
            // HP starts at 100; 1.4 s in the air gives 4 × 1.4 × 5 = 28 damage, leaving 72.
            Assert.Equal(72f, GameStat.PlayerHP); // 1.4 s airborne: 4 x 1.4 x 5 = 28

            Engine.Press(KeyCode.Space);
            Engine.Frame();
            // The jump lifts the player by about 1 in its first frame, which is why the check
            // allows two decimals.
            Assert.Equal(1f, player.position.y, 2); // up 1, gravity already pulling
            Engine.Frames(30);
            Assert.Equal(0f, player.position.y, 3);
            // After landing from the jump, HP is still 72.
            Assert.Equal(72f, GameStat.PlayerHP); // a short hop does no harm

            Engine.Press(KeyCode.C);
            Engine.Frame();
            Assert.Equal(1f, controller.height);
            // A second crouch press inside the 20-frame delay leaves the height at 1.
            Engine.Press(KeyCode.C); // within the 20-frame delay: ignored
            Engine.Frame();
            Assert.Equal(1f, controller.height);
            Engine.Frames(20);
            Engine.Press(KeyCode.LeftControl);
            Engine.Frame();
            // LeftControl also toggles crouch; once the delay has passed, the height goes back to
            // 2.
            Assert.Equal(2f, controller.height);
        }

        [Fact]
        public void D3_Touch_stick_walks_touchpad_looks_and_a_touch_button_crouches_through_InputManager()
        {
            var player = PlayScene(out _);
            // JoyMode is set before the component wakes, since Scene.Add fills objects while they
            // are inactive.
            Scene.Add<part1::CustomJoystick>("Left stick", j => j.JoyMode = part1::JoyM.LeftJoy);
            var input = Scene.Add<part3::InputManager>("Input", m =>
            {
                m.AllButtons[0].ObjectToCall = player.gameObject;
                // The first InputManager button sends Crounch to the player, the same crouch the C
                // key triggers.
                m.AllButtons[0].SendMessage = "Crounch";
            });
            // On the 1920 × 1080 screen these tests assume, 0.8 and 0.1 place the button's corner
            // at (1536, 108) from the top left.
            Scene.Add<part1::MTButtons>("Buttons", b => { b.ButtonPlaces[0] = new Vector2(0.8f, 0.1f); b.InputManager = input.gameObject; });
            Engine.Frame(); // InGameTime starts the clock: TimeStat 1

            // The stick's centre is at (270, 270) from the bottom left; 162 px up is a full push.
            // The button's rect is (1536, 108)-(1728, 300) from the top left.
            Touch(At(270, 432, TouchPhase.Stationary), At(1200, 700, TouchPhase.Moved, new Vector2(0.1f, 0)),
                At(1600, 880, TouchPhase.Stationary));
            // The first touch is the stick, the second drags the touchpad by 0.1 each frame, and
            // the third lands inside the button, since 1080 − 880 = 200 lies between 108 and 300.
            Engine.Frames(10);
            // A full push up the stick reads as −3 on JoyInputY.
            Assert.Equal(-3, GameStat.JoyInputY);
            Assert.Equal(12f, player.eulerAngles.y, 3); // 1.2 degrees a frame
            Assert.Equal(1f, player.GetComponent<CharacterController>().height);
            // 6 units/s over 10 frames is at most 1.2, and 1.08 if the first frame reads the stick
            // before moving; the range covers both.
            Assert.InRange(player.position.z, 1f, 1.2f); // 6 units/s from the frame after the stick reads

            Touch(At(270, 432, TouchPhase.Ended));
            Engine.Frame();
            // An Ended phase is sent for one frame to release the stick, and then all touches are
            // cleared.
            Touch();
            var stopped = player.position;
            Engine.Frames(5);
            Assert.Equal(0, GameStat.JoyInputY);
            // Only x and z are compared, because the crouched controller may still move in y.
            Assert.Equal((stopped.x, stopped.z), (player.position.x, player.position.z)); // crouched, it may still be settling
        }

        [Fact]
        public void D4_Looking_at_an_NPC_shows_Talk_whose_click_reaches_it_and_weapons_hit_what_is_ahead()
        {
            var player = PlayScene(out _).gameObject;
            // The crate sits 3 ahead at the camera's 1.6 height, so the look ray hits it, but its
            // Untagged tag earns no button.
            var stranger = Solid<Target>("Crate", new Vector3(0, 1.6f, 3));
            Engine.Frame();
            Assert.Empty(Scene.Drawn()); // an untagged object: no button

            // The crate is switched off so that the ray reaches the NPC placed in the same spot.
            stranger.gameObject.SetActive(false);
            var npc = Solid<Target>("Guard", new Vector3(0, 1.6f, 3), "NPC");
            Engine.Frame();
            Assert.Equal(new[] { "Talk" }, Scene.Drawn());
            Engine.Click("Talk");
            Engine.Frame();
            Assert.Equal(new[] { "Click" }, npc.Got);

            Scene.Add<part1::Fireballs>("Effects", f =>
            {
                // One Puff object serves as every effect; Blood also gets a ParticleSystem.
                f.FireBall = f.Explosion = f.Dust = f.Blood = Scene.Object("Puff");
                f.Blood.AddComponent<ParticleSystem>();
            });
            Engine.Frame();
            // Shoot and CloseCombat turn into TakeDamage on whatever is ahead, and InitTalk is
            // passed on to it; Got keeps them after the earlier Click.
            player.SendMessage("Shoot", 30); // as WeaponCotrol sends it
            player.SendMessage("CloseCombat", 10);
            player.SendMessage("InitTalk");
            Assert.Equal(new[] { "Click", "TakeDamage 30", "TakeDamage 10", "InitTalk" }, npc.Got);
        }

        [Fact]
        public void D5_A_tap_on_the_floor_moves_the_waypoint_and_the_player_walks_there()
        {
            // A 1-tall box centred at y −0.5 puts the floor's top at y 0, the height where the
            // waypoint sits.
            var floor = Solid<Target>("Floor", new Vector3(0, -0.5f, 0), "Ground");
            floor.GetComponent<BoxCollider>().size = new Vector3(20, 1, 20);
            var waypoint = Scene.Object("Waypoint", new Vector3(0, 0, 0)).transform;
            var player = Scene.Object("Player", new Vector3(0, 1, 0), "Player");
            // The player is inactive while PontAndClick's fields are set, so Speed and
            // CurrWaypoint are in place before the component wakes.
            player.SetActive(false);
            player.AddComponent<CharacterController>();
            player.AddComponent<Animator>();
            var walker = player.AddComponent<part3::PontAndClick>();
            walker.Speed = 2; walker.CurrWaypoint = waypoint;
            player.SetActive(true);
            var camera = Scene.Object("Main Camera", new Vector3(0, 3, 2), "MainCamera");
            // A 90-degree pitch points the camera straight down, so the centre tap hits the floor
            // directly below at (0, 0, 2).
            camera.transform.rotation = Quaternion.Euler(90, 0, 0); // looking down
            camera.AddComponent<Camera>();
            // The first ClickToObject messages whatever is tapped and records its tag; the second
            // moves the waypoint to the hit point.
            Scene.Add<part1::ClickToObject>("Tap to act", c => c.Mode = part1::Mod.ClickAndTag);
            Scene.Add<part1::ClickToObject>("Tap to walk", c => { c.Mode = part1::Mod.ClickAndMove; c.MoveObject = waypoint; });
            Engine.Frame();

            Touch(At(960, 540, TouchPhase.Ended)); // the middle of the screen: the floor under the camera
            Engine.Frame();
            Touch();
            Assert.True(Vector3.Distance(new Vector3(0, 0, 2), waypoint.position) < 0.001f);
            // The tagging one sends both Click and Click3P to the floor, and ReturnTag keeps its
            // Ground tag.
            Assert.Equal(new[] { "Click", "Click3P" }, floor.Got);
            Assert.Equal("Ground", part1::ClickToObject.ReturnTag);
            Engine.Frames(150);
            // At speed 2, 150 frames (3 s) are more than enough to cover the 2 units, and the
            // walker stops within 0.4 of the waypoint.
            Assert.InRange(player.transform.position.z, 1.6f, 2f); // stops within 0.4 of it
            Assert.Equal(1f, player.transform.position.y, 3);

            var npc = Solid<Target>("NPC", new Vector3(0, 1, 4));
            // A 3-tall box at y 1 reaches y 2.5, so the NPC can be hit both from the camera above
            // and by the player's own ray.
            npc.GetComponent<BoxCollider>().size = new Vector3(1, 3, 1); // tall enough for the player's ray
            camera.transform.position = new Vector3(0, 4, 4);           // now above the NPC
            Touch(At(960, 540, TouchPhase.Ended));
            Engine.Frame();
            Touch();
            Engine.Frames(100);
            // The tap sends Click and Click3P, and the final Click comes from the player once it
            // reaches the NPC.
            Assert.Equal(new[] { "Click", "Click3P", "Click" }, npc.Got); // the last on arriving
        }

        [Fact]
        public void D6_Scenery_spins_pops_orbits_faces_hides_follows_and_points_as_the_player_walks()
        {
            var player = PlayScene(out _);
            var sign = Scene.Add<part1::TipSign>("Tip");
            // Every SimpleMoving has its mode and speeds set before it wakes, with its start
            // position given to Scene.Add.
            var popup = Scene.Add<part1::SimpleMoving>("Chest", m => { m.Move = part1::Motion.Popup; m.RotateAroundSpeed = 5; }, new Vector3(0, 0, 5));
            var spinner = Scene.Add<part1::SimpleMoving>("Fan", m => { m.Move = part1::Motion.Rotation; m.RotateAroundSpeed = 90; });
            var moon = Scene.Add<part1::SimpleMoving>("Moon", m => { m.Move = part1::Motion.FlyAround; m.ObjectToRotateAround = sign.gameObject; m.RotateAroundSpeed = 90; }, new Vector3(10, 0, 0));
            var watcher = Scene.Add<part1::SimpleMoving>("Eye", m => m.Move = part1::Motion.LookAtPlayer, new Vector3(0, 0, 10));
            var near = Scene.Object("Roof");
            Scene.Object("Tiles").transform.SetParent(near.transform);
            near.transform.GetChild(0).gameObject.AddComponent<MeshRenderer>();
            // near is copied before either gets a HidingRoof, so each roof gets its own component;
            // the copy 30 ahead stays out of the player's reach.
            var far = Object.Instantiate(near, new Vector3(0, 0, 30), Quaternion.identity);
            near.AddComponent<part1::HidingRoof>(); far.AddComponent<part1::HidingRoof>();
            var shadow = Scene.Add<part3::Lock>("Shadow", l => { l.InitZDist = 2; l.InitXDist = 1; }, new Vector3(1, 0, 2));
            var compass = Scene.Add<part3::Compass>("Compass", c => c.Arrow = Scene.Object("Arrow"));
            // Init is given a beacon at (10, 0, 0), which is due east of the player, so the arrow
            // should turn toward 90 degrees.
            compass.SendMessage("Init", Scene.Object("Beacon", new Vector3(10, 0, 0))); // as EventHandler points it
            var door = Scene.Add<part3::Motion>("Hatch");

            Engine.Hold(KeyCode.W);
            Engine.Frame();
            // Move90Deg is sent after the first frame, so the hatch has been turning for 49 frames
            // at the checks.
            door.SendMessage("Move90Deg");
            Engine.Frames(49); // one second in all: the player walks 3 units
            Assert.Equal(30f, sign.transform.eulerAngles.y, 2);
            Assert.InRange(popup.transform.position.y, -0.1f, 0f); // rose from -5
            Assert.Equal(4.9f, spinner.transform.eulerAngles.z, 2); // speeding up by 10 degrees/s each second
            // The moon starts 10 east of the sign and turns at 90 degrees/s; after 1 s it is at
            // (0, 0, −10).
            Assert.Equal(0f, Vector3.Distance(new Vector3(0, 0, -10), moon.transform.position), 2); // a quarter turn
            // The eye at z = 10 looks back at the player near z = 3, which means facing −z, a yaw
            // of 180.
            Assert.Equal(180f, watcher.transform.eulerAngles.y, 2);
            // The roof over the player's path hides its child renderer, while the far one keeps
            // its renderer shown.
            Assert.False(near.GetComponentInChildren<MeshRenderer>().enabled);
            Assert.True(far.GetComponentInChildren<MeshRenderer>().enabled);
            // Lock keeps the shadow 1 along x and 2 ahead in z of the player, which is the
            // position checked here.
            Assert.Equal(new Vector3(1, 0, player.position.z + 2), shadow.transform.position);
            Assert.Equal(88f, compass.Arrow.transform.eulerAngles.y, 2); // 4 degrees a frame, stops within 2
            Assert.InRange(door.transform.eulerAngles.x, 300f, 310f); // on its way 90 degrees down
        }
    }

    /// <summary>Records the messages the player's interactions send it.</summary>
    public class Target : MonoBehaviour
    {
        /// <summary>
        /// Got keeps the messages in the order they arrive; the handlers are private and are
        /// reached through SendMessage.
        /// </summary>
        public List<string> Got = new List<string>();
        void Click() => Got.Add("Click");
        void TakeDamage(float d) => Got.Add("TakeDamage " + d);
        void InitTalk() => Got.Add("InitTalk");
        void Click3P() => Got.Add("Click3P");
    }
}
