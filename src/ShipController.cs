/*
 * Flies a player ship and runs its survival game loop. Update reads keyboard and mouse input into
 * world-space force and torque vectors, and FixedUpdate applies them while the game is not paused.
 * Update also fires bolts and missiles, drains oxygen, runs repairs and sets the dead flag. OnGUI
 * draws the resource bars and any active overlay (start, pause, upgrade or death). Each overlay
 * calls unLockCursor, which freezes time, and its resume button calls LockCursor. The timer and
 * the last missile target are static, so they are shared by every instance.
 */
using UnityEngine;

public class ShipController : MonoBehaviour
{
	/// <summary>
	/// Set only by LockCursor and unLockCursor; it gates flight input, weapons and the forces in
	/// FixedUpdate, but not the resource code at the end of Update.
	/// </summary>
	public bool paused;
	/// <summary>
	/// Set when oxygen or integrity reaches zero; nothing here clears it, and the death overlay's
	/// buttons load a scene instead.
	/// </summary>
	public bool dead;
	public bool menu;
	/// <summary>
	/// Survival time in seconds, advanced only while not paused and formatted as h:mm:ss in OnGUI.
	/// </summary>
	public static float timer;
	public string survT;
	public bool upgrade;

	/// <summary>
	/// Fuel per second for each active thrust axis: forward and back cost twice this, strafe and
	/// vertical once, so holding w and a with fuelUse 1 burns 3 fuel a second.
	/// </summary>
	public float fuelUse;

	public static GameObject missileTarget;
	public float rotateV;
	public float rotateH;
	public float rotateYaw;

	public int movingForward;
	public int movingRight;
	public int movingUp;

	/// <summary>
	/// Both vectors are computed in Update and read in FixedUpdate, so the latest values are
	/// reapplied on every physics step until the next frame replaces them.
	/// </summary>
	private Vector3 _moveDirection;
	private Vector3 _rotateDirection;

	//shooting
	public Rigidbody projectile;

	/// <summary>
	/// Shot cooldown in seconds; ShootReady turns true once this counts down to zero.
	/// </summary>
	public float ShootTimer;

	public float missileTimer;
	public Rigidbody missile;

	private RaycastHit _missTarget;

	/// <summary>
	/// Last object hit by the missile raycast; it keeps its value when later raycasts miss.
	/// </summary>
	public static GameObject missTargetGO;

	//GUI Variables
	public Texture2D crosshairs;
	public Texture2D logo;
	private GameObject lastClicked;

	//Raycast
	private Ray ray;
	private RaycastHit rayHit;

	//Skins
	public GUISkin ScavGui;

	//resources
	public float repairTimer;
	/// <summary>
	/// Each resource has a maximum that Update clamps it to and a bar length recomputed in OnGUI as
	/// value * maxBar / max, so maxBar 100 makes the bars read as percentages.
	/// </summary>
	public float integrity;
	public float maxInt;
	public float intBarLength;
	public float ore;
	public float maxOre;
	public float oreBarLength;
	public float oxygen;
	public float maxOxy;
	public float oxyBarLength;
	public float fuel;
	public float maxFuel;
	public float fuelBarLength;
	/// <summary>
	/// While true, Escape and Tab are ignored and OnGUI shows the start overlay.
	/// </summary>
	public bool startMenu = true;

	//GUI stuff
	public int buttonWidth = 256;
	public int buttonHeight = 50;
	public int groupWidth = 256;
	public int groupHeight = 300;

	//ship stats
	public float moveSpeed = 1000;
	public float rotateSpeed = 90;
	public int boltForce = 500;
	public bool ShootReady = true;
	public bool missileReady = true;

	public int missileForce = 500;
	public int shipLevel = 1;

	public float lockTimer = 3.0f;
	public bool repairReady = true;
	public float maxBar = 100;



	// Use this for initialization
	void Start ()
	{
		// timer is static and so outlives a scene reload; resetting it here restarts the count on
		// Play again or Restart Level.
		timer = 0;
	
	}

