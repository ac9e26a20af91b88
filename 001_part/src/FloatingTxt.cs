/*
 * Draws an English or Russian label, chosen by GameStat.Lang, at the object's screen x while its
 * renderer is visible to any camera. Update rebuilds the label rect every frame from the main
 * camera's projection.
 */
using UnityEngine;

[System.Serializable]
public class FloatingTxt : MonoBehaviour
{
    [System.NonSerialized]
    public static System.String FlT = "_";
    GameObject Point;
    Transform PointT;
    Vector3 ScreenPos;
    public System.String FloatingTextENG = string.Empty;
    public System.String FloatingTextRUS = string.Empty;
    Rect OnScreen;
    bool OnLook;
    Camera MainCam;

    public virtual void Start()
    {
        Point = this.gameObject;
        PointT = Point.transform;
        MainCam = Camera.main;
    }
    public virtual void Update()
    {
        ScreenPos = MainCam.WorldToScreenPoint(PointT.position);
        // Only x follows the object, while y stays fixed at mid-screen, giving a box 30% of the
        // screen wide and 10% high.
        OnScreen = new Rect(ScreenPos.x, Screen.height * 0.5f, Screen.width * 0.3f, Screen.height * 0.1f);
    }

    public virtual void OnGUI()
    {
        if (OnLook == true)
        {
            if (GameStat.Lang == 0)
                GUI.Label(OnScreen, FloatingTextENG, UMStats.SWLO);
            if (GameStat.Lang == 1)
                GUI.Label(OnScreen, FloatingTextRUS, UMStats.SWLO);
        }
    }
    public virtual void OnBecameVisible()
    {
        OnLook = true;
    }
    public virtual void OnBecameInvisible()
    {
        OnLook = false;
    }
}
