/*
 * Turns touch releases into raycasts from the main camera, then reports on or acts on whatever
 * they hit. The static Click routine does the work in four modes: return the collider name, the
 * tag, or the hit point, or move MPT to the hit point. CheckName, CheckTag and CheckLocation run
 * it and read back the shared static results. Start must run first, because it fills in MainCam,
 * the click distance and the joystick rectangles that block touches.
 */
using UnityEngine;

[System.Serializable]
public class ClickToObject : MonoBehaviour
{
    public System.Single ClickDistance = 4f;
    [System.NonSerialized]
    public static System.Single CD;

    public Transform MoveObject;
    [System.NonSerialized]
    public static Transform MPT;
    [System.NonSerialized]
    public static Camera MainCam;
    [System.NonSerialized]
    public static Transform MainCamT;
    [System.NonSerialized]
    public static Vector2 ClickPosition;
    [System.NonSerialized]
    public static Vector2 touchPositionRev;
    [System.NonSerialized]
    public static Vector3 ReturnT;
    [System.NonSerialized]
    public static Ray ray;
    [System.NonSerialized]
    public static RaycastHit TapHit;

    public Mod Mode;

    [System.NonSerialized]
    public static System.String Return = string.Empty;
    [System.NonSerialized]
    public static System.String ReturnTag = string.Empty;

    public GameObject[] ExeptionRectObject = new GameObject[2];
    /// <summary>
    /// Screen areas taken from CustomJoystick.GetRect where touches are ignored. They are compared
    /// in GUI coordinates, with y measured from the top.
    /// </summary>
    [System.NonSerialized]
    public static Rect[] ExeptionRect = new Rect[2];

    public virtual void Start()
    {
        CD = ClickDistance;
        MainCam = Camera.main;
        MainCamT = MainCam.gameObject.transform;

        if (MoveObject != null)
            MPT = MoveObject;

        if (ExeptionRectObject[0] != null)
            ExeptionRect[0] = (ExeptionRectObject[0].GetComponent(typeof(CustomJoystick)) as CustomJoystick).GetRect();

        if (ExeptionRectObject[1] != null)
            ExeptionRect[1] = (ExeptionRectObject[1].GetComponent(typeof(CustomJoystick)) as CustomJoystick).GetRect();

    }

    public virtual void Update()
    {
        if (Mode == Mod.ClickAndTag)
        {
            ReturnTag = CheckTag();
        }
        if (Mode == Mod.ClickAndMove)
        {
            // Mode 4 writes MPT.position, so MoveObject must be assigned.
            Click(4);
        }
    }

    public static string CheckName()
    {
        Click(1);
        // Return keeps the last hit's value until it is overwritten. A tap that hits nothing
        // leaves it unchanged, and it becomes "nan" only when there are no touches at all.
        return Return;
    }
    public static string CheckTag()
    {
        Click(2);
        return Return;
    }
    public static Vector3 CheckLocation()
    {
        Click(3);
        return ReturnT;
    }
    public static void Click(int Mode)
    {
        if (Input.touchCount > 0)
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Vector2 DV2 = Input.GetTouch(i).deltaPosition;
                // Only ended touches whose last-frame vertical movement is under 1 pixel count as
                // taps, which filters out drags.
                if (Input.GetTouch(i).phase == TouchPhase.Ended && DV2.y < 1 && DV2.y > -1)
                {
                    ClickPosition = Input.GetTouch(i).position;
                    touchPositionRev = ClickPosition;
                    // Flips y because touch positions start at the bottom-left while the exception
                    // rects use top-left GUI coordinates. For example, y=100 on a 1080-pixel
                    // screen becomes 980.
                    touchPositionRev.y = Screen.height - ClickPosition.y;
                    ray = MainCam.ScreenPointToRay(ClickPosition);

                    if (!ExeptionRect[0].Contains(touchPositionRev))
                        if (!ExeptionRect[1].Contains(touchPositionRev))
                            if (Physics.Raycast(ray, out TapHit, CD))
                            {
                                if (Mode == 1)
                                    Return = TapHit.collider.name;
                                if (Mode == 2)
                                    Return = TapHit.collider.tag;
                                if (Mode == 3)
                                    ReturnT = TapHit.point;
                                if (Mode == 4)
                                    MPT.position = TapHit.point;
                                if (Mode == 4)
                                    GameStat.ClickDetected = true;
                                // Modes 1 to 3 send Click to the hit object. Mode 4 instead sends
                                // Click3P and sets GameStat.ClickDetected.
                                if (Mode == 1 || Mode == 2 || Mode == 3)
                                    TapHit.collider.SendMessage("Click", SendMessageOptions.DontRequireReceiver);
                                if (Mode == 4)
                                    TapHit.collider.SendMessage("Click3P", SendMessageOptions.DontRequireReceiver);
                            }
                }
            }
        else
            Return = "nan";
    }
}
