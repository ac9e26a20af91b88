/*
 * Keeps a ragdoll inert until death. Start caches each part's Collider and Rigidbody, disables the
 * colliders and makes the bodies kinematic. Death, received with the monster's Death message,
 * re-enables them, hands the bodies to physics and turns off this object's Animator.
 */
using UnityEngine;

public class RagControl : MonoBehaviour
{
    public GameObject[] RagParts = new GameObject[15];
	
    private int Count = 0;
    private Collider[] RagPartsC = new Collider[15];
    private Rigidbody[] RagPartsR = new Rigidbody[15];

    public void Start()
    {   Count = RagParts.Length-1;
        // The arrays are resized to match RagParts; null parts are skipped.
        RagPartsC = new Collider[RagParts.Length];
        RagPartsR = new Rigidbody[RagParts.Length];

        while(Count != -1)
        {   if(RagParts[Count] != null)
            {   RagPartsC[Count] = (Collider)RagParts[Count].GetComponent(typeof(Collider));
                RagPartsR[Count] = (Rigidbody)RagParts[Count].GetComponent(typeof(Rigidbody));
            }
            
            if(RagPartsC[Count] != null) RagPartsC[Count].enabled = false;
            if(RagPartsR[Count] != null) RagPartsR[Count].isKinematic = true;
            
            Count--;
        }
    }
    
    /// <summary>
    /// Runs on the monster's Death message.
    /// </summary>
    public void Death()
    {   Count = RagParts.Length-1;
        
        while(Count != -1)
        {   if(RagPartsC[Count] != null)
            {   RagPartsC[Count].enabled = true;
                ((Animator)GetComponent(typeof(Animator))).enabled = false;
            }
            
            if(RagPartsR[Count] != null) RagPartsR[Count].isKinematic = false;
            
            Count--;
        }
    }
}
