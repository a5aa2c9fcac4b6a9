/*
 * Lowers hp on each collision with a rigidbody by the impact force times that body's mass. At zero
 * or below the object is destroyed, and a Target-tagged one first asks GameManager to spawn a
 * replacement.
 */
using UnityEngine;

public class CheckHP : MonoBehaviour {
	public float hp = 150;
	string targetTag = "Target";
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.rigidbody != null)
		{
			hp -= collision.impactForceSum.magnitude * (collision.rigidbody.mass);
			
			if(hp <= 0)
			{
				if(gameObject.tag.Equals(targetTag))
				{
					// The coroutine runs on GameManager because coroutines on this component stop
					// once its object is destroyed.
					GameManager.Instance.StartCoroutine(GameManager.Instance.CreateTargetObject());
				}
				
				Destroy(gameObject);
			}
		}
	}
	
}
