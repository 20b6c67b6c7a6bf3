/*
 * Flies a rigidbody from keyboard and mouse on every physics step. w/s and a/d push along the
 * world z and x axes, not the body's own. Mouse movement adds torque about the world x and y axes,
 * with mouse Y negated.
 */
using UnityEngine;

public class ShipController1 : MonoBehaviour
{
	public float rotateV;
	public float rotateH;

	public int movingForward;
	public int movingRight;

	private Vector3 _moveDirection;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	void FixedUpdate ()
	{
		
		if (Input.GetKey("w"))
		{
				_moveDirection = transform.TransformDirection(_moveDirection).normalized;
				rigidbody.AddForce(0,0,10);
		}
		else if (Input.GetKey("s"))
		{
				rigidbody.AddForce(0,0,-10);
		}
		if (Input.GetKey("a"))
		{
				rigidbody.AddForce(-5,0,0);
		}
		else if (Input.GetKey("d"))
		{
				rigidbody.AddForce(5,0,0);
		}
		
		rotateV = Input.GetAxis("Mouse Y")*-1;
		rotateH = Input.GetAxis("Mouse X")*1;


		rigidbody.AddTorque(rotateV,rotateH,0);

	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
