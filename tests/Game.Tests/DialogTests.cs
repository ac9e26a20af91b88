/*
 * Tests the dialog, quest and event components of the two assemblies reached through the part1 and
 * part3 aliases. Each test builds objects with the Scene helpers and steps them with Engine
 * frames, clicks and key presses. It then asserts on the static GameStat state, on what is drawn
 * and on the active scene. xUnit makes a new instance per test, so the constructor's reset runs
 * before each one. Node, Answer and Dialog3 build dialog nodes for the two assemblies. TalkScene
 * builds the player, the camera and the "Script" object that the Script property later finds by
 * name.
 */
extern alias part1;
extern alias part3;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Reply1 = part1::ReplyAndAnswers;
using Reply3 = part3::ReplyAndAnswers;
using Act3 = part3::ReplyAndAnswers.DoOnPress;
using NPCTalk = part1::NPCTalk;
using ModeTal = part1::ModeTal;
using ClickEffect = part3::ClickEffect;
using Eff = part3::ClickEffect.AllEff;
using Does = part3::ClickEffect.ClickEff;
using EventW13 = part3::EventW13;
using Ev = part3::EventW13.AllE;

namespace Game.Tests
{
    /// <summary>Jobs C1-C10: dialogs, quests and events.</summary>
    public class DialogTests
    {
        public DialogTests()
        {
            Scene.Fresh();
            // These flags are static, so a dialog or camera lock left by an earlier test would
            // carry into this one if they were not cleared here.
            part1::UMStats.SetDialog(false); Reply1.CamLocked = false;
        }

        /// <summary>A 001 dialog node with two answers; "nan" hides one.</summary>
        static Reply1 Node(string name, int id, string text, string a1, string a2, System.Action<Reply1> more) =>
            Scene.Add<Reply1>(name, r =>
            {
                r.StartThisReply = id; r.ReplyTextLang0 = text;
                // Each button text is a pair with one entry per language; only the first entry is
                // filled, and the assertions check that first-language text.
                r.ButtonName_1 = new[] { a1, "" }; r.ButtonName_2 = new[] { a2, "" };
                r.ButtonName_3 = new[] { "nan", "" }; r.ButtonName_4 = new[] { "nan", "" };
                // more runs after the defaults, so a test can override any field set above, such
                // as the answer target or the leave option.
                more(r);
            });

        /// <summary>
        /// One target fills both DialogObject and MoveTo, so the same argument serves NextDialog,
        /// MoveTo and CallObect answers. With no arguments beyond the text, the answer is a
        /// NextDialog with no target.
        /// </summary>
        static Reply3.Replys Answer(string text, Act3 act = Act3.NextDialog, GameObject target = null, string message = "") =>
            new Reply3.Replys { ButtonText = new[] { text, "" }, DoAfter = act, DialogObject = target, MoveTo = target, MessageToCall = message };

        static Reply3 Dialog3(string name, string text, params Reply3.Replys[] answers) =>
            Scene.Add<Reply3>(name, r => { r.MainText = new[] { text, "" }; r.ReplysAll = answers; });

        /// <summary>The player with the main camera, and "Script" with UMStats, UMLang and 003
        /// EventHandler (which finds the player); no clock pausing the talks.</summary>
        static Transform TalkScene()
        {
            var player = Scene.Object("Player", Vector3.zero, "Player");
            var cam = Scene.Object("Main Camera", Vector3.zero, "MainCamera");
            // The camera sits 1.6 units above the player in local space; a later test checks this
            // local position comes back after a dialog that moved the camera.
            cam.transform.SetParent(player.transform, false);
            cam.transform.localPosition = new Vector3(0, 1.6f, 0);
            cam.AddComponent<Camera>();
            var script = Scene.Object("Script");
            // Components added to an inactive object are not started until it becomes active, so
            // EventHandler's startup runs only once UMStats and UMLang are already on "Script".
            script.SetActive(false);
            script.AddComponent<part1::UMStats>(); script.AddComponent<part1::UMLang>(); script.AddComponent<part3::EventHandler>();
            script.SetActive(true);
            return cam.transform;
        }

