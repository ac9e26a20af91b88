/*
 * Flies a fireball once FireballInputs arms it. Each frame it moves, spins and raycasts ahead for
 * hits; on a hit or after five seconds it stops its particles and calls Fireballs.CastExplosion.
 */
using UnityEngine;

[System.Serializable]
public class FireballFly : MonoBehaviour
{
	private int layerMask;

	private GameObject FireballO;

	private Transform FireballT;

	private float Lifetime;

	private float Damage;

	private Vector3 Direction;

	private bool Fired = false;

	private RaycastHit hit;

	public virtual void Start()
	{
		FireballO = gameObject;
		FireballT = FireballO.transform;
	}

	public virtual void Update()
	{
		layerMask = 1024;
		// Inverting the single set bit makes the ray test every layer except that one.
		layerMask = ~layerMask;
		if (Fired == true)
		{
			if (Lifetime <= 0)
			{
				((ParticleSystem)FireballO.GetComponent(typeof(ParticleSystem))).Stop();
				Fired = false;
				Fireballs.CastExplosion(FireballT);
			}
			else
			{
				Lifetime -= (1 * Time.deltaTime);
				// Direction is not normalised, so its length scales the base speed of 15 units per
				// second.
				transform.Translate(Direction * 15 * Time.deltaTime, Space.World);
				transform.Rotate(Vector3.up * 1000 * Time.deltaTime);
				if ((Physics.Raycast(FireballT.position, Direction, out hit, 0.5f, layerMask) && hit.collider != null))
				{
					CheckHit();
					// Zeroing Lifetime makes the next frame stop the particles and explode.
					Lifetime = 0;
					if ((hit.collider.GetComponent<Rigidbody>() != null))
					{
						hit.collider.GetComponent<Rigidbody>().AddForce(Direction * GameStat.Skills[5] * 200);
					}
				}
			}
		}
	}

	public virtual void FireballInputs(Vector3 to, float Dam)
	{
		Direction = to;
		Lifetime = 5;
		Damage = Dam;
		Fired = true;
	}

	public virtual void CheckHit()
	{
		if (hit.collider.tag == "Monster" || hit.collider.tag == "NPC" || hit.collider.tag == "Dest")
		{
			hit.collider.gameObject.SendMessage("TakeDamage", Damage);
		}
	}
}
