/*
 * Projectile ball that removes itself after limitTime seconds. If it first hits anything with a
 * rigidbody, it pushes every rigidbody within explosionRadius away, spawns particlePrefab and
 * destroys itself.
 */
using UnityEngine;
using System.Collections;

public class BallControl : MonoBehaviour {
	public GameObject particlePrefab;
	public float explosionPower = 300;
	public float explosionRadius = 50;
	public float limitTime = 5;
	
	IEnumerator Start () {
		yield return new WaitForSeconds(limitTime);
		Destroy(gameObject);
	}
	
	// 2D 에서는 OnCollisionEnter2D, OnTriggerEnter2D
	void OnCollisionEnter(Collision collision)
	{
		if(collision.rigidbody != null)
		{
			Explosion();
		}
	}
	
	void Explosion()
	{
		Vector3 explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere(explosionPos, explosionRadius);
		
		foreach(Collider c in colliders)
		{
			if(c != null && c.rigidbody != null)
			{
				// The 3.0f upwards modifier moves the apparent force origin below each body, so
				// hit bodies are also lifted.
				c.rigidbody.AddExplosionForce(explosionPower, explosionPos, explosionRadius, 3.0f);		
			}
		}
		
		Instantiate(particlePrefab, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}
}