        /// <summary>
        /// GameObject.Find searches again on each access and only sees active objects, so this
        /// resolves only after TalkScene or another helper has created an active "Script".
        /// </summary>
        static GameObject Script => GameObject.Find("Script");

        [Fact]
        public void C1_NPCTalk_Click_talks_shows_a_line_calls_Script_and_a_device_pays_once()
        {
            Scene.Hosted("Game");
            // SameMenState makes the click copy the conversation state into MenState too; the
            // assertion expects both to be 77.
            var talk = Scene.Add<NPCTalk>("Guard", n => { n.ConversationStateIfTalk = 77; n.SameMenState = true; });
            var sign = Scene.Add<NPCTalk>("Sign", n => { n.TalkMode = ModeTal.LineMess; n.MessLine = new[] { "Keep out", "Не входить" }; });
            var radio = Scene.Add<NPCTalk>("Radio", n => { n.TalkMode = ModeTal.CallFunction; n.Messege = "SetGhostRadio"; });
            var device = Scene.Add<NPCTalk>("Terminal", n => { n.TalkMode = ModeTal.Device; n.ItemId = 4; n.ConversationStateIfTalk = 88; });
            Engine.Frame();

            // The sign's line needs a frame before it shows in the drawn labels. The Guard and
            // Radio effects are asserted with no frame in between, so they take effect inside the
            // SendMessage call.
            sign.SendMessage("Click");
            Engine.Frame();
            Assert.Contains("Keep out", Scene.Drawn("Label"));
            talk.SendMessage("Click");
            Assert.Equal((77, 77), (GameStat.ConvState, GameStat.MenState));
            radio.SendMessage("Click");
            // SetGhostRadio goes to "Script" and raises sideQuest[26] from 0 to 1.
            Assert.Equal(1, GameStat.sideQuest[26]); // 003 EventHandler on "Script"

            // The device is driven through InitTalk with a float argument rather than Click. Its
            // first read sets state 88, score 10 and 5 coins for item 4.
            device.SendMessage("InitTalk", 0f);
            Assert.Equal((88, 10, 5), (GameStat.ConvState, GameStat.CurrScore[0], GameStat.CoinsTotal[0]));
            device.SendMessage("InitTalk", 0f); // read again: nothing new, no second award
            Assert.Equal("Nothing new", GameStat.MessageLineText);
            Assert.Equal(5, GameStat.CoinsTotal[0]);
        }

        [Fact]
        public void C2_A_dialog_plays_from_NPCTalk_through_the_answer_panel_to_the_next_node_and_out()
        {
            Scene.Hosted("Game");
            var gate = Scene.Object("Gate", new Vector3(30, 0, 4)).transform;
            var first = Node("Hello", 501, "Hello, stranger.", "Who are you?", "Bye", r => r.ReplyIfPressed_1 = 5018327); // a code 001 EventHandler reads
            Node("Quest", 5018327, "Find the realm.", "Take me there", "nan", r =>
            {
                // PlayerCanLeave adds a "5. Leave" button next to the answers. Answer 1 of this
                // node moves the player to the gate transform stored in slot 0.
                r.PlayerCanLeave = true; r.DoAfter_1 = part1::DoOn_1.MovePlayerTo; r.MoveOlayerToT[0] = gate;
            });
            var npc = Scene.Add<NPCTalk>("Guard", n => n.StartConversation = first.gameObject);
            Engine.Frame();

            npc.SendMessage("Click");
            Engine.Frame();
            Assert.Contains("Hello, stranger.", Scene.Drawn("Label"));
            // The unfiltered drawn list holds the numbered answer buttons followed by their key
            // hints, one per visible answer; the two "nan" answers add nothing.
            Assert.Equal(new[] { "1. Who are you?", "2. Bye", "1", "2" }, Scene.Drawn());

            Engine.Click("1. Who are you?");
            Engine.Frames(2);
            Assert.Contains("Find the realm.", Scene.Drawn("Label"));
            Assert.Equal(new[] { "1. Take me there", "5. Leave" }, Scene.Drawn());
            // Going from the first node to the second raised sideQuest[5] to 1.
            Assert.Equal(1, GameStat.sideQuest[5]);

            Engine.Press(KeyCode.Alpha1); // too soon after the last answer: ignored
            Engine.Frame();
            Assert.Equal(5018327, GameStat.ConvState);
            // After 15 more frames the same key counts. Answer 1 then ends the talk with state 0,
            // puts the player at the gate and clears every panel button.
            Engine.Frames(15);
            Engine.Press(KeyCode.Alpha1);
            Engine.Frames(2);
            Assert.Equal(0, GameStat.ConvState);
            Assert.Equal(gate.position, GameStat.PlayerT.position);
            Assert.Empty(Scene.Drawn());
        }

