/*
 * Drives quest and scene logic by polling, every frame, the shared static state in GameStat: the
 * conversation code ConvState, the menu code MenState, and the quest, item and coin arrays. Update
 * branches on the active scene name and matches specific codes to advance quest counters, load
 * another scene with an entry index, toggle objects held in ObjectsDep and ButtionsCl, or spend
 * and grant coins and items. Most branches zero ConvState or MenState, or raise a counter only
 * while it is below a target, so a code that stays set does not repeat its effect each frame. The
 * public methods below Update show bilingual messages and step the same counters. The Ending
 * branch turns the run into points through CalcPoints, pays them out, and then either returns to
 * the menu or resets the game through EndOfGame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class EventHandler : MonoBehaviour
{
    /// <summary>
    /// Indices up to 8 are read (for example [7] and [8] in the Ending branch), so the serialized
    /// array must hold at least nine elements. What each slot refers to depends on which scene
    /// branch reads it.
    /// </summary>
    public GameObject[] ButtionsCl = new GameObject[5];
    /// <summary>
    /// Slot meanings change per scene: [3] is a score label in Ending, a humanoid in Bunker_combat
    /// and a quest object in Bunker. Every slot a branch touches must be assigned in that scene.
    /// Slots 19 and 21 are the only ones checked for null.
    /// </summary>
    public GameObject[] ObjectsDep = new GameObject[50];
    /// <summary>
    /// Points worked out by CalcPoints, held here until the MenState 53454626 payout in the Ending
    /// branch hands them to GiveCoin.
    /// </summary>
    private int GiveInfPoints = 0;
    /// <summary>
    /// Receives "Init" with a beacon object from InstallBeacon once that beacon's quest has
    /// started.
    /// </summary>
    public GameObject RadarObj;

    /// <summary>
    /// Each block is checked in source order within one frame, so a state change made by an earlier
    /// block is already visible to the later ones.
    /// </summary>
    void Update()
    {
        if (SceneManager.GetActiveScene().name == "Men") {
            // MenState is cleared before the purchase message is sent, so each request reaches the
            // receiver only once. Requests are skipped when TargPlatform is 2.
            if (GameStat.MenState == 42000001 && GameStat.TargPlatform != 2) {
                GameStat.MenState = 0;
                ButtionsCl[3].SendMessage("BuyNonConsumable",0);
                }
            if (GameStat.MenState == 42000002 && GameStat.TargPlatform != 2) {
                GameStat.MenState = 0;
                ButtionsCl[3].SendMessage("BuyNonConsumable",1);
                }
            // No guard flag here: the coin grant repeats every frame for as long as all three
            // conditions hold.
            if (GameStat.MenState == 11 && GameStat.sideQuest[21] > 0 && GameStat.CoinsTotal[2] == 3) GameStat.GiveCoin(1,2);

                }
        // Runs in every scene, so the 1.5 multiplier follows sideQuest[7] at once, for example as
        // soon as the ConvState 61185411 handler sets it to 1.
        if (GameStat.sideQuest[7] == 1) TakeItem.Modifer = 1.5f; else TakeItem.Modifer = 1;
        if (SceneManager.GetActiveScene().name != "Ending") {
            if (SceneManager.GetActiveScene().name != "Men") {
                // Death check for gameplay scenes. Marker 102 stops the Ending load from being
                // requested again on later frames. In Ending, 102 selects CalcPoints(0), which
                // zeroes the marker again.
                if (GameStat.PlayerHP < 1) {
                     if (GameStat.sideQuest[0]!=102) {
                            GameStat.LoadLevel("Ending", 0);
                            GameStat.sideQuest[0] = 102;
                             }
                       }
                }

                }
        // sideQuest[4] works as a one-time flag, so the 5 coins of type 0 are granted once per
        // save. The same code also advances mainQuest[1] inside the BRealm branch.
        if (GameStat.ConvState == 676583 && GameStat.sideQuest[4] == 0) {
            GameStat.sideQuest[4] = 1;
            GameStat.GiveCoin(5,0);
        }

        // Fifth realm quest
        if (GameStat.ConvState == 2078825 && GameStat.sideQuest[2] < 1) GameStat.sideQuest[2] = 1;
        // These quest steps only move forward: each one is written only while the counter is below
        // its target, so an older conversation cannot roll progress back.
        if (GameStat.ConvState == 2078876 && GameStat.sideQuest[2] < 2) GameStat.sideQuest[2] = 2;
        if (GameStat.ConvState == 3435114 && GameStat.sideQuest[2] < 3) GameStat.sideQuest[2] = 3;

        // First Realm qwest 
        if (GameStat.ConvState == 5018327 && GameStat.sideQuest[5] < 1) GameStat.sideQuest[5] = 1;
        if (GameStat.ConvState == 345456412 && GameStat.sideQuest[5] < 2) GameStat.sideQuest[5] = 2;

        // Sixth realm quest
        if (GameStat.ConvState == 4547184 && GameStat.sideQuest[0] < 2) GameStat.sideQuest[0] = 2;
        if (GameStat.ConvState == 17454657 && GameStat.sideQuest[0] < 3) GameStat.sideQuest[0] = 3;
        // Menu code 579 has no action of its own here and is just cleared.
        if (GameStat.MenState == 579) GameStat.MenState = 0;

        // Second Realm quest
        if (GameStat.ConvState == 343478211 && GameStat.sideQuest[12] == 0) GameStat.sideQuest[12] = 1;
        if (GameStat.ConvState == 343478212 && GameStat.sideQuest[13] < 2) GameStat.sideQuest[13] = 2;


        if (SceneManager.GetActiveScene().name == "Forest") {
            // Main Quest 
            if (GameStat.PlayerRole == 0 && GameStat.ConvState == 4353611) {
                if (GameStat.sideQuest[15] < 2) {
                    GameStat.sideQuest[15] = 2;
                    UMSounds.SoundPlay(12);
                    GameStat.ConvState = 0; 
                    }
                else {
                        MCompl();
                        UMSounds.SoundPlay(12);
                        GameStat.ConvState = 0;
                        }
                }

            // Third realm quest 
            if (GameStat.ConvState == 34556441 && GameStat.sideQuest[7] != 2) {
                GameStat.sideQuest[7] = 2;
                GameStat.CurrScore[0] = GameStat.CurrScore[0] + 5;
                }


            // ConvState is moved to a follow-up code in the same step, so the 10 HP loss is
            // applied once rather than every frame.
            if (GameStat.ConvState == 32543544) {
                GameStat.ConvState = 325435441;
                GameStat.PlayerHP = GameStat.PlayerHP - 10;
                }
          }
        // Transport to BRealm 1 Sequnce start 
        if (GameStat.ConvState == 4541546) GameStat.LoadLevel("BRealm", 0);


        if (SceneManager.GetActiveScene().name == "BRealm") {
            // End quest
            if (GameStat.ConvState == 3454646 && GameStat.sideQuest[15] == 30) {
                MCompl();
                UMSounds.SoundPlay(12);
                GameStat.sideQuest[0] = 44;
                GameStat.sideQuest[15] = 3;
                }
            // Main quest 
            if (GameStat.ConvState == 105673 && GameStat.mainQuest[1] == 0) GameStat.mainQuest[1] = 1;
            if (GameStat.ConvState == 676583 && GameStat.mainQuest[1] == 1) GameStat.mainQuest[1] = 2;
           // The object's visibility is recomputed every frame from mainQuest[1], so it appears as
           // soon as either conversation code above sets stage 1.
           if (GameStat.mainQuest[1] > 0) ObjectsDep[0].SetActive(true); else ObjectsDep[0].SetActive(false); 

          // SCP-1499 thing  
           if (GameStat.ConvState == 2433541 && GameStat.Item[19] == 0) {
                  GameStat.Item[19] = 1;
                   GameStat.PlayerMaxHP = 150;
                }
           
           // Without Item[19] the ending marker is set (101, or 103 below); with it the
           // conversation is redirected to a follow-up code. In Ending, 101 shows "SCP-1499 was
           // lost", and in Bunker, 103 enables ObjectsDep[1] and [2] and reroutes conversation
           // 3959411.
           if (GameStat.ConvState == 2078666 && GameStat.Item[19] == 0) GameStat.sideQuest[0] = 101;
           if (GameStat.ConvState == 2078666 && GameStat.Item[19] > 0) GameStat.ConvState = 20786661;

          if (GameStat.ConvState == 9934235 && GameStat.Item[19] == 0) GameStat.sideQuest[0] = 103;
          if (GameStat.ConvState == 9934235 && GameStat.Item[19] > 0) GameStat.ConvState = 99342351;


          // Transport to Bunker 1 Sequence start
          if (GameStat.ConvState == 3423511) GameStat.LoadLevel("Bunker", 1);
          if (GameStat.ConvState == 3456753 && GameStat.mainQuest[1] == 0) GameStat.mainQuest[1] = 1;


        }

        if (SceneManager.GetActiveScene().name == "Ending") {
            // Full reset path: the score is stored first, because EndOfGame resets the game state
            // right after.
            if (GameStat.MenState == 465794) {
                CheckScoreEnd();
                EndOfGame();
                }
            // The order matters here. The score is stored first, then the points computed by
            // CalcPoints are paid out. GiveInfPoints is zeroed afterwards so a later pass cannot
            // pay them again. Item[39] is converted to coins of type 5 and emptied the same way.
            if (GameStat.MenState == 53454626) {
                    CheckScoreEnd(); // save score
                    GameStat.GiveCoin(GiveInfPoints, 1);
                    GiveInfPoints = 0;
                    GameStat.GiveCoin(GameStat.Item[39],5);
                    GameStat.Item[39] = 0;
                    GameStat.Item[27] = 0; // no dublicate items 
                    GameStat.LoadLevel("Men", 0);
                }
            if (GameStat.PlayerRole == 1) {
                // Revive controls are shown only to role 1 on platforms 0 and 2. With at least one
                // respawn, slot 2 is shown and slot 1 hidden; with none, the reverse.
                if (GameStat.TargPlatform == 0 || GameStat.TargPlatform == 2) {
                    if (GameStat.UsableItems[0] > 0) ObjectsDep[1].SetActive(false); else ObjectsDep[1].SetActive(true);
                    if (GameStat.UsableItems[0] > 0) ObjectsDep[2].SetActive(true); else ObjectsDep[2].SetActive(false); 
                      } else {
                        ObjectsDep[1].SetActive(false); // No revive at map.
                        ObjectsDep[2].SetActive(false); // No revive at map.
                        }
                    } else {
                        ObjectsDep[1].SetActive(false); // Not for students BRealms
                        ObjectsDep[2].SetActive(false); // Not for students BRealms.
                        }

            if (GameStat.MenState == 4657941 && GameStat.TargPlatform != 2) {
                ButtionsCl[3].SendMessage("BuyConsumable", 0);
                GameStat.MenState = 0;
                }

            // Spending a respawn: the key "UsableItems" + 0 is the string "UsableItems0". The
            // count is written before LoadGame, so the reduced value is already in PlayerPrefs
            // when the saved game is loaded.
            if (GameStat.MenState == 4657943) {
                GameStat.UsableItems[0] = GameStat.UsableItems[0] - 1;
                PlayerPrefs.SetInt("UsableItems" + 0, GameStat.UsableItems[0]);
                GameStat.LoadGame();
                GameStat.MenState = 0;
                }

            // CalcPoints resets sideQuest[0] to 0, so the death scoring runs once. Markers 101,
            // 105 and 106 are not reset in this file and are redrawn every frame.
            if (GameStat.sideQuest[0] == 102) CalcPoints(0); 
            
            // Makeing Points on Statistic  
            if (GameStat.sideQuest[0] == 104) ButtionsCl[1].GetComponent<UniButton>().ShowVal("Left the experiment", "Покинул эксперимент");
            if (GameStat.sideQuest[0] == 101) ButtionsCl[8].GetComponent<UniButton>().ShowVal("SCP-1499 was lost", "SCP-1499 пропал");
            if (GameStat.sideQuest[0] == 105) {
                 ButtionsCl[1].GetComponent<UniButton>().ShowVal("The agent went blind and his eyes appeared in the flask.", "Агент ослеп а его глаза появились в колбе.");
                 ObjectsDep[0].SetActive(true);
                }
            if (GameStat.sideQuest[0] == 106)  ButtionsCl[1].GetComponent<UniButton>().ShowVal("Was found after 50 years", "Вышел из двери через 50 лет"); 
            if (GameStat.sideQuest[0] == 44) CalcPoints(1);
            if (GameStat.sideQuest[0] == 101) ButtionsCl[1].GetComponent<UniButton>().ShowVal("Survived", "Выжил"); // Kostil' ibo SQ101 kogda viatashil SCP-1499
            if (GameStat.sideQuest[0] == 102 || GameStat.sideQuest[0] == 101 || GameStat.sideQuest[0] == 105 || GameStat.sideQuest[0] == 106) ButtionsCl[8].GetComponent<UniButton>().ShowVal("Not complited", "Не выполнена");
      /////////////////////
            ButtionsCl[0].GetComponent<UniButton>().ShowVal(GameStat.Item[27]+"/5", GameStat.Item[27]+"/5");
            ButtionsCl[4].GetComponent<UniButton>().ShowVal("Score: "+GameStat.CurrScore[0].ToString(), "Счет: " + GameStat.CurrScore[0].ToString());
            ObjectsDep[3].GetComponent<UniButton>().ShowVal("Respawns: " + GameStat.UsableItems[0], "Возрождений: " + GameStat.UsableItems[0]); //Respawn shop in endscene
            }


        if (SceneManager.GetActiveScene().name == "Bunker_combat") {
            // First Realm triggers 
            if (GameStat.ConvState == 7866763) InstallBeacon(18, 1);
            if (GameStat.ConvState == 7866764) InstallBeacon(19, 2);

            // Transport back to Bunker 1
            if (GameStat.ConvState == 54711341) GameStat.LoadLevel("Bunker", 2);

            // Transpot tp Bunker 1 different sequence  
            if (GameStat.ConvState == 345436112) GameStat.LoadLevel("Bunker", 3);

            // Transport from Judge room trigger  
            if (GameStat.ConvState == 34546893 && GameStat.sideQuest[15] == 3) {
                    GameStat.sideQuest[0] = 44;
                    GameStat.LoadLevel("Ending", 0);
                }

            // Stage 25 swaps the living figure (slot 3) for the dead one (slot 4). The pair is
            // re-evaluated every frame.
            if (GameStat.sideQuest[15] == 25) {
                ObjectsDep[3].SetActive(false); //Headless humanoid ()  - SCP-3357 alive 
                ObjectsDep[4].SetActive(true); // SCP-3357 dead
            } else {
                ObjectsDep[3].SetActive(true); 
                ObjectsDep[4].SetActive(false);
                }
            if (GameStat.ConvState == 42343568 && GameStat.sideQuest[15] == 25) MCompl();

          

            }


        if (SceneManager.GetActiveScene().name == "Bunker") {
            // The conversation is cleared whether or not the stage matches. Only stage 35 advances
            // the quest, runs MCompl and sets camera effect 1.
            if (GameStat.ConvState == 34353412) {
                if (GameStat.sideQuest[15] == 35) {
                    GameStat.sideQuest[15] = 36;
                    GameStat.ConvState = 0;
                    MCompl();
                    GameStat.CamEffect = 1;
                } else GameStat.ConvState = 0;
                }

            if (GameStat.ConvState == 934234511 && GameStat.mainQuest[7] == 0) GameStat.mainQuest[7] = 1;
            if (GameStat.ConvState == 35346461) MCompl();


            //BigBunker
            if (ObjectsDep[19] != null) ObjectsDep[19].SendMessage("Refresh", GameStat.CoinsTotal[6], SendMessageOptions.DontRequireReceiver);
            if (ObjectsDep[21] != null) ObjectsDep[21].SendMessage("Refresh", GameStat.CoinsTotal[7], SendMessageOptions.DontRequireReceiver);


            // Thresholds at 8, 16, 24 and 32 type-5 coins. Example: with 20 coins, slots 13 and 14
            // are active and slots 15 and 16 are hidden. TakeClip lowers this count by 8, which
            // can hide slots again.
            if (GameStat.CoinsTotal[5] > 7) ObjectsDep[13].SetActive(true); else ObjectsDep[13].SetActive(false);
            if (GameStat.CoinsTotal[5] > 15) ObjectsDep[14].SetActive(true); else ObjectsDep[14].SetActive(false);
            if (GameStat.CoinsTotal[5] > 23) ObjectsDep[15].SetActive(true); else ObjectsDep[15].SetActive(false);
            if (GameStat.CoinsTotal[5] > 31) ObjectsDep[16].SetActive(true); else ObjectsDep[16].SetActive(false);




            // ThirdRealm trigger
            if (GameStat.ConvState == 93756232) GameStat.LoadLevel("Forest", 0);

            // End 2 Door
            if (GameStat.ConvState == 4534656) {
                // Marker 106 makes the Ending branch show "Was found after 50 years" and the
                // mission as not completed.
                GameStat.LoadLevel("Ending", 0);
                GameStat.sideQuest[0] = 106; // End Wrong 2;
                }
            // End 1 (No Artifact) 
            if (GameStat.ConvState == 67833741) {
                GameStat.sideQuest[0] = 44;
                GameStat.GiveCoinAndSave(1, 6);
                GameStat.LoadLevel("Ending", 0);
                }


            // Transport player to Bunker_Combat  
            if (GameStat.ConvState == 646546712) GameStat.LoadLevel("Bunker_combat", 2);
            if (GameStat.ConvState == 53461933) GameStat.LoadLevel("Bunker_combat", 4);
            // EndGame Respawn Trigger
            if (GameStat.ConvState == 879343673) {
                GameStat.ConvState = 0;
                GameStat.sideQuest[14] = 1;
                GameStat.UsableItems[0] = GameStat.UsableItems[0] + 1;
                PlayerPrefs.SetInt("UsableItems" + 0, GameStat.UsableItems[0]);
                GameSave();
                }
            if (GameStat.sideQuest[14] == 1) ObjectsDep[8].SetActive(false); // Wall delete


            // Achive 4 bunker events 
            if (GameStat.ConvState == 23531155) GameStat.sideQuest[7] = 3;
            if (GameStat.ConvState == 354456112) {
                if (GameStat.mainQuest[3] < 5) GameStat.mainQuest[3] = 5;
                }
            if (GameStat.ConvState == 934234512) {
                GameStat.ConvState = 0;
                if (GameStat.Item[30] < 1) GameStat.Item[30] = 1;
                if (GameStat.mainQuest[3] < 7) GameStat.mainQuest[3] = 7;
                }
            if (GameStat.ConvState == 24156741 && GameStat.mainQuest[3] == 0) GameStat.mainQuest[3] = 1;
            if (GameStat.mainQuest[3] < 3 && GameStat.ConvState == 45546156) GameStat.mainQuest[3] = 3;
            // End Quests 


            // Red key from death agent bunker
            if (GameStat.ConstantItems[1] > 0) ObjectsDep[4].SetActive(true);
            else ObjectsDep[4].SetActive(false); 

            // This runs before the purchase checks below. In any frame where ConvState is 0,
            // MenState is cleared before those checks can see it.
            if (GameStat.ConvState == 0) GameStat.MenState = 0;

            // This reveals an address once: the message appears only on the first visit, but both
            // state codes are cleared every time.
            if (GameStat.ConvState == 45456123) {
                if (GameStat.sideQuest[11] < 1) {
                    GameStat.sideQuest[11] = 1;
                    GameStat.ShowMsg("You can visit this place.","Вы можете посетить этот адрес."); 
                    }
                GameStat.ConvState = 0;
                GameStat.MenState = 0;
                }

            if (GameStat.ConvState == 45456124) {
                if (GameStat.sideQuest[16] < 1) {
                    GameStat.sideQuest[16] = 1;
                    GameStat.ShowMsg("You can visit this place.","Вы можете посетить этот адрес."); 
                    }
                GameStat.ConvState = 0;
                GameStat.MenState = 0;
                }


            // Data-Terminal Go-To pos transport  
            if (GameStat.ConvState == 1168894) GoTo(12, false);
            if (GameStat.ConvState == 1168895) GameStat.LoadLevel("Abandoned", 1);
            if (GameStat.ConvState == 1168896) GoTo(18, false);
            if (GameStat.ConvState == 1168893) {
                // Once the second key has been read (sideQuest[9] at 2 or more), the same terminal
                // entry sends the player to slot 25 instead of slot 9.
                if (GameStat.sideQuest[9] < 2) GoTo(9, false);
                    else GoTo(25, false); // If key second
                }
            // SQ9 Terminal

            if (GameStat.mainQuest[1] == 0) ObjectsDep[3].SetActive(false); else ObjectsDep[3].SetActive(true);

            if (GameStat.sideQuest[0] == 103) {
                ObjectsDep[1].SetActive(true);
                ObjectsDep[2].SetActive(true);
                } else {
                    ObjectsDep[1].SetActive(false);
                    ObjectsDep[2].SetActive(false);
                    }



            // Hide objects if player has skillets  
            if (GameStat.Item[1] == 0) ButtionsCl[0].SetActive(true); else ButtionsCl[0].SetActive(false);
            if (GameStat.Item[2] == 0) ButtionsCl[1].SetActive(true); else ButtionsCl[1].SetActive(false);
            if (GameStat.Item[13] == 1) ButtionsCl[4].SetActive(false); // Mission 1. and beakon
            if (GameStat.Item[23] > 0) ButtionsCl[2].SetActive(false); // Trade door 1
            // Trade doors unlock in sequence. Door 2 is shown only when Item[23] is owned and
            // Item[24] is not, and ObjectsDep[6] follows the same rule for Item[24] and Item[25].
            // Example: owning 23 and 24 hides door 2 and shows slot 6.
            if (GameStat.Item[23] == 0 || GameStat.Item[24] > 0) ButtionsCl[3].SetActive(false); // Trade door 2  
            if (GameStat.Item[23] != 0 && GameStat.Item[24] == 0) ButtionsCl[3].SetActive(true);   
            if (GameStat.Item[24] == 0 || GameStat.Item[25] > 0) ObjectsDep[6].SetActive(false);
            if (GameStat.Item[24] != 0 && GameStat.Item[25] == 0) ObjectsDep[6].SetActive(true);
            // Inventory skillets buys 
            if (GameStat.MenState == 343411) {
                if (GameStat.CoinsTotal[0] > 49) {
                    GameStat.Item[23] = 1; GameStat.CoinsTotal[0] = GameStat.CoinsTotal[0] - 50;
                }
                else GameStat.ShowMsg("Not Enough of observations","Не хватает наблюдений"); GetItem(1);
            }
            if (GameStat.MenState == 3434112) {
                if (GameStat.CoinsTotal[0] > 59) { GameStat.Item[24] = 1; GameStat.CoinsTotal[0] = GameStat.CoinsTotal[0] - 60; }
                else GameStat.ShowMsg("Not Enough of observations","Не хватает наблюдений"); GetItem(1);
            }
            if (GameStat.MenState == 3434113) {
                if (GameStat.CoinsTotal[0] > 69) { GameStat.Item[25] = 1; GameStat.CoinsTotal[0] = GameStat.CoinsTotal[0] - 70; }
                else GameStat.ShowMsg("Not Enough of observations","Не хватает наблюдений"); GetItem(1);
            }
            if (GameStat.MenState == 543555) {
                if (GameStat.CoinsTotal[0] > 9) { GameStat.Item[13] = 1; GameStat.CoinsTotal[0] = GameStat.CoinsTotal[0] - 10;
                    GameStat.ShowMsg("Aim at objects that seem unusual to you and report!","В миссиях наводите перекрестие на странные объекты и жмите кнопку с прицелом.");
                }
                else GameStat.ShowMsg("Not Enough of observations","Не хватает наблюдений"); GetItem(1);
            }
            // The beacon offer is hidden while one is owned. InstallBeacon uses one up, which
            // makes the offer visible again.
            if (GameStat.Item[28] > 0) ObjectsDep[11].SetActive(false); else ObjectsDep[11].SetActive(true);
            if (GameStat.MenState == 295662) {
                if (GameStat.CoinsTotal[0] > 4) { GameStat.Item[28] = 1; GameStat.CoinsTotal[0] = GameStat.CoinsTotal[0] - 5;
                    GameStat.ShowMsg("Find a suitable place for the beacon and you will not be lost in other worlds.","Найдите подходящее место для маяка и вы не потеряетесь в чужих мирах.");
                }
                else GameStat.ShowMsg("Not Enough of observations","Не хватает наблюдений"); GetItem(1);  
            }
            if (GameStat.MenState == 467341) {
                if (GameStat.CoinsTotal[0] > 59) {
                    GameStat.Item[1] = 1; GameStat.CoinsTotal[0] = GameStat.CoinsTotal[0] - 60;
                }
                else GameStat.ShowMsg("Not Enough of observations","Не хватает наблюдений"); GetItem(2);
            }
            if (GameStat.MenState == 3435743) {
                if (GameStat.CoinsTotal[0] > 99) {
                    GameStat.Item[2] = 1; GameStat.CoinsTotal[0] = GameStat.CoinsTotal[0] - 100;
                }
                else GameStat.ShowMsg("Not Enough of observations","Не хватает наблюдений"); GetItem(2);
            }


            // Redirects this conversation to a separate follow-up when marker 103 (SCP-1499 not
            // obtained) is set.
            if (GameStat.ConvState == 3959411) {
                if (GameStat.sideQuest[0] == 103) GameStat.ConvState = 3068375;
                else GameStat.ConvState = 39594; // Nothing happens with agent lvl
                }


            // The Third realm quest;
            if (GameStat.ConvState == 61185411) {
                GameStat.sideQuest[7] = 1;
                GameStat.sideQuest[0] = 105; // The Third realm quest. Left agent type test  SCP-4651
            }


            // While the mug stage is 1, these conversations are remapped to alternative codes.
            if (GameStat.sideQuest[7] == 1) {
                if (GameStat.ConvState == 254671134 ||GameStat.ConvState == 34345322) GameStat.ConvState = 83647135;
                if (GameStat.ConvState == 4546546) GameStat.ConvState = 45465467;
                if (GameStat.ConvState == 9241567) GameStat.ConvState = 39557177; // SCP-3962  Davai
            }
        }
  }

    // Game functions 

    public virtual void EndOfGame()
    {
        // The order matters here: coins and broadcast listeners are reset, then game state, then a
        // new level seed is made before the menu loads with save slot 0.
        CoinsHandler.Reset(0);
        GameStat.Broadcast("Reset");
        GameStat.ResetGame();
        GameStat.GenLvlSeed();
        GameStat.LoadLevel("Men", 0);
        PlayerPrefs.SetInt("SaveSlot", 0);
    }

    public virtual void CheckScoreEnd()
    {
        // This keeps the higher score. Example: CurrScore 40 and TopScore 25 make TopScore 40 and
        // save it. The current score is always saved as 0.
        if (GameStat.CurrScore[0] > GameStat.TopScore[0])
        {
            GameStat.TopScore[0] = GameStat.CurrScore[0];
            GameStat.Save("TopScore", GameStat.TopScore[0]);
        }
        GameStat.Save("CurrScore", 0);
    }

    public virtual void GetItem(int ModeScr)
	{
        // Mode 1 or 2 selects the menu state to show next. Other values leave MenState unchanged
        // but still save coins of type 0 and the game.
        if (ModeScr == 1) GameStat.MenState = 46734;
        if (ModeScr == 2) GameStat.MenState = 4673412;
        GameStat.SaveCoins(0);
        GameSave();
	}

    public virtual void OnApplicationQuit()
    {
        // Quitting counts as ending the game only from the Ending scene. Role 1 also stores a new
        // top score there, using the same logic as CheckScoreEnd. Quitting from any other scene
        // does nothing here.
        if (SceneManager.GetActiveScene().name == "Ending") {
            if (GameStat.PlayerRole == 1) {
                if (GameStat.CurrScore[0] > GameStat.TopScore[0]) {
                    GameStat.TopScore[0] = GameStat.CurrScore[0];
                    GameStat.Save("TopScore", GameStat.TopScore[0]);
                    }
                GameStat.Save("CurrScore", 0);
            }
        EndOfGame();
      }
    }

    public virtual void InstallBeacon(int Quest, int RealBeakon)
	{
        // Cleared first so the trigger code runs this only once. The first use needs and spends
        // one Item[28] beacon and starts the quest. A later use, once the quest has started,
        // starts the radar at the ObjectsDep slot given by RealBeakon.
        GameStat.ConvState = 0;
        if (GameStat.sideQuest[Quest] == 0) {
            if (GameStat.Item[28] < 1) GameStat.ShowMsg("You do not have a radio beacon.","У вас нет радиомаяка."); else 
                {
                    GameStat.sideQuest[Quest] = 1;
                    GameStat.Item[28] = GameStat.Item[28] - 1;
                    GameStat.ShowMsg("Click on the radio beacon to turn it on.", "Нажмите на радиомаяк чтобы включить его.");
                }
		 } else RadarObj.SendMessage("Init", ObjectsDep[RealBeakon]);
	}

    public virtual void AgentGameSave()
    {
        // This always restores full HP, but only role 1 gets the save.
        GameStat.PlayerHP = GameStat.PlayerMaxHP;
        if (GameStat.PlayerRole == 1) GameSave();
	}

    public virtual void GameSave()
    {
        GameStat.SaveGame();
        GameStat.ShowMsg("Autosave", "Автосохранение"); 
    }

    public virtual void GoTo(GameObject ToBobject)
	{
		// Both position and rotation are copied. Clearing ConvState stops the triggering code from
		// teleporting the player again on the next frame.
		GameStat.PlayerT.position = ToBobject.transform.position;
		GameStat.PlayerT.rotation = ToBobject.transform.rotation;
		GameStat.ConvState = 0;
	}

    public virtual void GoTo(int ToBobject, bool IgnoreRotation)
    {
        GameStat.PlayerT.position = ObjectsDep[ToBobject].transform.position;
        // Rotation is kept when IgnoreRotation is true, which the portal methods use.
        if (IgnoreRotation == false) GameStat.PlayerT.rotation = ObjectsDep[ToBobject].transform.rotation;
        GameStat.ConvState = 0;
    }
    public virtual void MCompl()
    {
        // This can run many times, because the message appears only when the value changes to 3.
        if (GameStat.sideQuest[15] != 3)
        {
            GameStat.sideQuest[15] = 3;
            GameStat.ShowMsg("Mission complete", "Миссия выполнена");
        }
    }

    public virtual void CalcPoints(int BacePoint)
    {
            // BacePoint 0 means dead and 1 means survived. One point is added for mission stage 2
            // or 3, and one for all five Item[27] collectibles. Example: survived, mission done
            // and 5 items gives 3. Dead with stage 0 gives 0.
            GiveInfPoints = BacePoint;
            if (GiveInfPoints == 1) 
                {
                ButtionsCl[1].GetComponent<UniButton>().ShowVal("Survived", "Выжил"); // Виден при выживании
                ObjectsDep[5].SetActive(false); // Clear screen
                ObjectsDep[4].SetActive(true); // Show player from camera
                }
            if (GiveInfPoints == 0)
            {
                ButtionsCl[1].GetComponent<UniButton>().ShowVal("Dead", "Мертв"); // Mертвым не виден
                ObjectsDep[5].SetActive(true); // Set screen
                ObjectsDep[4].SetActive(false); // Hide player (No true, No false)
            }
            if (GameStat.sideQuest[15] == 0 || GameStat.sideQuest[15] == 1) ButtionsCl[8].GetComponent<UniButton>().ShowVal("Not complited", "Не выполнена");
            if (GameStat.sideQuest[15] == 2 || GameStat.sideQuest[15] == 3) {
                GiveInfPoints = GiveInfPoints + 1; 
                ButtionsCl[8].GetComponent<UniButton>().ShowVal("Complited", "Выполнена");
                }
            if (GameStat.Item[27] > 4) GiveInfPoints = GiveInfPoints + 1;
            ButtionsCl[7].GetComponent<UniButton>().ShowVal("+ " + GiveInfPoints);
            // Clearing the ending marker stops the caller's condition from calling this again on
            // the next frame. GiveInfPoints stays until it is paid out.
            GameStat.sideQuest[0] = 0;
        }

    public virtual void MugName()
    {
        // The text follows mug stage 0 to 3. Any other value shows nothing.
        if (GameStat.sideQuest[7] == 0) GameStat.ShowMsg("A mug", "Кружка");
        if (GameStat.sideQuest[7] == 1) GameStat.ShowMsg("This mug is good. But something is wrong.", "Эта кружка хороша. Но что-то не так.");
        if (GameStat.sideQuest[7] == 2) GameStat.ShowMsg("It's just an ordinary mug.", "Это просто обычная кружка.");
        if (GameStat.sideQuest[7] == 3) GameStat.ShowMsg("And this is my friend from the kitchen!", "А это мой друг из кухни!");
    }       
    
    public virtual void MugNameP()
    {
        if (GameStat.sideQuest[7] == 0) GameStat.ShowMsg("A mug", "Кружка");
        if (GameStat.sideQuest[7] == 1) GameStat.ShowMsg("This mug is perfect!", "Эта кружка совершенна!");
        if (GameStat.sideQuest[7] == 2) GameStat.ShowMsg("This is a perfect mug, the Collector loves such things.", "Это совершенная кружка, Коллекционер любит такие вещи.");
        if (GameStat.sideQuest[7] == 3) GameStat.ShowMsg("And this is my best friend from the kitchen!", "А это мой лучший друг из кухни!");
    }

    public virtual void MugTakeN()
    {
        if (GameStat.sideQuest[7] == 0) GameStat.ShowMsg("I don't need this.", "Зачем собирать кружки?");
        if (GameStat.sideQuest[7] == 1) GameStat.ShowMsg("I don't need this imperfect mug.", "Зачем собирать несовершенные кружки?");
        if (GameStat.sideQuest[7] == 2) GameStat.ShowMsg("I don't need this.", "Зачем собирать кружки?");
        if (GameStat.sideQuest[7] == 3) GameStat.ShowMsg("I will not bother my friends.", "Не буду беспокоить друзей.");
    }

    public virtual void MugTakeG()
    {
        if (GameStat.sideQuest[7] == 0) GameStat.ShowMsg("I don't need this.", "Зачем собирать кружки?");
        if (GameStat.sideQuest[7] == 1) {
            // Finding the good mug at stage 1 starts sideQuest[13], which a conversation can later
            // raise to 2.
            if (GameStat.sideQuest[13] == 0) GameStat.sideQuest[13] = 1;
            GameStat.ShowMsg("This mug makes you very happy!", "Это кружка очень радует вас!");
        }
        if (GameStat.sideQuest[7] == 2) GameStat.ShowMsg("I don't need this.", "Зачем собирать кружки?");
        if (GameStat.sideQuest[7] == 3) GameStat.ShowMsg("I will not bother my friends.", "Не буду беспокоить друзей.");
    }

    public virtual void AbandonedQuest1()
    {
        GameStat.ShowMsg("It's just a painted eye.", "Это просто нарисованный глаз.");
        // Abandoned-house clues raise sideQuest[11] step by step toward 5. Each one only raises
        // it, so visiting them out of order never lowers progress.
        if (GameStat.sideQuest[11] < 2) GameStat.sideQuest[11] = 2;
    }

    public virtual void AbandonedQuest2()
    {
        GameStat.ShowMsg("Whisper: In room 204.", "Шепот: В 204 комнате.");
        if (GameStat.sideQuest[11] < 3) GameStat.sideQuest[11] = 3;
    }

    public virtual void AbandonedQuest3()
    {
        GameStat.ShowMsg("Unhealthy atmosphere.", "Нездоровая какая-то атмосфера.");
    }

    public virtual void AbandonedQuest4()
    {
        GameStat.ShowMsg("- Why are humans so lazy?", "- Почему люди такие ленивые?");
    }

    public virtual void AbandonedQuest5()
    {
        GameStat.ShowMsg("It seems this room should be bigger.", "Кажется, эта комната должна быть больше.");
    }

    public virtual void AbandonedQuest6()
    {
        GameStat.ShowMsg("Whisper: The eye is badly positioned. I do not see anything. The 306 room is better.", "Шепот: Глаз неудачно расположен. Ничего не вижу. В 306 комнате лучше.");
        if (GameStat.sideQuest[11] < 4) GameStat.sideQuest[11] = 4;
    }


    public virtual void AbandonedQuest7()
    {
        GameStat.ShowMsg("The item will be deposited.", "Предмет будет помещен на хранение.");
        if (GameStat.sideQuest[11] < 5) GameStat.sideQuest[11] = 5;
    }

    public virtual void DoorLk()
    {
        // Plain message handlers: each shows fixed text and changes no state.
        GameStat.ShowMsg("The door is locked.", "Дверь закрыта.");
    }

    public virtual void DoorGround()
    {
        GameStat.ShowMsg("The door just sticks out of the ground.", "Дверь просто торчит из земли.");
    }

    public virtual void DoorStk()
    {
        GameStat.ShowMsg("The door seems to be stuck.", "Дверь кажется застряла.");
    }

    public virtual void DoorLkSH()
    {
        GameStat.ShowMsg("It looks like the lock is broken. I can't open it.", "Замок заклинило. Эту дверь невозможно открыть.");
    }

    public virtual void HoboTalk()
    {
        GameStat.ShowMsg("- Man, I have a ghost in the closet. Look at that, huh? Room 103.", "- Мужик, у меня призрак в шкафу. Посмотри, а? Комната 103.");
    }

    public virtual void PhoneA()
    {
        GameStat.ShowMsg("The last call was to the police.", "Последний звонок был в полицию.");
    }

    public virtual void MonitorOff()
    {
        GameStat.ShowMsg("The monitor does not work.", "Монитор не работает.");
    }

    public virtual void OldLamps()
    {
        GameStat.ShowMsg("Old emergency lamps.", "Старые аварийные лампы.");
    }

    public virtual void HeadName()
    {
        GameStat.ShowMsg("A plastic head.", "Пластиковая голова.");
    }

    public virtual void ToastA()
    {
        GameStat.ShowMsg("I must fry the bread!", "Я должен жарить хлеб!");
    }

    public virtual void ToastB()
    {
        GameStat.ShowMsg("Agent K***: Please do not eat documents.", "Агент К***:  Пожалуйста, не ешьте документы.");
    }

    public virtual void ReadKey()
    {
        // sideQuest[8] is set by ShowKey, so the address is explained only after the key has been
        // seen.
        if (GameStat.sideQuest[8] == 0) GameStat.ShowMsg("I need to see the key.", "Нужно посмотреть на ключ.");
        else GameStat.ShowMsg("- Here is the address corresponding to the coordinates on the key. I can go there.", "Тут есть адрес, соответствующий координатам на ключе. Я могу поехать туда.");
    }

    public virtual void ShowKey()
    {
        GameStat.ShowMsg("Blue Key with numbers, you have memorized the numbers.", "Синий ключ с цифрами, вы запомнили цифры.");
        if (GameStat.sideQuest[8] == 0) GameStat.sideQuest[8] = 1;
    }

    public virtual void ShowKeySec()
    {
        GameStat.ShowMsg("Someone moved the key? Numbers have changed.", "Кто-то переместил ключ? И цифры другие.");
        // This moves only from 1 to 2. EndDoorForest later moves 2 to 3, and GoTo and
        // EndDoorForest pick other destinations once the value is 2 or more.
        if (GameStat.sideQuest[9] == 1) GameStat.sideQuest[9] = 2;
    }

    public virtual void TakeL()
    {
        // Taking the letter raises sideQuest[11] to 4, the same stage set by AbandonedQuest6.
        if (GameStat.sideQuest[11] < 4) GameStat.sideQuest[11] = 4;
        GameStat.ShowMsg("You got the strange letter.", "Вы взяли странное письмо.");
    }

    public virtual void ReadEndNote()
    {
        GameStat.ShowMsg("In this world, there was a zombie apocalypse.", "В этом мире произошел зомбиапокалипсис.");
        // The 7 coins of type 0 are granted once, when mainQuest[3] first reaches 4.
        if (GameStat.mainQuest[3] < 4) {
            GameStat.mainQuest[3] = 4;
            GameStat.GiveCoin(7,0);
        }
    }

    public virtual void TosterQ()
    {
        if (GameStat.sideQuest[7] == 0) {
            if (GameStat.sideQuest[20] == 0) GameStat.ShowMsg("Old toaster.", "Старый тостер."); else GameStat.ShowMsg("Old toaster. I have a strange feeling ...", "Старый тостер. У меня странное чувство...");
        }
        if (GameStat.sideQuest[7] == 1) GameStat.ShowMsg("A beautiful vintage item.", "Прекрасный винтажный предмет.");
        if (GameStat.sideQuest[7] == 2 && GameStat.sideQuest[20] == 0) GameStat.ShowMsg("Old toaster with an abnormal substance.", "Старый тостер с аномальной сущностью.");
        if (GameStat.sideQuest[7] == 3) {
            // At mug stage 3, the box chain in sideQuest[20] moves forward: BoxKing sets 1, the
            // toaster here raises 1 to 2, BoxQ raises it to 3, and BoxKing at 3 or more raises it
            // to 4.
            if (GameStat.sideQuest[20] != 1) GameStat.ShowMsg("- Hi, toaster, long time no see.", "- Привет, тостер, давно не виделись."); else
            {
                if (GameStat.sideQuest[20] < 2) GameStat.sideQuest[20] = 2;
                GameStat.ShowMsg("- Queen of boxes? She disappeared near the static radio tower.", "- Королева коробок? Она пропала у статичной радиовышки.");
            }
        }
    }

    public virtual void WeaponTerminal()
    {
        if (GameStat.PlayerRole == 1) {
            // Role 1 sets both state codes to the same value used by GetItem mode 2, then saves.
            // Role 0 is refused, and other roles get no reaction.
            GameStat.MenState = 4673412;
            GameStat.ConvState = 4673412;
            GameSave();
        }
        if (GameStat.PlayerRole == 0) GameStat.ShowMsg("Low-level personnel. Access is denied.", "Низкоуровневый персонал. Доступ запрещен."); 
    }

    public virtual void BWorldLocked()
    {
        GameStat.ShowMsg("No visible way to open this door.", "Нет видимого способа открыть эту дверь.");
    }
    public virtual void HouseTalkMan()
    {
        GameStat.ShowMsg("Oh, hi. I like this building.", "О, привет. Мне нравится это здание.");
    }
    public virtual void TakeClip()
    {
        // Moves 8 units from the type-5 coin total into Item[39]. The Ending payout (MenState
        // 53454626) gives Item[39] back as type-5 coins and empties it.
        GameStat.Item[39] = GameStat.Item[39] + 8;
        GameStat.CoinsTotal[5] = GameStat.CoinsTotal[5] - 8;
        if (GameStat.PlayerRole == 1) GameSave();
        GameStat.SaveCoins(5);
    }
    public virtual void SmallBunkerLocated()
    {
        if (GameStat.sideQuest[21] < 1) {
            GameStat.sideQuest[21] = 1;
            GameStat.ShowMsg("It seems that is what I need.", "Кажется, это что нужно."); }
    }
    public virtual void BlueForestDoor()
    {
        // The door opens a conversation only after the key has been seen (sideQuest[8] above 0).
        if (GameStat.sideQuest[8] > 0) GameStat.ConvState = 3457345; else GameStat.ShowMsg("Closed door.", "Закрытая дверь.");
    }

    public virtual void BoxKing()
    {
        if (GameStat.sideQuest[20] < 3) {
            // Before stage 3, this starts the conversation and marks first contact. From stage 3
            // on, it shows the final message and sets 4.
            GameStat.ConvState = 54654625;
            if (GameStat.sideQuest[20] < 1) GameStat.sideQuest[20] = 1; }
        else {
            GameStat.ShowMsg("Dramatic music is heard: No! It's impossible! Servants, grab him!", "Слышна драматичная музыка: Нет! Это невозможно! Слуги, схватите его!");
            if (GameStat.sideQuest[20] < 4) GameStat.sideQuest[20] = 4;
        }
    }
    public virtual void BoxQ()
    {
        if (GameStat.sideQuest[7] == 0) GameStat.ShowMsg("Old wet box.", "Старая мокрая коробка.");
        if (GameStat.sideQuest[7] == 1) GameStat.ShowMsg("This dilapidation has its charm!", "В этом обветшании есть свое очарование!");
        if (GameStat.sideQuest[7] == 3) {
            if (GameStat.sideQuest[20] < 1) GameStat.ShowMsg("You hear a whisper: Dear Toaster, leave me alone.", "Вы слышите шепот: Милый тостер, оставь меня.");
            else
            {
                GameStat.ShowMsg("You hear a whisper: Dear Toaster, i will not be back.", "Вы слышите шепот: Милый тостер, я не вернусь.");
                if (GameStat.sideQuest[20] < 3) GameStat.sideQuest[20] = 3;
            }
        }

        if (GameStat.sideQuest[7] == 2) GameStat.ShowMsg("Box with memetic essence inside.", "Коробка с меметической сущностью внутри.");
    }
    public virtual void ManDead()
    {
        // This takes one type-6 coin, the counter that ending 1 grants and that the BigBunker
        // display refreshes from.
        GameStat.TakeCoin(1, 6);
    }
    public virtual void PortalFwd()
    {
        // mainQuest[4] counts portal steps: forward adds 1 and backward subtracts 1, and AgentTalk
        // branches on whether it is 0. FourRealm sets it to 4 directly.
        GameStat.mainQuest[4] = GameStat.mainQuest[4] + 1;
        GoTo(27, true);
    }
    public virtual void PortalBwd()
    {
        GameStat.mainQuest[4] = GameStat.mainQuest[4] - 1;
        GoTo(28, true);
    }
    public virtual void SecondManR()
    {
        GameStat.ShowMsg("I see a live dummy outside the containment cell!", "Я вижу живого манекена вне камеры содержания!");
    }
    public virtual void SecondMan()
    {
        GameStat.ShowMsg("- Why are you leaving all the time?", "- Почему ты все время уходишь?");
    }
    public virtual void GhostTalk()
    {
        GameStat.ShowMsg("Silhouette is silent?", "Силуэт молчит.");
    }
    public virtual void ExitFound()
    {
        // This advances only from exactly 7, which the conversation at code 934234512 sets.
        if (GameStat.mainQuest[3] == 7) {
            GameStat.mainQuest[3] = 8;
            GameStat.ShowMsg("It seems everything has changed a bit ...", "Кажется все несколько изменилось...");
        }
    }
    public virtual void AgentTalk()
    {
        if (GameStat.mainQuest[4] == 0) GameStat.ConvState = 35445611; else GameStat.ConvState = 2341157;
    }
    public virtual void FourRealm()
    {
        GameStat.mainQuest[4] = 4;
    }

    public virtual void EndDoorForest()
    {
        // Role 0 ends the run as survived (marker 44). Other roles return to the Bunker at entry
        // 7, or at entry 10 once the second key has been read, which also moves sideQuest[9] from
        // 2 to 3.
        if (GameStat.PlayerRole == 0) {
            GameStat.sideQuest[0] = 44;
            GameStat.LoadLevel("Ending", 0);
        } else
        {
            if (GameStat.sideQuest[9] < 2) GameStat.LoadLevel("Bunker", 7);
            else {
                GameStat.LoadLevel("Bunker", 10);
                if (GameStat.sideQuest[9] == 2) GameStat.sideQuest[9] = 3;
            }
        }
    }

    public virtual void MainQuest_1()
    {
        // This is part of the mainQuest[3] chain: 1 and 3 come from conversations, 2 from this
        // room, 4 from the end note, 5 and 7 from conversations, 6 from MainQuest_2, and 8 from
        // ExitFound.
        if (GameStat.mainQuest[3] < 2) {
            GameStat.ShowMsg("The room is the same, but different. I need to go back and report.", "Помещение то же, но все иначе. Нужно вернуться и доложить.");
            GameStat.mainQuest[3] = 2;
        }
    }
    public virtual void MainQuest_2()
    {
        if (GameStat.mainQuest[3] < 6)
        {
            GameStat.ShowMsg("It seems that little is left of this world.", "Кажется, от этого мира мало что осталось.");
            GameStat.mainQuest[3] = 6;
        }
    }

    public virtual void BackToRoom()
    {
        // This returns the player to the Bunker at entry index 11.
        GameStat.LoadLevel("Bunker", 11);
    }
}
