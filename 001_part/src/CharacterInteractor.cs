/*
 * Casts a short forward ray each frame from the camera or from the Player-tagged object to decide
 * whether an interaction button should appear, and passes button presses or attacks on to the hit
 * collider through SendMessage. Init chooses the ray origin and its height offset. Update
 * refreshes the static hit, ItemType and ButtonText. OnGUI draws the button while ItemType is
 * nonzero and calls Interact, which sends Click to the stored hit. Attacks and talk use the same
 * origin through AttackInteract, with a range set by each caller.
 */
using UnityEngine;

[System.Serializable]
public class CharacterInteractor : MonoBehaviour
{
    [System.NonSerialized]
    public static RaycastHit hit;
    RaycastHit LastItemHit;
    [System.NonSerialized]
    public static Ray RayItself;

    [System.NonSerialized]
    public static GameObject RayObj;
    [System.NonSerialized]
    public static Transform RayObjT;
    [System.NonSerialized]
    public static Vector3 RayFwd;
    Rect Buttons;
    Rect ActionTap;

    /// <summary>
    /// Counts Update frames before ItemType falls back to 0. Every matching hit resets it to 5, so
    /// the button stays up for about five frames after the ray leaves an object.
    /// </summary>
    [System.NonSerialized]
    public static System.Int32 ResetScan = 5;
    [System.NonSerialized]
    public static System.String ButtonText = string.Empty;
    /// <summary>
    /// Counts frames before Interact may fire again. It is set to 10 on each Click sent and counted
    /// down in Update.
    /// </summary>
    System.Int32 CoolDown = 0;
    [System.NonSerialized]
    public static System.Int32 ItemType = 0;
    [System.NonSerialized]
    public static System.Int32 BeaconV;

    public GUIStyle LocalGUI;
    public System.Boolean AlternativeSave = false;
    /// <summary>
    /// Height added to the ray origin: Init sets it to 0 when casting from the camera and to 1 when
    /// casting from the player object.
    /// </summary>
    [System.NonSerialized]
    public static System.Single ScanCorr = 0;
    public System.Boolean CanPush = false;

    public virtual void Start()
    {
        Buttons = new Rect(Screen.width * 0.5f, Screen.height * 0.5f, Screen.width * 0.15f, Screen.height * 0.05f);
        LocalGUI.fontSize = (int)(Screen.height * 0.04f);

        Buttons = new Rect(Screen.width * 0.5f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.height * 0.15f);
        LocalGUI.fontSize = (int)(Screen.height * 0.09f);
        // Casts from the camera in FPS mode and from the Player-tagged object otherwise.
        if (GameStat.FPSGame == true)
            Init(1);
        else
            Init(2);
    }

    public virtual void Update()
    {
        if (CoolDown > 0)
            CoolDown--;
        if (RayObj != null)
        {
            if (GameStat.TimeStat == 1)
            {
                if (ResetScan != 0)
                    ResetScan--;
                else
                    ItemType = 0;

                // The ray runs 4 units forward from the origin raised by ScanCorr, and only hits
                // within that range change ItemType.
                RayFwd = RayObjT.TransformDirection(Vector3.forward);
                RayItself = new Ray(new Vector3(RayObjT.position.x, RayObjT.position.y + ScanCorr, RayObjT.position.z), RayFwd);
                if (Physics.Raycast(RayItself, out hit, 4))
                {
                    UMLang.SetLang(hit.collider.tag, 1);
                    if (hit.collider.tag == "TakeItem" | hit.collider.tag == "Item")
                    {
                        ItemType = 1;
                        ButtonText = UMLang.TakeT;
                        ResetScan = 5;
                    }
                    if (hit.collider.tag == "Comment" | hit.collider.tag == "MessBox")
                    {
                        ItemType = 1;
                        ButtonText = UMLang.LookT;
                        ResetScan = 5;
                    }
                    if (hit.collider.tag == "SaveGame")
                    {
                        ItemType = 1;
                        ButtonText = UMLang.SaveGame;
                        ResetScan = 5;
                    }
                    if (hit.collider.tag == "NPC")
                    {
                        ItemType = 1;
                        ButtonText = UMLang.TalkT;
                        ResetScan = 5;
                    }
                    // WarpZone sets ItemType but leaves ResetScan and ButtonText as they were, so
                    // the button keeps whatever text it had last.
                    if (hit.collider.tag == "WarpZone")
                        ItemType = 7;
                    if (CanPush == true)
                    {
                        if (hit.collider.tag == "Push")
                        {
                            ItemType = 8;
                            ResetScan = 5;
                        }
                    }
                }
            }
        }
    }
    public virtual void Interact()
    {
        // Uses the static hit left by whichever raycast ran last, from Update or from
        // AttackInteract.
        if (hit.collider != null && CoolDown < 1)
        {
            hit.collider.SendMessage("Click", SendMessageOptions.DontRequireReceiver);
            CoolDown = 10;
        }
    }

