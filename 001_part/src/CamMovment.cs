/*
 * Eases the camera toward a preset transform picked by the current menu state: each frame Update
 * matches MenStat entries against GameStat.MenState, and MoveCamTo moves toward the CamPositions
 * entry at the same index.
 */
using UnityEngine;

[System.Serializable]
public class CamMovment : MonoBehaviour
{
    public GameObject Cam;
    private Transform CamT;
    public Transform[] CamPositions = new Transform[30];
    public System.Int32[] MenStat = new System.Int32[10];
    private System.Int32 Count;

    public virtual void Start()
    {
        if (Cam == null)
            Cam = Camera.main.gameObject;
        CamT = Cam.transform;
    }
    public virtual void Update()
    {
        // Scans from the last index down to 0, so if several entries match, each one is applied in
        // turn in the same frame and the lowest index is applied last.
        Count = MenStat.Length - 1;
        while (Count != -1)
        {
            if (MenStat[Count] == GameStat.MenState)
                MoveCamTo(Count);
            Count--;
        }
    }
    public virtual void MoveCamTo(System.Int32 Mode)
    {
        if (CamPositions[Mode] != null)
        {
            // The lerp factor is Time.deltaTime, so each frame covers that fraction of the
            // remaining gap (about 1/60 at 60 fps) and approaches the target without landing on it
            // exactly.
            CamT.position = Vector3.Lerp(CamT.position, CamPositions[Mode].position, Time.deltaTime);
            CamT.rotation = Quaternion.Lerp(CamT.rotation, CamPositions[Mode].rotation, Time.deltaTime);
        }
    }
}
