/*
 * Forwards damage to the owning Monster, multiplied by DamageMultiplier.
 */
using UnityEngine;

[System.Serializable]
public class ZombieHead : MonoBehaviour 
{
  public GameObject Monster;
  public int DamageMultiplier = 1;

  public void Start()
  {

  }

  public void TakeDamage (int Damage)
  {
    Monster.SendMessage("TakeDamage", Damage * DamageMultiplier);
  }
}