	void LockCursor(){
		Screen.lockCursor = true;
		// Restores normal time and clears paused, undoing unLockCursor.
		Time.timeScale = 1;
		paused = false;
	}
	
	void unLockCursor(){
		Screen.lockCursor = false;
		// A timeScale of 0 stops FixedUpdate and makes Time.deltaTime 0, so every timer and drain
		// in Update stands still while an overlay is open.
		Time.timeScale = 0;
		paused = true;
	}
	
	
	void FixedUpdate(){
		if(!paused){	
			// The vectors are already in world space, so plain AddForce and AddTorque are used
			// here.
			rigidbody.AddForce(_moveDirection.x,_moveDirection.y,_moveDirection.z);
			rigidbody.AddTorque(_rotateDirection.x,_rotateDirection.y,_rotateDirection.z);
		}
		
	}
	

	
	// Update is called once per frame
	void Update ()
	{
		// Escape and Tab are checked even while paused, but only when no other overlay is open;
		// OnGUI does the actual pausing.
		if (Input.GetKeyDown(KeyCode.Escape) && !menu && !upgrade && !dead && !startMenu){
			menu = true;
		}
		
		if (Input.GetKeyDown(KeyCode.Tab) && !upgrade && !menu && !dead && !startMenu){
			upgrade = true;
		}

		if (!paused)
		{
			timer += Time.deltaTime;
			// At zero fuel all thrust is zeroed, leaving the ship to drift.
			if (fuel > 0)
			{
				if (Input.GetKey("w"))
				{
					if (fuel > 0)
					{
						movingForward = 10;
						fuel -= 2*fuelUse*Time.deltaTime;
					}
				}
				else if (Input.GetKey("s"))
				{
					if (fuel > 0)
					{
						movingForward = -10;  
						fuel -= 2*fuelUse*Time.deltaTime;
					}
				}
				else
				{
					movingForward = 0; 
				}
				
				
				if (Input.GetKey("a"))
				{
					if (fuel > 0)
					{
						movingRight = -5;
						fuel -= 1*fuelUse*Time.deltaTime;
					}
				}
				else if (Input.GetKey("d"))
				{
					if (fuel > 0)
					{
						movingRight = 5;
						fuel -= 1*fuelUse*Time.deltaTime;
					}
				}
				else
				{
					movingRight = 0;

				}
				
				if (Input.GetKey("left ctrl"))
				{
					if (fuel > 0)
					{
						movingUp = -5;
						fuel -= 1*fuelUse*Time.deltaTime;
					}
				}
				else if (Input.GetKey("space"))
				{
					if (fuel > 0)
					{
						movingUp = 5;
						fuel -= 1*fuelUse*Time.deltaTime;
					}
				}
				else
				{
					movingUp = 0;
				}
			}		
			else
			{
				movingForward = 0;
				movingRight = 0;
				movingUp = 0;
			}

			// Only the direction of this vector matters: w and d give (5,0,10), which normalizes
			// to about (0.45,0,0.89), so thrust is always moveSpeed*fixedDeltaTime whichever keys
			// are held.
			_moveDirection = new Vector3(movingRight,movingUp,movingForward);
			
			_moveDirection = transform.TransformDirection(_moveDirection).normalized;
			
			// Scaled by the physics step, as it is applied every physics step.
			_moveDirection *= (moveSpeed*Time.fixedDeltaTime);

			// Mouse steering stops once fuel runs out; q and e yaw still work.
			if (fuel >0){
				// Mouse Y becomes torque about the local x axis, Mouse X about local y, and q and
				// e below about local z.
				rotateV = Input.GetAxis("Mouse Y")*-1;
				rotateH = Input.GetAxis("Mouse X")*1;
			}
			else {
				rotateV = 0;
				rotateH = 0;
			}

			if(Input.GetKey("q"))
			{
				rotateYaw = 8;
			}
			else if(Input.GetKey("e"))
			{
				rotateYaw = -8;
			}
			else
			{
				rotateYaw = 0;
			}

			
			
			_rotateDirection = new Vector3(rotateV,rotateH,rotateYaw);
			
			// Normalizing gives the same torque for any nonzero input: a slight mouse move of
			// (-0.1,0,0) becomes (-1,0,0), and no input stays zero.
			_rotateDirection = transform.TransformDirection(_rotateDirection).normalized;
			
			//this is how much control the ship has over it's turn around the x and y axis. the higher the number, the responsive
			//will be the left and right controls, and up and down.
			_rotateDirection *= (rotateSpeed * Time.fixedDeltaTime);

			//----------shooting------------
			
			if (Input.GetMouseButtonDown(0) && fuel > 0.5f && ShootReady == true)
			{
				// A shot needs more than 0.5 fuel and a ready gun, costs 0.5 fuel and starts a 0.2
				// s cooldown.
				ShootTimer = 0.2f;
				ShootReady = false;
				Rigidbody clone;
				// The bolt spawns 5 units ahead along the ship's facing, takes on the ship's
				// velocity and then gets boltForce along its own forward axis.
				clone = Instantiate(projectile,transform.position+ 5*transform.forward, transform.rotation) as Rigidbody;
				clone.rigidbody.velocity = rigidbody.velocity;
				// Turns off collisions between layers 8 and 9 for the whole physics scene, not
				// just for this clone.
				Physics.IgnoreLayerCollision(8,9,true);
				clone.rigidbody.AddForce(clone.transform.forward * boltForce);
				Destroy(clone.gameObject, 3);
				fuel -= 0.5f;
			}
			
			// The gun becomes ready on the first frame the cooldown is at or below zero.
			if(ShootTimer > 0)
			{
				ShootTimer -= Time.deltaTime;
			}
			else
			{
				ShootTimer = 0;
				ShootReady = true;
			}

			
			if (Input.GetMouseButtonDown(1) && ore > 0.5f && missileReady == true)
			{
				
				// The cooldown starts on any right click that passes the checks, but a missile is
				// spawned and 0.5 ore spent only if the forward raycast hits something.
				missileTimer = 0.5f;
				missileReady = false;
				ray = new Ray(transform.position, transform.forward);
				
				
				 if (Physics.Raycast(ray,out _missTarget))
				 {
					if(_missTarget.transform)
					{
						missTargetGO = _missTarget.transform.gameObject;
					}
				 	
					Rigidbody clone;
					// The missile gets only the ship's velocity here, with no added force.
					clone = Instantiate(missile,transform.position+ 5*transform.forward, transform.rotation) as Rigidbody;
					clone.rigidbody.velocity = rigidbody.velocity;				
					ore -= 0.5f;
					Physics.IgnoreLayerCollision(8,9,true);
				 }
			}
			
			if (missileTimer > 0)
			{
				missileTimer-= Time.deltaTime;
			}
			else {
				missileTimer = 0;
				missileReady = true;
			}

			
		}

		Debug.Log(missileTimer);
		

		//------------managing resources-----------
		if (oxygen > 0)
		{
			// Oxygen drains 0.2 per second, so 100 oxygen lasts 500 seconds.
			oxygen -= 0.2f*Time.deltaTime;
		}
		else
		{
			oxygen = 0;
		}
		
		// A repair needs more than 10 ore and runs for 5 seconds, turning one ore into one
		// integrity each second, about 5 of each; pressing r again during a repair has no effect.
		if (Input.GetKey("r") && ore > 10 && repairReady == true){
			repairTimer = 5;
			repairReady = false;
		}
		
		if (repairTimer > 0)
		{
			repairTimer -= Time.deltaTime;
			ore -= Time.deltaTime;
			integrity += Time.deltaTime;
		}
		else
		{
			repairTimer = 0;
			repairReady = true;
		}
		
		// Clamping comes after every change this frame, including upgrades that raise a maximum.
		if (oxygen > maxOxy)
		{
			oxygen = maxOxy;
		}
		if (ore > maxOre)
		{
			ore = maxOre;
		}
		if (integrity > maxInt)
		{
			integrity = maxInt;
		}
		if (fuel > maxFuel)
		{
			fuel = maxFuel;
		}

		// Either resource at zero ends the game; integrity is clamped to zero only after this
		// check.
		if (oxygen <=0)
		{
			dead = true;
		}
		if (integrity <=0)
		{
			dead = true;
		}

		if (integrity < 0)
		{
			integrity = 0;
		}

	}


