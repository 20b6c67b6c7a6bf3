using UnityEngine;

// very simple rigidbody-based flying AI.


public class EnemyAI : MonoBehaviour {
	public GameObject TargetGO;
	public Transform target;
	
	// variables that control movement
	float upgradeTimer = 0;
	Vector3 _moveDirection = Vector3.zero;
	Vector3 _rotateDirection = Vector3.zero;
	public float rotateV;
	public float rotateH;
	public float rotateYaw;
	public int maxSpeed;
	public int minSpeed;
	public int moveSpeed;
	public float rotateSpeed;
	public float minRotate;
	public float maxRotate;
	
	Transform _myTransform;	// cache transform for quicker access
	void Awake () {
		// cache the transform
		_myTransform = transform;
	}
	
	void Start () {
		// An object tagged Player must exist when this starts, or target stays unset.
		TargetGO = GameObject.FindGameObjectWithTag("Player");
		target = TargetGO.transform;
		
		// Integer Random.Range excludes the max, so moveSpeed is minSpeed to maxSpeed - 1; the
		// float range for rotateSpeed includes both ends.
		moveSpeed = Random.Range(minSpeed, maxSpeed);
		rotateSpeed = Random.Range(minRotate, maxRotate);
	}
	
	
	
	
	void Update () 
	{
		upgradeTimer += Time.deltaTime;
		
		// Every 60 seconds the enemy speeds up by 0 to 99 move speed and up to 0.2 turn rate, with
		// no upper limit.
		if(upgradeTimer >= 60)
		{
			moveSpeed += Random.Range(0, 100);
			rotateSpeed += Random.Range(0, .2f);
			upgradeTimer = 0;
		}
	    
	    // look at the target! 
	    // creates a "seek" type astroid-ai-behavior
	    Quaternion lookOnLook = Quaternion.LookRotation(target.position - _myTransform.position);
	    // Slerp clamps its factor to 1, so a long frame or a high rotateSpeed snaps straight onto
	    // the target.
	    _myTransform.rotation = Quaternion.Slerp( _myTransform.rotation, lookOnLook, Time.deltaTime * rotateSpeed);
		
		
		Vector3 vectorToTarget;
		vectorToTarget= (target.position - _myTransform.position).normalized;
		float dotProduct = Vector3.Dot (vectorToTarget, transform.forward);
		
		// Thrust is applied only once facing within 15 degrees of the target, so the enemy turns
		// before it accelerates.
		if(Quaternion.Angle (lookOnLook,_myTransform.rotation) < 15)
		{
			// Only the direction matters here; the 1000 is normalized away on the next line.
			_moveDirection = new Vector3(0f,0f, 1000f);
			// convert our local direction/rotation to global
			_moveDirection = transform.TransformDirection(_moveDirection).normalized;
			
			// accumulate movement forward based on speed
			_moveDirection *= moveSpeed * Time.deltaTime;
		
			// add the force move us in the direction of our transform's forward
			rigidbody.AddForce(_moveDirection.x, _moveDirection.y, _moveDirection.z);	
		}
	}
}
