/*
 * Handles a Click message on an object that pays out: it grants coins scaled by one upgrade level,
 * charges a price lowered by another item's level, and plays a random cast animation. Update
 * clears that animation when its ten-frame timer reaches 2.
 */
using UnityEngine;

[System.Serializable]
public class ClickObject : MonoBehaviour
{
    public System.Int32 UpgradeID;
    public Vector2 IdAndPriseOfAlt;
    System.Int32 Minus;
    public System.Int32 GiveResID;
    GameObject ClickO;
    Transform MagicanT;
    Animator AnimContr;
    System.Int32 Cast = 10;
    System.Int32 GiveCoinsN;
    System.Int32 RandomV = 1;

    public virtual void Start()
    {
        if (IdAndPriseOfAlt.y < 0)
            IdAndPriseOfAlt.y = 0;
        ClickO = this.gameObject;
        MagicanT = ClickO.transform;
        AnimContr = GetComponent(typeof(Animator)) as Animator;
    }

    public virtual void Update()
    {
        if (Cast > 0)
            Cast--;

        if (AnimContr != null)
            if (Cast == 2)
                AnimContr.SetInteger("Cast", 0);
    }

    public virtual void Click()
    {
        // The payout is the upgrade level plus 1, so level 3 gives 4 coins of resource GiveResID.
        GiveCoinsN = CoinsHandler.Item[UpgradeID] * 1 + 1;
        // The price is y minus 100 per level of item x. For example, y=250 at level 2 gives 50,
        // and the result can drop below zero.
        Minus = (int)(IdAndPriseOfAlt.y - CoinsHandler.Item[(int)IdAndPriseOfAlt.x] * 100);
        if (Minus <= GameStat.CoinsTotal[0])
        {
            FlNu();
            GameStat.GiveCoin(GiveCoinsN, GiveResID);
            GameStat.TakeCoin(Minus, 0);
        }
        if (AnimContr != null)
        {
            RandomV = UnityEngine.Random.Range(1, 4);
            AnimContr.SetInteger("Cast", RandomV);
        }
        Cast = 10;

    }
    public virtual void FlNu()
    {
        FlyingNumbers.ShowN(GiveCoinsN);
    }
}
