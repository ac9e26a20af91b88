/*
 * Routes TakeDamage messages to GameStat.DamagePlayer, or, when Car is set, subtracts the damage
 * straight from PlayerCarHP.
 */
using UnityEngine;

[System.Serializable]
public class DamageRes : MonoBehaviour
{
    public System.Boolean Car = false;
    public virtual void TakeDamage(int Dam)
    {
        if (!Car)
            GameStat.DamagePlayer(Dam, 0);
        else
            GameStat.PlayerCarHP = GameStat.PlayerCarHP - Dam;
    }
}
