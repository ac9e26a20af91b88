/*
 * Hides the mesh on the roof's first child whenever the Player-tagged object is within 20 units,
 * and shows it again when the player is farther away.
 */
using UnityEngine;

[System.Serializable]
public class HidingRoof : MonoBehaviour
{
    GameObject ThisRoof;
    Transform ThisRoofT;

    GameObject Player;
    Transform PlayerT;

    System.Int32 Dist = 20;
    System.Int32 Timer = 10;

    MeshRenderer MeshRe;

    public virtual void Start()
    {
        ThisRoof = this.gameObject;
        ThisRoofT = ThisRoof.transform;
        MeshRe = ThisRoofT.GetChild(0).GetComponent(typeof(MeshRenderer)) as MeshRenderer;
    }

    public virtual void Update()
    {
        if (Player == null)
        {
            // Until a player is found, it searches only every 11th frame. Dist keeps its starting
            // value of 20 meanwhile, so the roof stays hidden.
            if (Timer != 0)
                Timer--;
            else
            {
                Timer = 10;
                Player = GameObject.FindWithTag("Player");
                if (Player != null)
                    PlayerT = Player.transform;
            }
        }
        else
            Dist = (int)Vector3.Distance(PlayerT.position, ThisRoofT.position);

        if (Dist > 20)
            MeshRe.enabled = true;
        else
            MeshRe.enabled = false;
    }
}
