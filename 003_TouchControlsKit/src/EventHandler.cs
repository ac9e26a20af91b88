/*
 * Runs scene-specific story events for a first-person game, keyed on the active scene's name.
 * Start places the player at the exit point of the last door used, then sets up the loaded scene:
 * it grants quest items, picks a random line for a text object, labels radio beacons from
 * side-quest flags and chooses a spawn point. Update mirrors some item counts into
 * W13Core.ItemTaken each frame and runs per-scene checks. It also routes the T key to Report and
 * the R key to RemoveGP. All quest and inventory state is held in GameStat's static arrays and
 * shared with the rest of the game. The Check methods only set GameStat.MenState to 111, and the
 * next Update in the "Men" scene spends the cost and grants the reward.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using W13;
using HappenningsTools;

public class EventHandler : MonoBehaviour
{
    /// <summary>
    /// Holds 0 to 4, because Random.Range with int arguments excludes the upper bound; a value of 0
    /// leaves the Bunker text object unchanged.
    /// </summary>
    int RandomVal;
    /// <summary>
    /// Set only in Start. Until then it is empty, so none of Update's scene comparisons match.
    /// </summary>
    string LevelName = string.Empty;
    Vector3 PlayerPositionTemp;
    /// <summary>
    /// Inspector-assigned objects whose meaning depends on the scene: for example, index 20 is the
    /// Bunker text object, index 1 is the BRealm spawn, and indexes 0 to 6 are the dialogue
    /// partners used by DClassMission.
    /// </summary>
    public GameObject[] ObjectsDep = new GameObject[50];
    /// <summary>
    /// Indexes 0 to 4 are the status labels and 5 to 9 the matching readings. InstallBeacon also
    /// sends "Init" to index 5.
    /// </summary>
    public GameObject[] Beacons = new GameObject[20];
    /// <summary>
    /// Indexed by GameStat.LastEnteredDoor. A null slot leaves the player where they are.
    /// </summary>
    public Transform[] ExitPoints = new Transform[20];

    void Start()
    {
        // Called before any use of the player transform below.
        GameStat.GetPlayer();

        InGameTime.SkyMovementMode = InGameTime.ModeT.SameAsTime;

        // -1 means no door is pending. It is reset only when the exit point exists, so a missing
        // slot leaves the request pending and logs it.
        if (GameStat.LastEnteredDoor != -1)
        {
            if (ExitPoints[GameStat.LastEnteredDoor] != null)
            {
                Debug.Log("Set Player to loaction # " + GameStat.LastEnteredDoor);
                W13Core.PlayerT.position = ExitPoints[GameStat.LastEnteredDoor].position;
                W13Core.PlayerT.rotation = ExitPoints[GameStat.LastEnteredDoor].rotation;
                GameStat.LastEnteredDoor = -1;
                GameStat.GoingToPlacePlayer = false;
            }
            else
            {
                Debug.Log("Can't find the location # " + GameStat.LastEnteredDoor);
            }
        }

        LevelName = SceneManager.GetActiveScene().name;

        if (LevelName == ("Bunker"))
        {
            if (GameStat.PlayerRole == 1)
            {
                // An empty save slot (0) triggers an autosave when an agent (role 1) enters the
                // Bunker.
                if (GameStat.SaveSlot == 0)
                {
                    GameSave();
                }

                // Item[22] doubles as a one-time flag, so the arrival message appears only on the
                // first visit. Update also mirrors it into ItemTaken[22].
                if (GameStat.Item[22] == 0)
                {
                    GameStat.Item[22] = 1;
                    AllGUI.ShowMsg("This is the place. Hopefully this time they gave me the correct access card.", "Вот это место. Надеюсь, на этот раз мне дали правильную карту доступа.");
                }
            }

            // Gives a D-class player who bought the upgrade (CoinsTotal[4], set by DClassUpgrade)
            // one radio beacon. InstallBeacon consumes Item[28]. The count is set to 1 rather than
            // increased, so it does not stack across visits.
            if (GameStat.sideQuest[15] == 0 && GameStat.PlayerRole == 0 && GameStat.CoinsTotal[4] > 0)
            {
                GameStat.Item[28] = 1;
            }

            if (GameStat.ConstantItems[0] > 0 && GameStat.Item[3] == 0)
            {
                GameStat.Item[3] = 1;
            }

            // The tick count is truncated to int and used as the seed, so each Bunker load gets a
            // different pick.
            UnityEngine.Random.InitState((int)DateTime.Now.Ticks);
            RandomVal = UnityEngine.Random.Range(0, 5);

            if (RandomVal == 1) { ObjectsDep[20].GetComponent<IIIDText>().Refresh("I'M SORRY I'M WORTHLESS", "ПРОСТИ ЧТО Я ТАКАЯ НИКЧЕМНАЯ"); }
            if (RandomVal == 2) { ObjectsDep[20].GetComponent<IIIDText>().Refresh("DON'T LEAVE ME", "НЕ ОСТАВЛЯЙ МЕНЯ"); }
            if (RandomVal == 3) { ObjectsDep[20].GetComponent<IIIDText>().Refresh("I CAN DO BETTER", "Я МОГУ СТАРАТЬСЯ ЛУЧШЕ"); }
            if (RandomVal == 4)
            {
                ObjectsDep[20].GetComponent<IIIDText>().Refresh("1979-2009/1979-2009");
            }
            // The object is hidden whichever text was chosen.
            ObjectsDep[20].SetActive(false);

            // Quest flags map to label and reading pairs as follows: sideQuest 18 to Beacons 0 and
            // 5, 22 to 1 and 6, 19 to 2 and 7, 24 to 3 and 8, 25 to 4 and 9. Only the status label
            // is written when a flag is 0.
            if (GameStat.sideQuest[18] == 0)
            {
                Beacons[0].GetComponent<IIIDText>().Refresh("No connection.", "Нет связи.");
            }
            else
            {
                Beacons[0].GetComponent<IIIDText>().Refresh("A parallel world.", "Параллельный мир.");
                Beacons[5].GetComponent<IIIDText>().Refresh("1.8 Hume.", "1.8 Юм.");
            }

            if (GameStat.sideQuest[22] == 0)
            {
                Beacons[1].GetComponent<IIIDText>().Refresh("No connection.", "Нет связи.");
            }
            else
            {
                Beacons[1].GetComponent<IIIDText>().Refresh("This world. Tower.", "Этот мир. Башня.");
                // The tower reading shows 0.6 with distortion while happening 0 is active, and 0.7
                // otherwise.
                if (InGameTime.ActiveHappenings[0] != true)
                {
                    Beacons[6].GetComponent<IIIDText>().Refresh("0.7 Hume.", "0.7 Юм.");
                }
                else
                {
                    Beacons[6].GetComponent<IIIDText>().Refresh("0.6 Hume. Distortion.", "0.6 Юм. Искажение.");
                }
            }

            if (GameStat.sideQuest[19] == 0)
            {
                Beacons[2].GetComponent<IIIDText>().Refresh("No connection.", "Нет связи.");
            }
            else
            {
                Beacons[2].GetComponent<IIIDText>().Refresh("Pocket world.", "Карманный мир.");
                Beacons[7].GetComponent<IIIDText>().Refresh("0.4 Hume.", "0.4 Юм.");
            }

            if (GameStat.sideQuest[24] == 0)
            {
                Beacons[3].GetComponent<IIIDText>().Refresh("No connection.", "Нет связи.");
            }
            else
            {
                Beacons[3].GetComponent<IIIDText>().Refresh("A parallel world.", "Параллельный мир.");
                Beacons[8].GetComponent<IIIDText>().Refresh("1.0 Hume.", "1.0 Юм.");
            }

            if (GameStat.sideQuest[25] == 0)
            {
                Beacons[4].GetComponent<IIIDText>().Refresh("No connection.", "Нет связи.");
            }
            else
            {
                Beacons[4].GetComponent<IIIDText>().Refresh("A parallel world.", "Параллельный мир.");
                Beacons[9].GetComponent<IIIDText>().Refresh("1.0 Hume.", "1.0 Юм.");
            }
        }

        if (LevelName == ("Men"))
        {
            // Clears MenState on entry so a stale 111 request is not consumed by Update.
            GameStat.MenState = 0;
            if (GameStat.SaveSlot == 1)
            {
                GameStat.Save("PlayerRole", 1);
            }
        }

        if (LevelName == ("BRealm"))
        {
            if (GameStat.PlayerRole == 0)
            {
                // D-class players (role 0) always spawn at ObjectsDep[1]. Agents (role 1) resume
                // from a stored position.
                W13Core.PlayerT.position = ObjectsDep[1].transform.position;
            }
            else
            {
                if (GameStat.mainQuest[0] > 0)//level 0 = new game, level > 0 - coming back
                {
                    // Reads the keys that RemoveGP passes to GameStat.Save. PlayerPrefs.GetFloat
                    // returns 0 for a missing key, which would place the player at the origin.
                    PlayerPositionTemp.x = PlayerPrefs.GetFloat("BRealm_x");
                    PlayerPositionTemp.y = PlayerPrefs.GetFloat("BRealm_y");
                    PlayerPositionTemp.z = PlayerPrefs.GetFloat("BRealm_z");
                    W13Core.PlayerT.position = PlayerPositionTemp;
                }
                // Moves sideQuest[0] from 0 to 1 only, so later progress values are kept.
                if (GameStat.sideQuest[0] == 0) { GameStat.sideQuest[0] = 1; }//main quest start
            }
        }
    }//end of start function

    #region lev buttons
    void Update()
    {
        // Each of these seven items is flagged as taken exactly when its count is non-zero,
        // recomputed every frame.
        if (GameStat.Item[21] != 0) { W13Core.ItemTaken[21] = true; } else { W13Core.ItemTaken[21] = false; }
        if (GameStat.Item[22] != 0) { W13Core.ItemTaken[22] = true; } else { W13Core.ItemTaken[22] = false; }
        if (GameStat.Item[23] != 0) { W13Core.ItemTaken[23] = true; } else { W13Core.ItemTaken[23] = false; }
        if (GameStat.Item[24] != 0) { W13Core.ItemTaken[24] = true; } else { W13Core.ItemTaken[24] = false; }
        if (GameStat.Item[25] != 0) { W13Core.ItemTaken[25] = true; } else { W13Core.ItemTaken[25] = false; }
        if (GameStat.Item[26] != 0) { W13Core.ItemTaken[26] = true; } else { W13Core.ItemTaken[26] = false; }
        if (GameStat.Item[33] != 0) { W13Core.ItemTaken[33] = true; } else { W13Core.ItemTaken[33] = false; }

        #region Men
        if (LevelName == "Men")
        {
            // ObjectsDep[2] is visible only while CoinsTotal[2] is non-zero.
            if (GameStat.CoinsTotal[2] == 0) { ObjectsDep[2].SetActive(false); } else { ObjectsDep[2].SetActive(true); }

            // 111 is the request value set by the Check methods. It is replaced with 11 before
            // spending, so one request leads to at most one InflSpend(1) call, whether or not it
            // succeeds.
            if (GameStat.MenState == 111)
            {
                GameStat.MenState = 11;
                if (GameStat.InflSpend(1) == true)
                {
                    GameStat.GiveCoin(1, 2);
                }
                else
                {
                    AllGUI.ShowMsg(Lang.Translate(9));
                }
            }
        }
        #endregion

        if (LevelName == ("Bunker_combat") && GameStat.PlayerRole == 0)
        {
            // This runs every frame while either item is held. DMissionComplete acts only while
            // sideQuest[15] is not 3, so the completion happens once.
            if (GameStat.Item[32] > 0 || GameStat.Item[29] > 0) { DMissionComplete(); }
        }

        if (LevelName == ("Abandoned") && GameStat.RegionName == ("StaticTower"))
        {
            if (InGameTime.ActiveHappenings[0] == true) { InGameTime.SkyMovementMode = InGameTime.ModeT.FastMovement; } else { InGameTime.SkyMovementMode = InGameTime.ModeT.SameAsTime; }
        }

        #region call function
        // GetKeyDown is true only in the frame of the press. Report is skipped unless weapon 3 is
        // in use, and always in the "Men" and "Ending" scenes.
        if (Input.GetKeyDown(KeyCode.T) && GameStat.WeaponUsing == 3 && LevelName != ("Men") && LevelName != ("Ending")) { Report(); }
        if (Input.GetKeyDown(KeyCode.R) && LevelName == "BRealm") { RemoveGP(); }
        #endregion
    }//end of update function
    #endregion

    #region What will Player do when they press 'T'
    /// <summary>
    /// Picks a radio response by role, then scene, then GameStat.RegionName. Roles other than 0 and
    /// 1 get no response.
    /// </summary>
    void Report()
    {
        if (GameStat.PlayerRole == 0)
        {
            if (LevelName == ("Forest"))
            {
                // sideQuest[15] selects the dialogue: below 2 uses ObjectsDep[0], 2 uses [1] and 3
                // uses [2]. Values above 3 start no dialogue.
                if (GameStat.sideQuest[15] < 2) { ObjectsDep[0].GetComponent<ReplyAndAnswers>().Talk(); }
                if (GameStat.sideQuest[15] == 2) { ObjectsDep[1].GetComponent<ReplyAndAnswers>().Talk(); }
                if (GameStat.sideQuest[15] == 3) { ObjectsDep[2].GetComponent<ReplyAndAnswers>().Talk(); }
            }

            if (LevelName == ("Bunker"))
            {
                AllGUI.ShowMsg(Lang.Translate(2));
            }

            if (LevelName == ("Bunker_combat"))
            {
                if (GameStat.RegionName == ("Wardobe"))
                {
                    // A distance from the start above 40 counts as having left the closet.
                    if (ObjectsDep[0].GetComponent<LevelGenerate>().GetDistanceFromStart() > 40)
                    {
                        AllGUI.ShowMsg(Lang.Translate(3));
                    }
                    else
                    {
                        AllGUI.ShowMsg("Are you still in the closet? Well. Complete the task.", " - Вы еще в шкафу? Хорошо. Выполняйте задание.");
                    }
                }


                if (GameStat.RegionName == ("Ladder"))
                {
                    // Floors above -50 count as still in range. Below -23 the mission also
                    // completes: for example, floor -30 shows the message and completes, while -60
                    // falls to the else branch.
                    if (ObjectsDep[1].GetComponent<CorridorGenerate>().GetPlayerRoomOrFloor() > -50)
                    {
                        // The message is chosen before DMissionComplete runs, so on the completing
                        // press sideQuest[15] is not yet 3.
                        if (GameStat.sideQuest[15] != 3) { AllGUI.ShowMsg("Are you already there? Great, keep going down.", "Вы уже там? Отлично, продолжайте спускаться."); } else { AllGUI.ShowMsg("Good. Come back.", "Хорошо. Возвращайтесь."); }
                        if (ObjectsDep[1].GetComponent<CorridorGenerate>().GetPlayerRoomOrFloor() < -23)
                        {
                            DMissionComplete();
                        }
                    }
                    else
                    {
                        AllGUI.ShowMsg(Lang.Translate(3) + " " + Lang.Translate(7));
                    }
                }

            }//end bunker combat

            if (LevelName == ("BRealm"))
            {
                AllGUI.ShowMsg("- You should have appeared in a black building. Try to get out.", "- Вы должны были появиться в черном здании. Попытайтесь выйти.");
            }

        }//end D-Class

        if (GameStat.PlayerRole == 1)
        {
            if (LevelName == ("BRealm"))
            {
                AllGUI.ShowMsg("- You were in a containment cell, then you disappeared.", "- Вы исчезли прямо из камеры содержания.");
            }

            if (LevelName == ("Forest"))
            {
                ObjectsDep[3].GetComponent<ReplyAndAnswers>().Talk();
            }

            if (LevelName == ("Abandoned"))
            {
                if (GameStat.RegionName == ("Desert"))
                {
                    AllGUI.ShowMsg("*Quiet noise is heard, the noise sounds like a voice.*", "*Слышны слабые помехи, они похожи на голоса.*");
                }

                if (GameStat.RegionName == ("ScaredForest"))
                {
                    AllGUI.ShowMsg("*Looped broadcast* - If you hear this, please ... *Shot*", "*Повторяющаяся запись* - Если вы слышите это, пожалуйста... *выстрел*");
                }

                if (GameStat.RegionName == ("StaticTower"))
                {
                    AllGUI.ShowMsg("*Random fragments of phrases are heard.*", "*Слышны случайные обрывки фраз.*");
                }
            }

            if (LevelName == ("Bunker_combat"))
            {
                if (GameStat.RegionName == ("Wardobe"))
                {
                    if (ObjectsDep[0].GetComponent<LevelGenerate>().GetDistanceFromStart() > 40)
                    {
                        AllGUI.ShowMsg(Lang.Translate(3) + " " + Lang.Translate(7));
                    }
                    else
                    {
                        AllGUI.ShowMsg(Lang.Translate(10));
                    }
                }

                if (GameStat.RegionName == ("Ladder"))
                {
                    if (ObjectsDep[1].GetComponent<CorridorGenerate>().GetPlayerRoomOrFloor() > -50)
                    {
                        AllGUI.ShowMsg("Agent, why are you visiting dangerous anomalous spaces?",
                                       "Агент, зачем вы посещаете опасные аномальные пространства?");
                    }
                    else
                    {
                        AllGUI.ShowMsg(Lang.Translate(3) + " " + Lang.Translate(7));
                    }
                }

                if (GameStat.RegionName == ("ZombieWorld"))
                {
                    AllGUI.ShowMsg(Lang.Translate(3));
                }

            }

            if (LevelName == ("Bunker"))
            {
                // mainQuest[3] equal to 1 selects the recursive-room hint. Any other value gives
                // the generic reply.
                if (GameStat.mainQuest[3] == 1)
                {
                    AllGUI.ShowMsg("We need to enter the recursive room.", "Необходимо войти в рекурсивную комнату.");
                }
                else
                {
                    AllGUI.ShowMsg(Lang.Translate(2));
                }

            }//end bunker

        }//end g-o
    }//end of report function
    #endregion

    #region HOBO's FUNCTIONS
    void HoboGivesKey()
    {
        // Costs 5 HP only when the player has more than 5, so this never takes HP to 0 or below.
        if (GameStat.PlayerHP > 5)
        {
            GameStat.PlayerHP -= 5;
        }

        // Item[33] is handed over once. Later calls show the refusal line.
        if (GameStat.Item[33] == 0)
        {
            GameStat.Item[33] = 1;
            AllGUI.ShowMsg("- Take it. I do not like it. It is cold. You are better than it. You are warm.", "- Бери. Он мне не нравится. Он холодный. Ты лучше. Ты теплый.");
        }
        else
        {
            AllGUI.ShowMsg("- I don't have that cold thing anymore.", "- У меня больше нет холодной штуки.");
        }

    }

    void NextHoboQuest()
    {
        // Only raises sideQuest[26] to 2; higher values are left as they are.
        if (GameStat.sideQuest[26] < 2)
        {
            GameStat.sideQuest[26] = 2;
        }
    }

    void SetGhostRadio()
    {
        // Moves sideQuest[26] from 0 to 1 only. The HP cost follows the same more-than-5 rule as
        // HoboGivesKey.
        if (GameStat.sideQuest[26] == 0)
        {
            GameStat.sideQuest[26] = 1;
        }
        AllGUI.ShowMsg("You feel a little uneasy.", "Вам стало немного не по себе.");
        if (GameStat.PlayerHP > 5)
        {
            GameStat.PlayerHP -= 5;
        }
    }
    #endregion

    #region Moving player

    void StartDMission()
    {
        GameStat.ConvState = 0;
        // Item[21] is set to 1 only if it is 0, so an existing count is kept.
        if (GameStat.Item[21] == 0)
        {
            GameStat.Item[21] = 1;
        }
    }

    /// <summary>
    /// GoTo also resets ConvState, so both steps end any conversation.
    /// </summary>
    void StartDMissionAndMove()
    {
        GoTo(10, false);
        StartDMission();
    }

    void EndGameD()
    {

        // Same as EndDClassMission, except that it also calls GiveCoinAndSave(1, 7) before loading
        // "Ending".
        GameStat.sideQuest[0] = 44;
        GameStat.GiveCoinAndSave(1, 7);
        GameStat.LoadLevel("Ending", 0);

    }

    void GameSave()
    {
        GameStat.SaveGame();
        AllGUI.ShowMsg("Autosave", "Автосохранение");
    }

    void MainScreen()
    {
        // An agent gets both state values set to 46734 and an autosave. A D-class player gets the
        // denial message. Any other role gets nothing.
        if (GameStat.PlayerRole == 1)
        {
            GameStat.MenState = 46734;
            GameStat.ConvState = 46734;

            GameSave();
        }

        if (GameStat.PlayerRole == 0)
        {
            AllGUI.ShowMsg("Low-level personnel. Access is denied.", "Низкоуровневый персонал. Доступ запрещен.");
        }
    }

    void DClassUpgrade()
    {
        // Sets CoinsTotal[4] to 1 only when InflSpend(5) returns true. Start's Bunker branch then
        // grants a radio beacon.
        if (GameStat.InflSpend(5) == true)
        {
            GameStat.CoinsTotal[4] = 1;
            GameStat.SaveCoins(4);
        }
    }

    void DClassMission()
    {
        // Stages 1, 10, 20, 25, 30, 35 and 40 of sideQuest[15] select dialogues ObjectsDep[0] to
        // [6]. Item[13] is set in every case.
        if (GameStat.sideQuest[15] == 1) { ObjectsDep[0].GetComponent<ReplyAndAnswers>().Talk(); }
        if (GameStat.sideQuest[15] == 10) { ObjectsDep[1].GetComponent<ReplyAndAnswers>().Talk(); }
        if (GameStat.sideQuest[15] == 20) { ObjectsDep[2].GetComponent<ReplyAndAnswers>().Talk(); }
        if (GameStat.sideQuest[15] == 25) { ObjectsDep[3].GetComponent<ReplyAndAnswers>().Talk(); }
        if (GameStat.sideQuest[15] == 30) { ObjectsDep[4].GetComponent<ReplyAndAnswers>().Talk(); }
        if (GameStat.sideQuest[15] == 35) { ObjectsDep[5].GetComponent<ReplyAndAnswers>().Talk(); }
        if (GameStat.sideQuest[15] == 40) { ObjectsDep[6].GetComponent<ReplyAndAnswers>().Talk(); }
        GameStat.Item[13] = 1;
    }

    void DoorToStreet()
    {
        // mainQuest[4] values 5 and 6 load "Abandoned" with 2 or 3. Any other value moves the
        // player to ObjectsDep[17] within this scene.
        if (GameStat.mainQuest[4] == 5)
        {
            GameStat.LoadLevel("Abandoned", 2);
        }
        else if (GameStat.mainQuest[4] == 6)
        {
            GameStat.LoadLevel("Abandoned", 3);
        }
        else
        {
            GoTo(17, false);
        }
    }

    void LeaveForest()
    {
        GameStat.LoadLevel("Bunker", 12);
    }

    /// <summary>
    /// Like the other Check methods, this only sets the 111 request. Update in the "Men" scene then
    /// spends 1 and grants the coin.
    /// </summary>
    void CheckAgent()
    {
        if (GameStat.SaveSlot != 0)
        {
            GameStat.MenState = 111;
        }
        else
        {
            AllGUI.ShowMsg("No agent. Denied.", "Нет агента. Отказано.");
        }
    }

    void CheckRoom()
    {
        // Reads the stored PlayerPrefs value for mainQuest 3 directly; it must exceed 5.
        if (PlayerPrefs.GetInt("mainQuest_" + 3) > 5)
        {
            GameStat.MenState = 111;
        }
        else
        {
            AllGUI.ShowMsg("Not Enough Information. Denied.", "Мало данных. Отказано.");
        }
    }

    void CheckBeacon()
    {
        if (PlayerPrefs.GetInt("sideQuest_" + 18) > 0)
        {
            GameStat.MenState = 111;
        }
        else
        {
            AllGUI.ShowMsg("No connection. Denied.", "Нет связи. Отказано.");
        }
    }

    void CheckAllBeacon()
    {
        // All four beacon quests must be stored above 0. Quest 18 is checked separately by
        // CheckBeacon.
        if (PlayerPrefs.GetInt("sideQuest_" + 19) > 0 &&
            PlayerPrefs.GetInt("sideQuest_" + 22) > 0 &&
            PlayerPrefs.GetInt("sideQuest_" + 24) > 0 &&
            PlayerPrefs.GetInt("sideQuest_" + 25) > 0)
        {
            GameStat.MenState = 111;
        }
        else
        {
            AllGUI.ShowMsg("Not all beacons are installed. Denied.", "Не все маяки установлены. Отказано.");
        }
    }

    void SetFirstScanner()
    {
        // Gives the same reward as the 111 request in Update, but the spend is 5 and it happens
        // immediately.
        if (GameStat.InflSpend(5) == true)
        {
            GameStat.GiveCoin(1, 2);
        }
        else
        {
            AllGUI.ShowMsg(Lang.Translate(9));
        }
    }

    /// <summary>
    /// Moves the player to ObjectsDep[ToBobject]. Rotation is copied too unless IgnoreRotation is
    /// true. ConvState is reset in every case.
    /// </summary>
    void GoTo(int ToBobject, bool IgnoreRotation)
    {
        GameStat.PlayerT.position = ObjectsDep[ToBobject].transform.position;
        if (IgnoreRotation == false) { W13Core.PlayerT.rotation = ObjectsDep[ToBobject].transform.rotation; }; GameStat.ConvState = 0;
    }
    #endregion

    #region Beacons
    /// <summary>
    /// The second argument follows Start's beacon pairing: quest 22 with Beacons[1], 24 with [3]
    /// and 25 with [4].
    /// </summary>
    public void Beacon22() { InstallBeacon(22, 1); }
    public void Beacon24() { InstallBeacon(24, 3); }
    public void Beacon25() { InstallBeacon(25, 4); }

    /// <summary>
    /// The first use for a quest uses up one Item[28] and sets the quest flag to 1. Later uses send
    /// "Init" with the matching status object, always to Beacons[5].
    /// </summary>
    void InstallBeacon(int Quest, int RealBeakon)
    {
        GameStat.ConvState = 0;
        if (GameStat.sideQuest[Quest] == 0)
        {
            if (GameStat.Item[28] < 1)
            {
                AllGUI.ShowMsg("You do not have a radio beacon.", "У вас нет радиомаяка.");
            }
            else
            {
                GameStat.sideQuest[Quest] = 1;
                GameStat.Item[28] -= 1;
                AllGUI.ShowMsg("Click on the radio beacon to turn it on.", "Нажмите на радиомаяк чтобы включить его.");
            }
        }
        else
        {
            Beacons[5].SendMessage("Init", Beacons[RealBeakon]);

        }
    }
    #endregion

    #region DClass 3-rd Mission Complete
    void DMissionComplete()
    {
        // Guards against repeats: the flag and the message are set once, however often this is
        // called.
        if (GameStat.sideQuest[15] != 3)
        {
            GameStat.sideQuest[15] = 3;
            AllGUI.ShowMsg("Mission complete", "Миссия выполнена");
        }
    }
    #endregion

    #region EndDClassMission
    void EndDClassMission()
    {
        GameStat.sideQuest[0] = 44;
        GameStat.LoadLevel("Ending", 0);
    }
    #endregion

    #region End BattleRoyal DeathMatch
    void RemoveGP()
    {
        // Agents save their position and return to the Bunker. D-class players only get a warning.
        if (GameStat.PlayerRole == 1)
        {
            // With mainQuest[0] above 0, Start restores the saved position the next time BRealm
            // loads.
            if (GameStat.mainQuest[0] == 0)
            { GameStat.mainQuest[0] += 1; }//This will set mainquest to 1

            GameStat.Save("BRealm_x", W13Core.PlayerT.position.x);
            GameStat.Save("BRealm_y", W13Core.PlayerT.position.y);
            GameStat.Save("BRealm_z", W13Core.PlayerT.position.z);

            GameStat.LoadLevel("Bunker", 1);
        }
        if (GameStat.PlayerRole == 0)
        {
            AllGUI.ShowMsg("- Hey, don't take it off.", "- Эй, не снимай.");
        }
    }//End of function

    #endregion

    #region events
    /// <summary>
    /// Fast sky movement applies only in the StaticTower region, matching Update's per-frame check
    /// in "Abandoned".
    /// </summary>
    void EventOneOn()
    {
        if (GameStat.RegionName == ("StaticTower")) { InGameTime.SkyMovementMode = InGameTime.ModeT.FastMovement; } else { InGameTime.SkyMovementMode = InGameTime.ModeT.SameAsTime; }
    }
    void EventOneOff()
    {
        InGameTime.SkyMovementMode = InGameTime.ModeT.SameAsTime;
    }
    #endregion

}//end of script
