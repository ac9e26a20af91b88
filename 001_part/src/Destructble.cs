/*
 * Each TakeDamage call lowers ObjectHP, spawns dust, and deactivates the object once ObjectHP
 * reaches zero or below.
 */
using UnityEngine;

[System.Serializable]
public class Destructble : MonoBehaviour
{
	public int ObjectHP = 20;

	public virtual void TakeDamage(float Damage)
	{
		ObjectHP = (int)(ObjectHP - Damage);
		Fireballs.CastDust(transform);
		if ((ObjectHP <= 0))
		{
			gameObject.SetActive(false);
		}
	}
}
