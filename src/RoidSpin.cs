/*
 * Starts a rigidbody with a random spin and push, then, while gravity is on, pulls it back toward
 * the origin whenever it is more than 1200 units out on any axis.
 */
using UnityEngine;

public class RoidSpin : MonoBehaviour {
	
	public float LocCheckTimer = 2f;
	public float xVal;
	public float yVal;
	public float zVal;
	
	
	public float spinRange = 15000f;
	public float speedRange = 20000f;
	public bool gravity = true;
	
	public float gravityForce;
	
	Transform _myTransform;	// cache transform for quicker access
	void Awake () {
		// cache the transform
		_myTransform = transform;
	}
	

	
	public Vector3 centre;
	void Start () {
		// Each push component is drawn from -speedRange to speedRange and applied once as a force.
		xVal = Random.Range (-speedRange, speedRange);
		yVal = Random.Range (-speedRange, speedRange);
		zVal = Random.Range (-speedRange, speedRange);
		
		rigidbody.AddTorque(Random.Range(-spinRange, spinRange), Random.Range(-spinRange, spinRange), Random.Range(-spinRange, spinRange));
		rigidbody.AddForce(xVal, yVal, zVal);
		centre = new Vector3(0, 0, 0);
	
	}
	
	void FixedUpdate () {
		
		if(gravity)
		{
			Vector3 gravDirX;
			Vector3 gravDirY;
			Vector3 gravDirZ;
				
					// Each axis is tested alone, but every pull points at the origin along the
					// full offset; at (1500, 0, 0) the pull is along (-1, 0, 0), and an object out
					// on two axes gets two pulls per step.
					if(transform.position.x > 1200 || transform.position.x < -1200)
					{
						gravDirX = centre - _myTransform.position;
						gravDirX = gravDirX.normalized;
						gravDirX = gravDirX * gravityForce * Time.deltaTime;
						rigidbody.AddForce(gravDirX);
					}
					if(transform.position.y > 1200 || transform.position.y < -1200)
					{
						// With centre at the origin, the negated position points the same way as
						// on the other axes.
						gravDirY = -_myTransform.position;
						gravDirY= gravDirY.normalized;
						gravDirY = gravDirY * gravityForce * Time.deltaTime;
						rigidbody.AddForce(gravDirY);
					}
					if(transform.position.z > 1200 || transform.position.z < -1200)
					{
						gravDirZ = centre - _myTransform.position;
						gravDirZ = gravDirZ.normalized;
						gravDirZ = gravDirZ * gravityForce * Time.deltaTime;
						rigidbody.AddForce(gravDirZ);
					}
		}
		
	
	}
}
