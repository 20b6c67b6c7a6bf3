/*
 * Tracks ship stats. Oxygen drains slowly toward a floor of 5, and holding R spends ore to restore
 * integrity over five seconds. The cursor lock state is watched so a GUI texture shows only while
 * the cursor is unlocked. OnGUI draws bars for integrity, ore, oxygen and fuel, each coloured
 * green, orange or red from its length, with a labelled transparent box on top.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour {
	public GUISkin ScavGui;
	public float repairTimer;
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
	
	public float maxBar = 100;
	public bool repairReady = true;
	
		
	/// <summary>
	/// Last seen lock state, so the lock and unlock handlers run only when the state changes.
	/// </summary>
	bool wasLocked = false;
	
	// Use this for initialization
	void Start () {
		OnMouseDown();
	}
	
	void DidLockCursor ()
	{
		Debug.Log ("Locking cursor");
		guiTexture.enabled = false;
	}
	
	void DidUnlockCursor ()
	{
		Debug.Log ("Unlocking cursor");
		guiTexture.enabled = true;
	}
	
	void OnMouseDown ()
	{
		Screen.lockCursor = true;
	}
	
	
	// Update is called once per frame
	void Update () {
			if(oxygen > 5)
			{
				// At 0.2 per second, 100 oxygen reaches the floor of 5 after (100 - 5) / 0.2 = 475
				// seconds.
				oxygen -= 0.2f * Time.deltaTime;
			}
			else
			{
				oxygen = 5;
			}
			
			if(Input.GetKey (KeyCode.R) && ore > 10 && repairReady == true)
			{
				// A repair needs more than 10 ore; over the five seconds, ore drops and integrity
				// rises by one per second each, a 5-for-5 trade.
				repairTimer = 5f;
				repairReady = false;
			}
			if(repairTimer > 0)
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
				
				
			if (Input.GetKeyDown ("escape")) {
				Screen.lockCursor = false;
			}

			if (!Screen.lockCursor && wasLocked) {
				wasLocked = false;
				DidUnlockCursor ();
			} else if (Screen.lockCursor && !wasLocked) {
				wasLocked = true;
				DidLockCursor ();
			}
	}

		void OnGUI ()
		{
			GUI.skin = ScavGui;
			
			Color Green = new Color(.1f,1f,.1f,0.3f);
			Color Orange = new Color(1f,.7f,.1f,0.3f);
			Color Red = new Color(1f,.1f,.1f,0.3f);
			Color Invis = new Color(1f,1f,1f,0f);
			
			Color Black = new Color(0f,0f,0f,0.4f);
			//integr
			if(intBarLength >= maxBar / maxInt * 60)
			{
				// The thresholds are in stat units: maxBar / maxInt * 60 is the bar length for 60
				// integrity, so the bar is green from 60 integrity and orange from 30, whatever
				// maxInt is. The colour comes from the length left by the previous GUI call,
				// before it is recomputed.
				GUI.backgroundColor = Green;
			}
			else if(intBarLength <= maxBar / maxInt * 60 && intBarLength >= maxBar / maxInt * 30)
			{
				GUI.backgroundColor = Orange;
			}
			else
			{
				GUI.backgroundColor = Red;
			}
			intBarLength = integrity * maxBar / maxInt;		
			
			// Bars of 5 pixels or less are not drawn, and the stored length is held at 5.
			if(intBarLength > 5)
			{
				GUI.Box (new Rect(10,10,intBarLength,25), "" );
				
			}
			else
			{
				intBarLength = 5;
			}
			GUI.backgroundColor = Invis;
			GUI.Box (new Rect(10,10,110,25), "Hull Integrity: " + integrity.ToString("F0"));
			
			
			
			//ore
			if(oreBarLength >= (maxBar / maxOre) *60)
			{
				GUI.backgroundColor = Green;
			}
			else if(oreBarLength <= maxBar / maxOre * 60  && oreBarLength >= maxBar / maxOre * 30)
			{
				GUI.backgroundColor = Orange;
			}
			else
			{
				GUI.backgroundColor = Red;
			}
			oreBarLength = ore * maxBar / maxOre;	
			
			if(oreBarLength > 5)
			{
				GUI.Box (new Rect(10,40,oreBarLength,25), "" );
			}
			else
			{
				oreBarLength = 5;
			}
			GUI.backgroundColor = Invis;
			GUI.Box (new Rect(10,40,110,25), "Ore: " + ore.ToString("F0"));
			
			
			//oxy
			if(oxyBarLength >= 60)
			{
				// Unlike the other bars, oxygen compares the bar length itself, so its limits are
				// 60 and 30 percent of maxOxy.
				GUI.backgroundColor = Green;
			}
			else if(oxyBarLength <= (60) && oxyBarLength >= (30))
			{
				GUI.backgroundColor = Orange;
			}
			else if(oxyBarLength <= 30 && oxyBarLength >= 0)
			{
				GUI.backgroundColor = Red;
			}
			
			oxyBarLength = oxygen * (maxBar / maxOxy);
			
			
			if(oxyBarLength > 5)
			{
				GUI.Box (new Rect(10,70,oxyBarLength,25), "" );
			}
			else
			{
				oxyBarLength = 5;
			}
			GUI.backgroundColor = Invis;
			GUI.Box (new Rect(10,70,110,25), "Oxygen: " + oxygen.ToString("F0"));
			
			
			
			//fuel
			
			if(fuelBarLength >= (maxBar / maxFuel) *60)
			{
				GUI.backgroundColor = Green;
			}
			else if(fuelBarLength <= maxBar / maxFuel * 60  && fuelBarLength >= maxBar / maxFuel * 30)
			{
				GUI.backgroundColor = Orange;
			}
			else
			{
				GUI.backgroundColor = Red;
			}
			fuelBarLength = fuel * maxBar / maxFuel;	
			
			if(fuelBarLength > 5)
			{
				GUI.Box (new Rect(10,100,fuelBarLength,25), "" );
			}
			else
			{
				fuelBarLength = 5;
			}
			GUI.backgroundColor = Invis;
			GUI.Box (new Rect(10,100,110,25), "Fuel: " + fuel.ToString("F0"));
			
			
			GUI.backgroundColor = Black;
			// Dark panel over the lower left: on a 1920 by 1080 screen it starts at y 540 and is
			// 384 wide and 540 tall.
			GUI.Box(new Rect(0,Screen.height - (Screen.height * 0.5f),Screen.width * 0.2f, Screen.height * 0.5f), "");
		}
}