    public virtual void OnGUI()
    {
        if (GameStat.TimeStat == 1)
        {
            if (ItemType != 0)
            {
                MobTap();
                LocalGUI.fontSize = (int)(Screen.height * 0.03f);
                if (GUI.Button(Buttons, ButtonText, LocalGUI))
                    Interact();
            }
        }
    }

    /// <summary>
    /// If RayObj is already set, it is kept and only RayObjT is refreshed. In mode 2, when no
    /// Player is found, RayObj stays null and Update skips scanning until Init runs again
    /// successfully.
    /// </summary>
    public static void Init(System.Int32 Mode)
    {
        if (Mode == 1)
        {
            ScanCorr = 0;
            if (RayObj == null)
            {
                RayObj = Camera.main.gameObject;
                Debug.Log("Interactor: Raycasting from camera.");
            }
            if (RayObj == null)
                Debug.Log("Interactor: Fail to start raycasting from main camera for some reason.");
            else
                RayObjT = RayObj.transform;
        }
        if (Mode == 2)
        {
            ScanCorr = 1;
            if (RayObj == null)
            {
                RayObj = GameObject.FindWithTag("Player");
                if (RayObj != null)
                    Debug.Log("Interactor: Raycasting from Player.");
            }
            if (RayObj != null)
                RayObjT = RayObj.transform;
        }
    }

    public virtual void Shoot(float Damage)
    {
        AttackInteract(Damage, 100);
    }
    public virtual void CloseCombat(float Damage)
    {
        AttackInteract(Damage, 5);
    }

    public virtual void InitTalk()
    {
        AttackInteract(0, 50);
    }

    /// <summary>
    /// Range comes from the caller: 100 for Shoot, 5 for CloseCombat and 50 for InitTalk.
    /// </summary>
    public virtual void AttackInteract(float Damage, float Range)
    {
        RayFwd = RayObjT.TransformDirection(Vector3.forward);
        RayItself = new Ray(new Vector3(RayObjT.position.x, RayObjT.position.y + ScanCorr, RayObjT.position.z), RayFwd);
        // Turns off backface hits globally, and the setting stays that way after this method
        // returns.
        Physics.queriesHitBackfaces = false;

        // Moves the player object to layer 2, Unity's Ignore Raycast layer, so the ray passes
        // through it, then returns it to layer 0 afterwards.
        GameStat.PlayerO.layer = 2;
        if (Physics.Raycast(RayItself, out hit, Range))
            if (Damage > 0)
            {
                // Any positive damage sends TakeDamage. Monster or Head tags spawn blood at the
                // hit point and other tags spawn dust. Zero damage sends InitTalk instead.
                hit.collider.SendMessage("TakeDamage", Damage, SendMessageOptions.DontRequireReceiver);
                if (hit.collider.tag == "Monster" || hit.collider.tag == "Head")
                    Fireballs.CastBlood(hit.point);
                else
                    Fireballs.CastDust(hit.point);
            }
            else
                hit.collider.SendMessage("InitTalk", Damage, SendMessageOptions.DontRequireReceiver);
        GameStat.PlayerO.layer = 0;
    }
    /// <summary>
    /// Lets other scripts force the button to show for five scan frames without needing a raycast
    /// hit.
    /// </summary>
    public static void Act()
    {
        ItemType = 1;
        ResetScan = 5;
    }

    void MobTap()
    {
        GLBox.UI3Button(0.5f, 0.35f);
    }
}
