/*
 * Draws the start menu on each GUI pass: a dark box, then a group holding a logo and four buttons.
 * Easy, Medium and Hard load scenes by build index 1, 2 and 3, and Quit exits the application.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {
	public GUISkin ScavGui;
	public Texture2D logo;

	public bool startMenu = true;

	public int buttonWidth = 200;
	public int buttonHeight = 50;
	public int groupWidth = 200;
	public int groupHeight = 300;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
		void OnGUI()
	{
		GUI.skin = ScavGui;	
		Color Green = new Color(.1f,1f,.1f,0.3f);
		Color Orange = new Color(.9f,.6f,0f,0.3f);
		Color Red = new Color(1f,.1f,.1f,0.3f);
		Color Invis = new Color(1f,1f,1f,0f);
		Color BlackTint = new Color(0f,.1f,0f,0.6f);
		Color BlackMenu = new Color(0f,0f,0f,0.6f);
		GUI.backgroundColor = BlackMenu;
		if(startMenu)
		{
			GUI.skin = ScavGui;
			
		}
		
		GUI.backgroundColor = BlackTint;
		
		GUI.Box(new Rect(Screen.width/2 - groupWidth/2, Screen.height/2 - groupHeight/2, groupWidth, groupHeight),"");
		// The group is a fixed 430 pixels tall and centred on its own, so it need not line up with
		// the box drawn above it; on a 1080-pixel screen its top is 540 - 215 = 325.
		GUI.BeginGroup(new Rect(Screen.width/2 - groupWidth/2, (Screen.height/2 - (430/2)), groupWidth, 430));
				GUI.DrawTexture(new Rect(0,0, 256, 128), logo);
		
				GUI.backgroundColor = BlackMenu;
				if(GUI.Button(new Rect(0,140, buttonWidth, buttonHeight), "Easy"))
				{
					Application.LoadLevel(1);
				}
				
				if(GUI.Button(new Rect(0,200, buttonWidth, buttonHeight), "Medium"))
				{
					Application.LoadLevel(2);
				}
				
				if(GUI.Button(new Rect(0,260, buttonWidth, buttonHeight), "Hard"))
				{
					Application.LoadLevel(3);
				}
				
				if(GUI.Button(new Rect(0,320, buttonWidth, buttonHeight), "Quit"))
				{
					Application.Quit();
				}
		GUI.EndGroup();
		}
}
