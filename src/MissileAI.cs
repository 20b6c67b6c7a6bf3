using UnityEngine;

// very simple rigidbody-based flying AI.


public class MissileAI : MonoBehaviour {
	
	public GameObject player;
	public GameObject TargetGO;
	public Transform target;
	public float missileFuel;
	// variables that control movement
	Vector3 _moveDirection = Vector3.zero;
	Vector3 _rotateDirection = Vector3.zero;
	public float rotateV;
	public float rotateH;
	public float rotateYaw;
	public int moveSpeed;
	public float rotateSpeed;
	
	
	
	
	
	Transform _myTransform;	// cache transform for quicker access
	void Awake () {
		// cache the transform
		_myTransform = transform;
	}
	
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		ShipController shipController = player.GetComponent<ShipController>();
		// The target is read once from the static ShipController.missTargetGO, which must be set
		// before this missile starts.
		TargetGO = ShipController.missTargetGO;
		target = TargetGO.transform;
	}
	
	
	
	
	void Update () {
	    
	    // look at the target! 
	    // creates a "seek" type astroid-ai-behavior
	    Quaternion lookOnLook = Quaternion.LookRotation(target.position - _myTransform.position);
	    // Slerp clamps its factor to 1, so a high rotateSpeed turns the missile instantly.
	    _myTransform.rotation = Quaternion.Slerp( _myTransform.rotation, lookOnLook, Time.deltaTime * rotateSpeed);
		
		
		Vector3 vectorToTarget;
		vectorToTarget= (target.position - _myTransform.position).normalized;
		float dotProduct = Vector3.Dot (vectorToTarget, transform.forward);
		
		// The missile thrusts only once it faces within 15 degrees of the target.
		if(Quaternion.Angle (lookOnLook,_myTransform.rotation) < 15)
		{
			_moveDirection = new Vector3(0f, 0f, 1000f);
			// convert our local direction/rotation to global
			_moveDirection = transform.TransformDirection(_moveDirection).normalized;
			
			// accumulate movement forward based on speed
			_moveDirection *= moveSpeed * Time.deltaTime;
		
			// add the force move us in the direction of our transform's forward
			rigidbody.AddForce(_moveDirection.x, _moveDirection.y, _moveDirection.z);	
		}
		// missileFuel is a lifetime in seconds; the missile is removed when it runs out, hit or
		// not.
		missileFuel -= Time.deltaTime;
		if(missileFuel <= 0) 
		{
			Destroy(transform.gameObject);	
		}

	}
	
	
}