        [Fact]
        public void C2_A_node_eases_the_camera_saves_on_entry_leaves_and_loads_a_level()
        {
            var cam = TalkScene();
            var view = Scene.Object("View", new Vector3(0, 10, 20)).transform;
            var look = Node("Look", 601, "Look at this.", "Go", "nan", r =>
            {
                r.CamPlace = view.gameObject; r.NoPause = true; r.SaveGame = true; r.PlayerCanLeave = true;
                r.DoAfter_1 = part1::DoOn_1.LoadLevel; r.MoveToLocation[0] = "Forest"; r.MoveToLocationDoorID[0] = 2;
            });
            var sign = Scene.Add<part3::IIIDText>("Sign", t => { t.ShowAtConvState = 601; t.TextLangs = new[] { "Look up", "Вверх" }; });
            var text = sign.gameObject.AddComponent<TextMesh>();
            Engine.Frame();
            // This is the camera's starting distance to the view point; the camera must end up
            // more than one unit closer after ten frames.
            float far = Vector3.Distance(cam.position, view.position);

            look.SendMessage("Init");
            Engine.Frames(10);
            Assert.True(Vector3.Distance(cam.position, view.position) < far - 1);
            // The IIIDText shows its first-language text while the state is 601, and shows a
            // single space once the talk ends.
            Assert.Equal("Look up", text.text);
            Assert.Equal("Level1", PlayerPrefs.GetString("SavedSceneName"));
            // The saved key is removed and 20 more frames run with the node still open. Its
            // absence afterwards shows the save happens once per entry, not every frame.
            PlayerPrefs.DeleteKey("SavedSceneName");
            Engine.Frames(20);
            Assert.False(PlayerPrefs.HasKey("SavedSceneName")); // once per entry

            Engine.Click("5. Leave");
            Engine.Frames(2);
            Assert.Equal(0, GameStat.ConvState);
            // Leaving puts the camera back at its 1.6-unit local offset under the player.
            Assert.Equal(new Vector3(0, 1.6f, 0), cam.localPosition);
            Assert.Equal(" ", text.text);

            look.SendMessage("Init");
            // Twenty frames pass before the press so that it is not dropped as too soon. Answer 1
            // then loads "Forest" and records door 2.
            Engine.Frames(20);
            Engine.Press(KeyCode.Alpha1);
            Engine.Frame();
            Assert.Equal(2, GameStat.LastEnteredDoor);
            Assert.Equal("Forest", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void C3_A_003_dialog_starts_by_Talk_is_answered_in_the_panel_and_goes_on_or_calls()
        {
            TalkScene();
            var gate = Scene.Object("Gate", new Vector3(5, 0, 9));
            // An answer with empty text takes a slot but draws nothing, so slot 3 is skipped and
            // "Bye" keeps number 4.
            var none = Answer("");
            var second = Dialog3("Hobo2", "Want to go out?", Answer("Walk me out", Act3.MoveTo, gate), none);
            var first = Dialog3("Hobo", "Hey, warm one.", Answer("Talk", Act3.NextDialog, second.gameObject),
                Answer("Help me", Act3.CallObect, Script, "NextHoboQuest"), none, Answer("Bye"));
            var hobo = Scene.Add<ClickEffect>("HoboBody", c => c.AllEffects = new[] { new Eff { Effect = Does.StartDialog, ObjectToCall = first.gameObject } });
            // A 001 node is opened and left first, with 16 frames after the Leave, before the 003
            // dialog starts. The assertion on the 003 panel still finds no Leave button.
            var greet = Node("Greet", 701, "Hi.", "nan", "nan", r => r.PlayerCanLeave = true); // a 001 node that offers Leave
            Engine.Frame();
            greet.SendMessage("Init"); Engine.Frame();
            Engine.Click("5. Leave"); Engine.Frames(16);

            hobo.SendMessage("Click");
            Engine.Frame();
            // Starting a 003 dialog sets the conversation state to that dialog's ObjectID rather
            // than to a fixed number.
            Assert.Equal(first.ObjectID, GameStat.ConvState);
            Assert.Contains("Hey, warm one.", Scene.Drawn("Label"));
            Assert.Equal(new[] { "1. Talk", "2. Help me", "4. Bye", "1", "2", "4" }, Scene.Drawn()); // no Leave here
            Engine.Press(KeyCode.Alpha1);
            Engine.Frames(2);
            Assert.Contains("Want to go out?", Scene.Drawn("Label"));
            Assert.Equal(new[] { "1. Walk me out", "1" }, Scene.Drawn());
            // A MoveTo answer ends the talk and moves the player to the gate in one frame.
            Engine.Click("1. Walk me out");
            Engine.Frame();
            Assert.Equal(0, GameStat.ConvState);
            Assert.Equal(gate.transform.position, GameStat.PlayerT.position);

            hobo.SendMessage("Click");
            Engine.Frame();
            // CallObect sends "NextHoboQuest" to Script and closes the dialog. The message raises
            // sideQuest[26] to 2.
            Engine.Click("2. Help me");
            Engine.Frame();
            Assert.Equal(0, GameStat.ConvState);
            Assert.Equal(2, GameStat.sideQuest[26]); // 003 EventHandler.NextHoboQuest
        }

        [Fact]
        public void C4_Walking_into_a_FindLocation_runs_EventW13_on_Click3DHandler_and_ClickEffect()
        {
            TalkScene();
            Scene.Add<part3::Inventory>("Items");
            // The crate gives item 6. The test expects 2 of it from its 2 to 3 range, and expects
            // the crate to be deactivated after giving.
            var crate = Scene.Add<part3::Click3DHandler>("Crate", c => { c.Mode = part3::Click3DHandler.Md.GiveItem; c.AddVal = 6; c.QuantityMin = 2; c.QuantityMax = 3; });
            var altar = Scene.Add<ClickEffect>("Altar", c => c.AllEffects = new[] {
                new Eff { Effect = Does.IncreaseGameValueTo, AffectedValue = ClickEffect.ValEff.SideQuest, GameValue = 9, TargetValue = 2 },
                new Eff { Effect = Does.ShowMessage, ShowMessage = new[] { "The altar glows.", "" } },
                new Eff { Effect = Does.IncreaseGameValueTo, GameValue = 7, TargetValue = 4 } }); // the main quest, the default
            // The first event keeps the default type and affected value and sets mainQuest[6] to
            // 3. The second clicks the crate. The third sets sideQuest[8] to 1 and then clicks the
            // altar, which runs its three effects in order.
            var events = Scene.Add<EventW13>("Events", e => e.AllEvents = new[] {
                new Ev { ValueInstance = 6, ValueItself = 3 },
                new Ev { EventType = EventW13.EventT.CallObject, ObjectToCall = crate.gameObject, MessToCall = "Click" },
                new Ev { EventType = EventW13.EventT.SetValueAndCallObject, AffectedValue = EventW13.AffV.SideQuest, ValueInstance = 8, ValueItself = 1,
                    ObjectToCall = altar.gameObject, MessToCall = "Click" } });
            // Ruins triggers at 3 units, so the player at z = 8, two units from z = 10, is inside.
            Scene.Add<part3::FindLocation>("Ruins", f => { f.Action = part3::FindLocation.ModeLoc.CallEvent; f.ObjectToCall = events.gameObject; f.TriggerDistance = 3; }, new Vector3(0, 0, 10));
            // Stairs sets no trigger distance; the player at z = 38, two units from it, is still
            // close enough to load "Bunker" with door 3.
            Scene.Add<part3::FindLocation>("Stairs", f => { f.Action = part3::FindLocation.ModeLoc.LoadLevel; f.CallMessege = "Bunker"; f.DoorID = 3; }, new Vector3(0, 0, 40));
            Engine.Frame();

            GameStat.PlayerT.position = new Vector3(0, 0, 8);
            Engine.Frame();
            Assert.Equal((3, 2, 1, 2, 4), (GameStat.mainQuest[6], GameStat.Item[6], GameStat.sideQuest[8], GameStat.sideQuest[9], GameStat.mainQuest[7]));
            Assert.False(crate.gameObject.activeSelf);
            Assert.Equal("The altar glows.", GameStat.MessageLineText);
            // sideQuest[8] is cleared and another frame runs with the player still inside. It
            // staying 0 shows the events do not replay while the player remains in range.
            GameStat.sideQuest[8] = 0;
            Engine.Frame();
            Assert.Equal(0, GameStat.sideQuest[8]); // once per entry

            GameStat.PlayerT.position = new Vector3(0, 0, 38);
            Engine.Frame();
            Assert.Equal(3, GameStat.LastEnteredDoor);
            Assert.Equal("Bunker", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void C5_Quests_follow_the_player_place_and_pickups_and_show_the_quest_objects()
        {
            TalkScene();
            // Collecting 2 of item 12 sets mainQuest[4] to 5.
            Scene.Add<part1::QuestFindItem>("Herbs", q => { q.ItemID = 12; q.NowManyItemsToCollect = 2; q.QestID = 4; q.SetQestStateIfComplited = 5; q.ActiveAtStart = true; });
            foreach (var z in new[] { 4f, 9.5f })
                Scene.Add<part1::TakeItem>("Herb", t => { t.TakeMode = part1::ModeT.Auto; t.ItemsID = new[] { 12, 0 }; }, new Vector3(0, 0, z));
            // The well acts only while sideQuest[3] is 1, within 4 units. It then sets
            // mainQuest[2] to 1 and the conversation state to 701, and AllOnce keeps it from
            // acting again.
            Scene.Add<part1::QuestFindPlace>("Well", q => { q.Mode = part1::FQMd.AllOnce; q.CheckCondition = part1::ChCo.SideQuest; q.CheckIDQuest = 3;
                q.CheckQuestVal = 1; q.IDOfQuest = 2; q.SetQuestValue = 1; q.SetConvState = 701; q.Distance = 4; }, new Vector3(0, 0, 10));
            GameObject oldWell = Scene.Object("OldWell"), newWell = Scene.Object("NewWell"), bucket = Scene.Object("Bucket"), rope = Scene.Object("Rope");
            // All three look components key on mainQuest[2] = 1, so they start hidden while that
            // quest is 0.
            Scene.Add<part1::QuestDependedObject>("WellLook", q => { q.QuestMode = part1::ModeQ.ReplaceAfterMainQuest; q.QuestAndState = new Vector2(2, 1); q.QuestDependednt = new[] { oldWell, newWell }; });
            Scene.Add<part3::QuestDependentObject>("BucketLook", q => { q.QuestID = 2;
                q.QuestObjects = new[] { new part3::QuestDependentObject.QuestObjeccts { Object = bucket, QuestIDState = 1 } }; });
            Scene.Add<part3::HideOnCondition>("RopeLook", h => { h.CheckValue = part3::HideOnCondition.ChO.MainQuest; h.Quest = 2; h.StateOfQuest = 1; h.Object = rope; });
            Engine.Frame();
            Assert.False(newWell.activeSelf || bucket.activeSelf || rope.activeSelf);

            GameStat.PlayerT.position = new Vector3(0, 0, 4);
            Engine.Frames(2);
            // At z = 9 the second herb at 9.5 is half a unit away and the well at 10 is one unit
            // away. The herbs complete the quest, but the well waits on its condition.
            GameStat.PlayerT.position = new Vector3(0, 0, 9);
            Engine.Frames(3);
            Assert.Equal(2, GameStat.Item[12]);
            Assert.Equal(5, GameStat.mainQuest[4]); // both herbs collected
            Assert.Equal(0, GameStat.mainQuest[2]); // at the well, but sideQuest[3] is not 1 yet

            GameStat.sideQuest[3] = 1;
            Engine.Frames(21);
            Assert.Equal((1, 701), (GameStat.mainQuest[2], GameStat.ConvState));
            Assert.False(oldWell.activeSelf);
            Assert.True(newWell.activeSelf && bucket.activeSelf && rope.activeSelf);

            // Setting the quest to 2 by hand checks that the well does not set it back to 1.
            // HideOnCondition then hides the rope, while the bucket from QuestDependentObject
            // stays shown.
            GameStat.mainQuest[2] = 2;
            Engine.Frames(21);
            Assert.Equal(2, GameStat.mainQuest[2]); // done once, not set again
            Assert.False(rope.activeSelf);
            Assert.True(bucket.activeSelf);
        }

        [Fact]
        public void C6_NPCAdv_walks_to_the_place_of_its_quest_stage_and_takes_a_hit()
        {
            var lab = Scene.Object("Lab", new Vector3(6, 0, 0));
            var npc = Scene.Add<part1::NPCAdv>("Doctor", n => { n.MovingQuest = 3; n.NPCSpeed = 3; n.QuestOnDamage = 5;
                // Each vector fits the assertions as a mainQuest[3] value, a Places index and an
                // animator State. At 0 the doctor shows State 1. At 1 it reaches Places[1], the
                // lab at (6, 0, 0), with State 2.
                n.QuestPlaceState = new[] { new Vector3(0, 0, 1), new Vector3(1, 1, 2) }; n.Places = new[] { Scene.Object("Home"), lab }; });
            var anim = npc.gameObject.AddComponent<Animator>();
            npc.gameObject.AddComponent<CharacterController>();
            Engine.Frames(100);
            Assert.Equal(1, anim.GetInteger("State"));

            GameStat.mainQuest[3] = 1;
            Engine.Frames(200);
            Assert.Equal(lab.transform.position, npc.transform.position);
            Assert.Equal(2, anim.GetInteger("State"));
            Assert.False(anim.GetBool("Hit"));

            // A hit sets the animator's Hit flag and, through QuestOnDamage, raises mainQuest[5]
            // to 1.
            npc.SendMessage("TakeDamage", 10f);
            Engine.Frame();
            Assert.True(anim.GetBool("Hit"));
            Assert.Equal(1, GameStat.mainQuest[5]);
        }

        [Fact]
        public void C7_ShowToCam_inspects_an_object_and_its_panel_button_sends_GetAction()
        {
            var cam = TalkScene();
            var statue = Scene.Add<part3::ShowToCam>("Statue", s => s.SendMessageAtButton[0] =
                new part3::ShowToCam.GeneratedObjecctA { SendMessageTo = Script, Message = "HoboGivesKey", ButtonName = "Take" }, new Vector3(0, 1, 5));
            statue.gameObject.AddComponent<MeshFilter>();
            Engine.Frame();

            // Inspecting sets ShowItem, parents the statue to the camera and draws one button per
            // configured message, here "1.Take" with no space.
            statue.SendMessage("Click");
            Engine.Frame();
            Assert.True(GameStat.ShowItem);
            Assert.Same(cam, statue.transform.parent);
            Assert.Equal(new[] { "1.Take" }, Scene.Drawn());

            // The button sends "HoboGivesKey" to Script, which gives item 33. The statue is
            // unparented and returned to its starting position, and ShowItem is cleared.
            Engine.Click("1.Take");
            Engine.Frame();
            Assert.Equal(1, GameStat.Item[33]); // 003 EventHandler.HoboGivesKey
            Assert.False(GameStat.ShowItem);
            Assert.Null(statue.transform.parent);
            Assert.Equal(new Vector3(0, 1, 5), statue.transform.position);
        }

        [Fact]
        public void C8_PlayerRandomTeleport_moves_the_player_when_its_conversation_state_comes()
        {
            TalkScene();
            var spot = Scene.Object("Spot", new Vector3(-7, 0, 3));
            // The portal waits for conversation state 4242, moves the player to TeleportTo[0] and
            // sends Msg[0] to ObjectToCall.
            Scene.Add<part3::PlayerRandomTeleport>("Portal", p => { p.StartOnConvState = 4242; p.TeleportTo[0] = spot.transform; p.Msg[0] = "SetGhostRadio"; p.ObjectToCall = Script; });
            var door = Scene.Add<ClickEffect>("Door", c => c.AllEffects = new[] { new Eff { Effect = Does.StartDialog, DialogID = 4242 } });
            Engine.Frame();

            // The door's StartDialog with DialogID 4242 only sets the state. The portal reacts
            // within the same frame and resets the state to 0.
            door.SendMessage("Click");
            Engine.Frame();
            Assert.Equal(spot.transform.position, GameStat.PlayerT.position);
            Assert.Equal(0, GameStat.ConvState);
            Assert.Equal(1, GameStat.sideQuest[26]); // its message reached 003 EventHandler
        }

        /// <summary>
        /// These are GUI buttons sized as fractions of the screen. A button appears at menu state
        /// menState and sets the menu state to pressed when clicked.
        /// </summary>
        static part1::UniButton Label(string name, int menState = 0, int pressed = 0) =>
            Scene.Add<part1::UniButton>(name, b => { b.ButtonName = name; b.AppearIfMenuStatus = menState; b.MenuStatusIfPressed = pressed; b.ButtonWidth = 0.2f; b.ButtonHigh = 0.1f; });

        [Fact]
        public void C9_EventHandler_routes_Forest_reports_sends_the_dead_to_Ending_scores_and_pays_out()
        {
            Scene.Fresh("Forest");
            Scene.Add<part1::EventHandler>("Script");
            // The click sets the state, and after a frame the Forest handler has raised
            // sideQuest[15] to 2 and reset the state to 0. Setting the state again then raises it
            // to 3.
            Scene.Add<NPCTalk>("Radio", n => n.ConversationStateIfTalk = 4353611).SendMessage("Click");
            Engine.Frame();
            Assert.Equal((2, 0), (GameStat.sideQuest[15], GameStat.ConvState));
            GameStat.ConvState = 4353611;
            Engine.Frame();
            Assert.Equal(3, GameStat.sideQuest[15]);
            Assert.Equal("Mission complete", GameStat.MessageLineText);

            // Damage of 500 kills the player. After one frame the handler has loaded "Ending" and
            // set sideQuest[0] to 102.
            GameStat.DamagePlayer(500, 0);
            Engine.Frame();
            Assert.Equal("Ending", SceneManager.GetActiveScene().name);
            Assert.Equal(102, GameStat.sideQuest[0]);

            // Nine marks hidden at menu state -5 are handed to a second handler, which renames
            // marks 1, 8 and 7 within 7 frames and resets sideQuest[0] to 0.
            var marks = Enumerable.Range(0, 9).Select(i => Label("mark" + i, -5)).ToArray();
            Scene.Add<part1::EventHandler>("Script", e => { e.ButtionsCl = marks.Select(m => m.gameObject).ToArray();
                // Slot 3 holds the Respawns label, and ??= fills each of slots 0 to 5 still null
                // with a plain object.
                e.ObjectsDep[3] = Label("Respawns").gameObject; for (int i = 0; i < 6; i++) e.ObjectsDep[i] ??= Scene.Object("Screen" + i); });
            Label("Continue", 0, 53454626);
            Engine.Frames(7);
            Assert.Equal(new[] { "Dead", "Complited", "+ 1" }, new[] { 1, 8, 7 }.Select(i => marks[i].ButtonName));
            Assert.Equal(0, GameStat.sideQuest[0]);

            GameStat.Item[39] = 8;                            // collected clips
            // Continue pays 8 clips into CoinsTotal[5] and zeroes Item[39], so they are paid out
            // once. It also adds 1 to CoinsTotal[1] and loads "Men".
            Engine.Click("Continue");
            Engine.Frames(2);
            Assert.Equal(1, GameStat.CoinsTotal[1]);
            Assert.Equal((8, 0), (GameStat.CoinsTotal[5], GameStat.Item[39])); // paid out once
            Assert.Equal("Men", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void C10_EventHandler_places_the_player_at_the_door_answers_the_radio_and_runs_story_handlers()
        {
            Scene.Fresh("Forest");
            var player = Scene.Object("Player", Vector3.zero, "Player");
            var door = Scene.Object("Door1", new Vector3(3, 0, 3));
            var radio = Dialog3("Radio", "Agent, report.", Answer("Roger"));
            var cell = Scene.Object("Cell", new Vector3(-9, 0, 0));
            // ExitPoints is indexed by door number. ObjectsDep[0] is the radio dialog and
            // ObjectsDep[10] is the cell the mission moves the player to.
            var handler = Scene.Add<part3::EventHandler>("Script", e => { e.ExitPoints[1] = door.transform; e.ObjectsDep[0] = radio.gameObject; e.ObjectsDep[10] = cell; });
            GameStat.LastEnteredDoor = 1;
            Engine.Frame();
            Assert.Same(player.transform, GameStat.PlayerT);
            Assert.Equal(door.transform.position, player.transform.position);
            // On its first frame the handler finds the tagged player and places it at the exit for
            // door 1. It then sets LastEnteredDoor to -1, so later frames do not place the player
            // again.
            Assert.Equal(-1, GameStat.LastEnteredDoor);

            // With weapon 3 selected, T opens the radio dialog, setting the state to its ObjectID
            // and copying its main text into DialogTexts[0].
            GameStat.WeaponUsing = 3;
            Engine.Press(KeyCode.T);
            Engine.Frames(2);
            Assert.Equal(radio.ObjectID, GameStat.ConvState);
            Assert.Equal("Agent, report.", GameStat.DialogTexts[0]);

            // These handlers run inside SendMessage, so their results are asserted without
            // stepping a frame.
            handler.SendMessage("StartDMissionAndMove");
            Assert.Equal(cell.transform.position, player.transform.position);
            Assert.Equal((0, 1), (GameStat.ConvState, GameStat.Item[21]));

            var reading = Scene.Object("Reading").AddComponent<part3::Compass>();
            handler.Beacons[1] = Scene.Object("Tower beacon"); handler.Beacons[2] = Scene.Object("Pocket beacon"); handler.Beacons[5] = reading.gameObject;
            // Beacon22 reads sideQuest[22] = 1. It points the compass held in Beacons[5] at
            // Beacons[1] rather than at the pocket beacon in Beacons[2].
            GameStat.sideQuest[22] = 1;                       // installed
            handler.SendMessage("Beacon22");
            Assert.Same(handler.Beacons[1], reading.PointToObject);
        }
    }
}