	void OnGUI()
	{
		// OnGUI can run several times per frame, so an open overlay calls unLockCursor repeatedly.
		GUI.skin = ScavGui;
		if (!paused)
		{
			GUI.DrawTexture(new Rect((Screen.width/2) - 25,(Screen.height/2)-25,50,50),crosshairs);
		}

		Color green = new Color(0.1f,1,0.1f,0.3f);
		Color orange = new Color(0.9f,0.6f,0f,0.3f);
		Color red = new Color(1f,0.1f,0.1f,0.3f);
		Color white = new Color(1f,1f,1f,0);
		Color darkGreen = new Color(0,0.1f,0,0.6f);
		Color black = new Color(0,0,0,0.6f);


		// ----------------integrity HUD Stuff----------------
				
		if (intBarLength >= 60)
		{
			GUI.backgroundColor = green;
		}
		else if (intBarLength <= 60 && intBarLength >= 30)
		{
			GUI.backgroundColor = orange;
		}
		else
		{
			GUI.backgroundColor = red;
		}

		// The color above was picked before this update, so it follows the previous call's length:
		// with maxBar 100, integrity 45 of 60 gives 45*100/60 = 75, which is green on the next
		// call.
		intBarLength = integrity *maxBar/maxInt;

		// A length of 5 or less draws no colored bar and is stored as 5, so the next color check
		// picks red.
		if (intBarLength > 5)
		{
			GUI.Box(new Rect(10,10,intBarLength,25),"");
		}
		else
		{
			intBarLength = 5;
		}
		GUI.backgroundColor = white;
		

		
		// The labelled box is 140 wide and drawn over the colored bar, which is at most maxBar
		// wide.
		GUI.Box(new Rect(10,10,140,25),"Hull Integrity: " + integrity.ToString("F0") + "/" + maxInt.ToString("F0") );
		
		
		// ----------------ore HUD Stuff----------------
		
		if (oreBarLength >= 60)
		{
			GUI.backgroundColor = green;
		}
		else if (oreBarLength <= 60 && oreBarLength >= 30)
		{
			GUI.backgroundColor = orange;
		}
		else
		{
			GUI.backgroundColor = red;
		}
		
		oreBarLength = ore *maxBar/maxOre;
		if (oreBarLength > 5)
		{
			GUI.Box(new Rect(10,40,oreBarLength,25),"");
		}
		else
		{
			oreBarLength = 5;
		}
		GUI.backgroundColor = white;
		
		GUI.Box(new Rect(10,40,140,25),"Ore: " + ore.ToString("F0") + "/" + maxOre.ToString("F0") );
		

		
		// ----------------oxygen HUD Stuff----------------

		if (oxyBarLength >= 60)
		{
			GUI.backgroundColor = green;
		}
		else if (oxyBarLength <= 60 && oxyBarLength >= 30)
		{
			GUI.backgroundColor = orange;
		}
		else if (oxyBarLength <= 30 && oxyBarLength >= 0)
		{
			GUI.backgroundColor = red;
		}
		
		// This is the same formula as the other bars, only with different grouping.
		oxyBarLength = oxygen *(maxBar/maxOxy);
		
		if (oxyBarLength > 5)
		{
			GUI.Box(new Rect(10,70,oxyBarLength,25),"");
		}
		else
		{
			oxyBarLength = 5;
		}
		GUI.backgroundColor = white;
		GUI.Box(new Rect(10,70,140,25),"Oxygen: " + oxygen.ToString("F0") + "/" + maxOxy.ToString("F0" ));
		
		
		// ----------------fuel HUD Stuff----------------
		
		if (fuelBarLength >= 60)
		{
			GUI.backgroundColor = green;
		}
		else if (fuelBarLength <= 60 && fuelBarLength >= 30)
		{
			GUI.backgroundColor = orange;
		}
		else
		{
			GUI.backgroundColor = red;
		}
		
		fuelBarLength = fuel *maxBar/maxFuel;
		
		if (fuelBarLength > 5)
		{
			GUI.Box(new Rect(10,100,fuelBarLength,25),"");
		}
		else
		{
			fuelBarLength = 5;
		}
		GUI.backgroundColor = white;
		GUI.Box(new Rect(10,100,140,25),"Fuel: " + fuel.ToString("F0") + "/" + maxFuel.ToString("F0" ));


		//-----------------survival time--------------------------
		
		int hour = Mathf.FloorToInt(timer / 3600);
		// For timer 3725: hour = 1, then (3725 - 3600) / 60 gives minute 2, and the remainder
		// gives seconds 5, shown as "1:02:05".
		int minute = Mathf.FloorToInt((timer - (hour * 3600))/60);
		int seconds = Mathf.FloorToInt((timer - (hour * 3600) - (minute*60)));
		
		string survT = string.Format("{0:0}:{1:00}:{2:00}",hour, minute,seconds);
	
		
		GUI.Box(new Rect(10,130,140,25),"Survival Time " + survT);
		
		GUI.backgroundColor = white;
		
		
		//gui box
		GUI.backgroundColor = darkGreen;
		// Decorative boxes: a panel in the bottom-left corner and two thin lines marking the
		// top-right area.
		GUI.Box(new Rect(0,Screen.height - Screen.height*0.3f, Screen.width*0.15f,Screen.height*0.3f),"");
		GUI.Box(new Rect(Screen.width*0.8f,0, 1, Screen.height*0.3f),"");
		GUI.Box(new Rect(Screen.width*0.8f,Screen.height*0.3f,Screen.width,1),"");
		
		GUI.backgroundColor = black;
		
		
		
		
		
		
		// Shown until Start Game is pressed, which clears the flag and restarts time.
		if (startMenu)
		{
			unLockCursor();
			//Window form
			GUI.backgroundColor = darkGreen;
			GUI.Box(new Rect(Screen.width/2 - groupWidth/2,Screen.height/2 - 90,groupWidth,180),"");
			
			//begin the group
			GUI.BeginGroup(new Rect(Screen.width/2-groupWidth/2, Screen.height/2 - 90, groupWidth, groupHeight));
			
			GUI.DrawTexture(new Rect(0,0,256,128),logo);
			GUI.backgroundColor = black;
			
			if (GUI.Button(new Rect(0,130,buttonWidth,buttonHeight),"Start Game"))
			{
				startMenu = false;
				LockCursor();
			}
			
			
			
			//end the group
			GUI.EndGroup();
		}




		if(menu)
		{
			unLockCursor();
			
			//Window form
			GUI.backgroundColor = darkGreen;
			GUI.Box(new Rect(Screen.width/2-groupWidth/2,Screen.height/2-groupHeight/2,groupWidth,groupHeight),"");
			
			//begin the group
			GUI.BeginGroup(new Rect(Screen.width/2-groupWidth/2, Screen.height/2 - 180, groupWidth, 360));
			
			GUI.Label(new Rect(0,20,buttonWidth,buttonHeight*2),"Game Paused");
			
			GUI.backgroundColor = black;
			if(GUI.Button(new Rect(0,100,buttonWidth,buttonHeight),"Unpause"))
			{
				menu = false;
				LockCursor();
			}
			
			if(GUI.Button(new Rect(0,160,buttonWidth,buttonHeight),"Restart Level"))
			{
				// Reloads the current scene; LoadLevel(0) below loads the first scene in the
				// build.
				Application.LoadLevel(Application.loadedLevel);
				paused = false;
			}
			
			
			if(GUI.Button(new Rect(0,220,buttonWidth,buttonHeight),"Main Menu"))
			{
				Application.LoadLevel(0);
			}
			
	
			if(GUI.Button(new Rect(0,280,buttonWidth,buttonHeight),"Quit Game"))
			{
				Application.Quit();
			}
			
			
			//end the group
			GUI.EndGroup();
		}
		
		
		if(upgrade)
		{
			unLockCursor();
			
			//Window form
			GUI.backgroundColor = darkGreen;
			GUI.Box(new Rect(Screen.width/2-groupWidth/2,Screen.height/2-(groupHeight+150)/2,groupWidth,groupHeight+150),"");
			//begin the group
			GUI.BeginGroup(new Rect(Screen.width/2-groupWidth/2, Screen.height/2-(groupHeight+150)/2, groupWidth, groupHeight+150));
			
			GUI.Label(new Rect(0,20,buttonWidth,buttonHeight*2),"Upgrade for 50 ore");
			
			GUI.backgroundColor = black;
			if(GUI.Button(new Rect(0,100,buttonWidth,buttonHeight),"Unpause"))
			{
				upgrade = false;
				LockCursor();				
			}
			
			// GUI.Button comes first in each condition, so every button is drawn; a click does
			// nothing unless ore is strictly above 50, so exactly 50 is not enough.
			if(GUI.Button(new Rect(0,160,buttonWidth,buttonHeight),"Engine Upgrade") && ore > 50)
			{
				moveSpeed += 250;
				ore -= 50;
			}
			
			if(GUI.Button(new Rect(0,220,buttonWidth,buttonHeight),"Manoeuvring upgrade") && ore > 50)
			{
				rotateSpeed += 30;
				ore -= 50;
			}
			
			if(GUI.Button(new Rect(0,280,buttonWidth,buttonHeight),"Hull upgrade") && ore > 50)
			{
				// Raising a maximum leaves the current value as it is, so that bar's fraction
				// shrinks.
				maxInt += 20;
				ore -= 50;
			}
			
			
			if(GUI.Button(new Rect(0,340,buttonWidth,buttonHeight),"Oxygen upgrade") && ore > 50)
			{
				maxOxy += 20;	
				ore -= 50;
			}
			
			if(GUI.Button(new Rect(0,400,buttonWidth,buttonHeight),"Fuel upgrade") && ore > 50)
			{
				maxFuel += 20;
				ore -= 50;
			}
			
			
			//end the group
			GUI.EndGroup();
		}
		// Shown for the rest of the scene once dead is set; each button leaves the scene or quits.
		if(dead)
		{
			unLockCursor();
			
			//Window form
			GUI.backgroundColor = darkGreen;
			GUI.Box(new Rect(Screen.width/2-groupWidth/2,Screen.height/2-groupHeight/2,groupWidth,groupHeight),"");
			//begin the group
			GUI.BeginGroup(new Rect(Screen.width/2-groupWidth/2, Screen.height/2-groupHeight/2, groupWidth, groupHeight));
			
			GUI.Label(new Rect(0,20,buttonWidth,buttonHeight*2),"You failed to survive");
			
			GUI.backgroundColor = black;
			
			if(GUI.Button(new Rect(0,100,buttonWidth,buttonHeight),"Play again"))
			{
				Application.LoadLevel(Application.loadedLevel);
			}
			
			
			if(GUI.Button(new Rect(0,160,buttonWidth,buttonHeight),"Main Menu"))
			{
				Application.LoadLevel(0);
			}
			
			
			if(GUI.Button(new Rect(0,220,buttonWidth,buttonHeight),"Quit Game?"))
			{
				Application.Quit();
			}
			
			//end the group
			GUI.EndGroup();
		}
		

	}
}
