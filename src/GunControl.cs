/*
 * Gun that turns about z between 0 and 90 degrees while an arrow key is held, at speed degrees per
 * second, and fires a ball on Fire1. A new ball can be fired only after the previous one is gone.
 */
using UnityEngine;

public class GunControl : MonoBehaviour {
	public GameObject currentBall;
	public GameObject ballPrefab;
	public float speed = 30;
	public float force = 50;
	public float torqueForce = 50;
	
	float zAngle ;
	
	void Start () {
		// Starts from the z rotation set in the scene, so the first key press continues from it.
		zAngle = transform.rotation.eulerAngles.z;
	}
	
	void RotateByEuler()
	{
		transform.rotation = Quaternion.Euler(new Vector3(0, 0, zAngle));
	}
	
	void RotateByQuaternion()
	{
		// Example: zAngle 45 gives t = 0.5, halfway between 0 and 90 degrees about z.
		transform.rotation = Quaternion.Lerp(Quaternion.Euler(Vector3.zero), Quaternion.Euler(Vector3.forward*90.0f), zAngle/90.0f);
	}
	
	void Update () {
		// The branches are exclusive: DownArrow wins over UpArrow, and firing happens only while
		// neither arrow is held.
		if(Input.GetKey(KeyCode.DownArrow))
		{
			// The limit is checked before adding; reaching it clamps zAngle and skips the rotation
			// for that frame.
			if(zAngle >= 90.0f)
			{
				zAngle = 90.0f;
				return ;
			}
			
			zAngle += Time.deltaTime * speed;
			RotateByEuler();
		}
		else if(Input.GetKey(KeyCode.UpArrow))
		{
			if(zAngle <= 0)
			{
				zAngle = 0;
				return ;
			}
			
			zAngle -= Time.deltaTime * speed;	
			RotateByEuler();
		}
		else if(Input.GetButton("Fire1"))	// == GetMouseButton(0)
		{
			// Unity reports a destroyed object as null, so once BallControl destroys the ball, the
			// next shot is allowed.
			if(currentBall != null)
				return;
				
			currentBall = Instantiate(ballPrefab, transform.position, Quaternion.identity) as GameObject;	
			currentBall.rigidbody.AddTorque(Vector3.forward*torqueForce);
			// Rotating the local x axis gives the launch direction; at zAngle 90 it is (0, force).
			Vector2 force_vec = transform.rotation * new Vector3(force, 0, 0);
			currentBall.rigidbody.AddForce(force_vec, ForceMode.Impulse);
		}
	}
}
