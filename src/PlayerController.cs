/*
 * Moves a CharacterController from WASD input and runs mouse-button attacks that scan Enemy-tagged
 * objects by distance and facing. It also draws a health bar and counters. The ready flag gates
 * attacks: setAttackingTrue clears it, and a delayed setAttackingFalse restores it. At zero health
 * a death animation plays, then Death freezes time and OnGUI shows a respawn or quit menu.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	
	public bool inCombat;	
	public int moveSpeed;
	public int rotateSpeed;
	public int gravity;
	
	public float t;
	public float fallTime;
	public float airTime;
	
	public int movingForward;
	public int movingRight;
	
	public bool jumped;
	
	public int curHealth;
	public int maxHealth;
	public int HealthBarLength;
	
	public GameObject damageEffect;
	public AudioClip damageSound;
	
	public bool death;
	
	private CharacterController _controller;
	private Vector3 _moveDirection;
	private CollisionFlags _collisionFlags;
	
	public int gold;
	public int ammo;
	public int shocks;
	
	public GameObject projectile;
	public GameObject shock;
	
	public float reloadtime = 2f;
	/// <summary>
	/// Cleared by setAttackingTrue and set again by the Invoke-delayed setAttackingFalse, so a new
	/// click only registers after that delay has passed.
	/// </summary>
	public bool ready = true;
	
	public float jumpSpeed = 15f;
	
	public bool LineOfSight;
	
	public int maxBAR = 100;
	
	public int buttonWidth = 200;
	public int buttonHeight = 50;
	public int groupWidth = 200;
	public int groupHeight = 300;
	public int laserDmg = 10;
	public int missileDmg= 20;
	public int DamageVal = 10;
	public int ArmourVal = 5;
	
	
	void Awake ()
	{
		_controller = GetComponent<CharacterController>();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		//Movement Input
				//Key.W
				if(Input.GetKey(KeyCode.W))
				{
					// W is tested before S, so holding both moves forward; A likewise wins over D.
					movingForward = 1;
				}	//Key.S
				else if(Input.GetKey(KeyCode.S))
				{
					movingForward = -1;
				}
				else
				{
					movingForward = 0;
				}
				//Key.A
				if(Input.GetKey(KeyCode.A))
				{
					movingRight = -1;
				}	//Key.D
				else if(Input.GetKey(KeyCode.D))
				{
					movingRight = 1;
				}
				else
				{
					movingRight = 0;
				}
				// An Enemy-tagged object within 3 units counts if LineOfSight is off or if its dot
				// product with this object's forward exceeds 0.6, a cone of about 53 degrees to
				// either side.
				if(Input.GetMouseButtonDown(0) && ready)
				{					
					AudioClip attack = Resources.Load("Sounds/RPGSoundPack/battle/swordUnsheathe") as AudioClip;
					
					audio.PlayOneShot(attack);
					
					
					GameObject[] units = GameObject.FindGameObjectsWithTag("Enemy");
				foreach(GameObject enemyAI in units)	
				{
					if(enemyAI != null)
						{
							float dist = Vector3.Distance(enemyAI.transform.position, this.gameObject.transform.position);
							
							Vector3 charToTarget;
							charToTarget= (enemyAI.transform.position - this.gameObject.transform.position).normalized;
							float dotProduct = Vector3.Dot (charToTarget, gameObject.transform.forward);
							if(dist <= 3)
							{
								if(LineOfSight == false || dotProduct > 0.6)
									{
										var curDmg = laserDmg;
										setAttackingTrue();
										Invoke("setAttackingFalse",0.75f);
									}
							}	
						}
				}
				
			}
			
				if (Input.GetMouseButtonDown(1) && ready)
				{
					AudioClip swing = Resources.Load("Sounds/RPGSoundPack/battle/swing") as AudioClip;
					
					audio.PlayOneShot(swing);
					setAttackingTrue();
					// The projectile leaves 0.5 seconds after the click, and ready returns at 0.75
					// seconds.
					Invoke("ThrowProj", 0.5f);
					Invoke("setAttackingFalse", 0.75f);
				}
				
			
			airTime = 0;
			
		_moveDirection =new Vector3( movingRight , 0, movingForward );
		// Normalizing keeps diagonal input as fast as straight input: (1,0,1) becomes length 1
		// before it is scaled by moveSpeed.
		_moveDirection = transform.TransformDirection(_moveDirection).normalized;
		_moveDirection *= moveSpeed;
		
		_collisionFlags = _controller.Move(_moveDirection * Time.deltaTime);
		
		
		
		if(curHealth <= 0)
		{
			animation.CrossFade("Dead");
			// Death runs one second later so the Dead animation can start before time is frozen.
			Invoke("Death", 1.0f);
		}
	}

	void OnGUI()
	{
		GUI.Box (new Rect(10,10,HealthBarLength,25), "Health" );
		// Multiplying before dividing matters in integer maths: 45 health of 90 with maxBAR 100
		// gives 4500 / 90 = 50, while 45 / 90 would truncate to 0. The box above uses the value
		// from the previous GUI call.
		HealthBarLength = (curHealth * maxBAR / maxHealth);
		
		GUI.Label ( new Rect (10,45,100,20), "Gold: " + gold);		
		GUI.Label ( new Rect (10,75,100,20), "Ammo: " + ammo );
		GUI.Label ( new Rect (10,105,100,20), "Shocks: " + shocks );
		
		if(death == true)
		{
			GUI.BeginGroup(new Rect(Screen.width/2 - groupWidth/2, Screen.height/2 - groupHeight/2, groupWidth, groupHeight));
					GUI.Label(new Rect(70, 0, buttonWidth, buttonHeight), "YOU DIED! RESPAWN OR QUIT?");
					if(GUI.Button(new Rect(0,60, buttonWidth, buttonHeight), "RESPAWN!"))
					{
						Destroy(gameObject);
					}
					
					if(GUI.Button(new Rect(0,120, buttonWidth, buttonHeight), "I QUIT!"))
					{
						
						// Death set the time scale to 0, so it is restored before the menu scene
						// loads.
						setTimeNormal();
						Application.LoadLevel("Main Menu");
					}
			GUI.EndGroup();
		}
	}
	
	//Projectile!
	public void ThrowProj ()
	{
		//Ammo left!!
		if(ammo >= 1 && ammo > 0)
		{
			var spawnSpot = GameObject.Find("flare").transform.position;
			// Spawns at the object named flare, facing the same way as the object named
			// MainCamera.
			var spawnRot = GameObject.Find("MainCamera").transform.rotation;
			GameObject proj = Instantiate(projectile, spawnSpot, spawnRot) as GameObject;
			Invoke("setAttackingFalse",0.75f);
			ammo -= 1;
			
			GameObject[] units = GameObject.FindGameObjectsWithTag("Enemy");
			foreach(GameObject enemyAI in units)	
			{
				
				if(enemyAI != null)
					{
						float dist = Vector3.Distance(enemyAI.transform.position, this.gameObject.transform.position);
						
						Vector3 charToTarget = (enemyAI.transform.position - this.gameObject.transform.position).normalized;
						float dotProduct = Vector3.Dot (charToTarget, gameObject.transform.forward);
						
						int curDmg;						
						
						// A dot product above 0.98 with the forward vector is a cone of about 11.5
						// degrees around it.
						if(dist <= 150 && dotProduct > 0.98)
						{
							Debug.LogWarning("Unit " + enemyAI.name + " is at direction " + dotProduct);
							Debug.Log(enemyAI.name + " Within range at " + dist);
							curDmg = missileDmg;
						}
					}
			}
		}
	}
	public void setAttackingFalse()
	{
		ready = true;
	}
	public void setTimeNormal()
	{
			Time.timeScale = 1.0f;
	}
	
	public void setAttackingTrue()
	{
		ready = false;
	}
	
	public void setJumpTrue () //When Jumped
	{
		jumped = true;
	}
	
	public void Damage (int ammount)
	{
		curHealth -= ammount;
		animation.CrossFade("Damage");
		GameObject bloodGo =  (GameObject)Instantiate(damageEffect, transform.position, Quaternion.Euler(new Vector3(0,0,0)));
		Destroy(bloodGo, 1.0f);
		AudioClip hurt =  Resources.Load("Sounds/RPGSoundPack/NPC/ogre/ogre1") as AudioClip;
		audio.PlayOneShot(hurt);

	}
	
	public void Death ()
	{
		// A time scale of 0 stops time-based motion and delayed calls, and setting death makes
		// OnGUI show the respawn or quit menu.
		Time.timeScale = 0.0f;
		GetComponent<MouseLook>().enabled = false;
		death = true;
	}
}
