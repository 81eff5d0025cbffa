/*
 * Runs the map selection screen: Start reads language, money and career flags from PlayerPrefs and
 * lays out the screen-space GUITextures from the current screen size. OnGUI then runs every GUI
 * pass. It first scales a 480x320 virtual layout to the real screen through AutoResize, then draws
 * one of two branches chosen by isEnglish. In career mode (screen 1) it shows the description for
 * careerProgress and a start button that stores gameMode before loading the "loading" scene.
 * Otherwise it shows location and track buttons that store locationIndex. isLockedShow works as a
 * modal state that hides the other controls while the locked-location panel is up.
 */
using UnityEngine; 

public class choseMapScript : MonoBehaviour
{

	public GUITexture footerUp;
	public GUITexture footerBottom;
	public GUIStyle buttonBack;
	public GUIStyle buttonStart;
	public GUIStyle buttonBackEng;
	public GUIStyle buttonStartEng;
	public GUITexture mainTexture;
	
	public GUITexture money;
	public Texture lockedTexture;
	public GUIText playerMoneyGUIText;
	
	/// <summary>
	/// Indexed 0 to 17 by careerProgress, so it needs 18 entries for code 35 to work. A code whose
	/// index is past the end of the array throws when its label is drawn.
	/// </summary>
	public string[] racesDscription;
	public string[] racesDscriptionEng;
	
	public GUIStyle location1; 
	public GUIStyle location2; 
	public GUIStyle location3; 
	public GUIStyle location1track1; 
	public GUIStyle location1track2; 
	public GUIStyle location2track1; 
	public GUIStyle location2track2; 
	public GUIStyle location3track1; 
	public GUIStyle location3track2; 
	
	public GUIStyle location1Eng; 
	public GUIStyle location2Eng; 
	public GUIStyle location3Eng; 
	public GUIStyle location1track1Eng; 
	public GUIStyle location1track2Eng; 
	public GUIStyle location2track1Eng; 
	public GUIStyle location2track2Eng; 
	public GUIStyle location3track1Eng; 
	public GUIStyle location3track2Eng; 
	
	public GUIStyle lockedLocation; 
	
	public GUIStyle lockedLocationEng; 
	
	/// <summary>
	/// Set by tapping a locked location and cleared by tapping the locked panel. While true, every
	/// other control in OnGUI is skipped. It is not saved, so it starts false in each new scene.
	/// </summary>
	public bool isLockedShow;
	/// <summary>
	/// Chooses which location's pair of track buttons the free-selection screen shows. The code
	/// handles 1, 2 and 3, and any other value shows no tracks.
	/// </summary>
	public int location = 1;
	
	/// <summary>
	/// Overwritten in Start from PlayerPrefs, where a missing key reads as 0, so this serialized
	/// default does not last past Start. OnGUI draws something only for 0 or 1.
	/// </summary>
	public int isEnglish = 1;
	public GUIStyle boxstyle;
	public GUISkin style;
	private Texture2D icon;
	private GUIStyle scrollPosition2;
	private Vector2 scrollPosition = Vector2.zero;
	public int careerMode;
	/// <summary>
	/// Two-digit code. The tens digit picks a block of six descriptions and the units digit picks
	/// the entry within it, so index = (tens-1)*6 + units. For example, 23 gives (2-1)*6+3 = 9.
	/// </summary>
	public int careerProgress;
	/// <summary>
	/// 1 selects the career screen and any other value selects free location and track selection.
	/// </summary>
	public int screen;	
	
	public AudioClip click;

	void Start ()
	{
		// Time.timeScale is global and survives scene loads, so resetting it here runs this scene
		// at normal speed whatever the previous scene set.
		Time.timeScale = 1.0F ;
		isEnglish = PlayerPrefs.GetInt("isEnglish");
		
		// The same pos, with x and y copied from the background, is reused for the money icon and
		// text, so all three share one anchor point and differ only in z.
		Vector3 pos = mainTexture.transform.position;
		// Among GUITextures and GUITexts, z sets draw order: -1 here, 1 for money and 5 for the
		// text keep the background behind the other two.
		pos.z = -1;
		mainTexture.transform.position = pos;
		// An inset one screen in size, offset by half a screen, centers the background on its
		// anchor point.
		mainTexture.pixelInset = new Rect(-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
		
		// The height is 0.268 of the scaled width, which keeps the image's aspect ratio. For
		// example, on 800x480 the width is 560 and the height about 150. The rect is then (-160,
		// 89.9), so its right edge sits at +400 and its top at +240 from the anchor.
		footerUp.pixelInset = new Rect(Screen.width/2-(Screen.width*0.7f),Screen.height/2-((Screen.width*0.7f)*0.268f),Screen.width*0.7f,(Screen.width*0.7f)*0.268f);
		// Spans the full screen width from the bottom-left offset, with a height of 0.19 of the
		// screen width so it keeps its proportions.
		footerBottom.pixelInset = new Rect(-Screen.width/2,-Screen.height/2,Screen.width,Screen.width*0.19f);
		
		pos.z = 1;
		money.transform.position = pos;
		money.pixelInset = new Rect(-Screen.width/15.5f,-Screen.height/2.3f,Screen.width/4,Screen.height/13);
		
		pos.z = 5;
		playerMoneyGUIText.transform.position = pos;
		playerMoneyGUIText.pixelOffset = new Vector2(Screen.width/160.5f,-Screen.height/2.22f);
		playerMoneyGUIText.fontSize = Screen.height/12;
		// A missing playerMoney key shows 0.
		playerMoneyGUIText.text = PlayerPrefs.GetInt("playerMoney").ToString();		
		
		careerMode = PlayerPrefs.GetInt("careerMode");
		careerProgress = PlayerPrefs.GetInt("careerProgress");
		
		// Any other careerMode leaves screen at its serialized value.
		if(careerMode == 1){
			screen = 1;
		}
	}
	
	void OnGUI()
	{
		// Every Rect below is in 480x320 units. For example, on 960x640 the back button at
		// (5,275,80,40) is drawn at (10,550,160,80).
		AutoResize(480, 320);
		
		if(isEnglish == 0){
			
			// The && short-circuits, so the panel button is created and tested only while
			// isLockedShow is true. The later checks on isLockedShow keep the controls under it
			// from also reacting to a tap.
			if (isLockedShow && GUI.Button(new Rect(120,30,240,200),"", lockedLocation)) 
			{
				GetComponent<AudioSource>().PlayOneShot(click, 1F);
				isLockedShow = false;
			}
			if(screen == 1 && isLockedShow != true){
				// At most one of these comparisons matches. A code outside 10-15, 20-25 and 30-35
				// shows neither a description nor a start button.
				if(careerProgress == 10 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscription[0]);
				}
				if(careerProgress == 11 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscription[1]);
				}
				if(careerProgress == 12 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscription[2]);
				}
				if(careerProgress == 13 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscription[3]);
				}
				if(careerProgress == 14 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscription[4]);
				}
				if(careerProgress == 15 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscription[5]);
				}
				if(careerProgress == 20 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscription[6]);
				}
				if(careerProgress == 21 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscription[7]);
				}
				if(careerProgress == 22 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscription[8]);
				}
				if(careerProgress == 23 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscription[9]);
				}
				if(careerProgress == 24 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscription[10]);
				}
				if(careerProgress == 25 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscription[11]);
				}
				
				if(careerProgress == 30 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscription[12]);
				}
				if(careerProgress == 31 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscription[13]);
				}
				if(careerProgress == 32 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscription[14]);
				}
				if(careerProgress == 33 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscription[15]);
				}
				if(careerProgress == 34 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscription[16]);
				}
				if(careerProgress == 35 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscription[17]);
				}
				
				
				// Units digits 0 and 1 both map to gameMode 0, and 2 to 5 map to units minus 1.
				// For example, 24 stores gameMode 3. Only gameMode is written here, so
				// locationIndex keeps whatever value was stored last.
				if(careerProgress == 10 || careerProgress == 11 || careerProgress == 20 || careerProgress == 21 || careerProgress == 30 || careerProgress == 31){
					if (GUI.Button(new Rect(395,275,80,40),"",buttonStart))
					{
						GetComponent<AudioSource>().PlayOneShot(click, 1F);
						PlayerPrefs.SetInt("gameMode",0);
						Application.LoadLevel("loading");
					}
				}
				if(careerProgress == 12 || careerProgress == 22 || careerProgress == 32){
					if (GUI.Button(new Rect(395,275,80,40),"",buttonStart))
					{
						GetComponent<AudioSource>().PlayOneShot(click, 1F);
						PlayerPrefs.SetInt("gameMode",1);
						Application.LoadLevel("loading");
					}
				}
				if(careerProgress == 13 || careerProgress == 23 || careerProgress == 33){
					if (GUI.Button(new Rect(395,275,80,40),"",buttonStart))
					{
						GetComponent<AudioSource>().PlayOneShot(click, 1F);
						PlayerPrefs.SetInt("gameMode",2);
						Application.LoadLevel("loading");
					}
				}
				if(careerProgress == 14 || careerProgress == 24 || careerProgress == 34){
					if (GUI.Button(new Rect(395,275,80,40),"",buttonStart))
					{
						GetComponent<AudioSource>().PlayOneShot(click, 1F);
						PlayerPrefs.SetInt("gameMode",3);
						Application.LoadLevel("loading");
					}
				}
				if(careerProgress == 15 || careerProgress == 25 || careerProgress == 35){
					if (GUI.Button(new Rect(395,275,80,40),"",buttonStart))
					{
						GetComponent<AudioSource>().PlayOneShot(click, 1F);
						PlayerPrefs.SetInt("gameMode",4);
						Application.LoadLevel("loading");
					}
				}
			}
			if(screen != 1 && isLockedShow != true){
				
			if (GUI.Button(new Rect(90,30,80,80),"", location1))
			{
				GetComponent<AudioSource>().PlayOneShot(click, 1F);
				location = 1;
			}
			// HasKey tests only that the key exists, so any stored value unlocks location 2. While
			// it is locked, the button opens the locked panel instead of changing location.
			if(PlayerPrefs.HasKey("location2open") != true){
				if (GUI.Button(new Rect(200,30,80,80),"",location2))
				{
					GetComponent<AudioSource>().PlayOneShot(click, 1F);
					isLockedShow = true;
				}
				// Drawn after the button so the lock icon appears over it, inset 10 units on each
				// side.
				GUI.DrawTexture (new Rect(210,40, 60, 60), lockedTexture);
			}else{
				if (GUI.Button(new Rect(200,30,80,80),"",location2))
				{
					GetComponent<AudioSource>().PlayOneShot(click, 1F);
					location = 2;
				}
			}
			
			if(PlayerPrefs.HasKey("location3open") != true){
				if (GUI.Button(new Rect(310,30,80,80),"",location3))
				{
					GetComponent<AudioSource>().PlayOneShot(click, 1F);
					isLockedShow = true;
				}
				GUI.DrawTexture (new Rect(320,40, 60, 60), lockedTexture);
				
			}else{
				if (GUI.Button(new Rect(310,30,80,80),"",location3))
				{
					GetComponent<AudioSource>().PlayOneShot(click, 1F);
					location = 3;
				}
			}
			
			
			
			// Each track stores locationIndex with the location as the tens digit and the track (0
			// or 1) as the units digit, giving 10, 11, 20, 21, 30 and 31, and then loads the
			// "loading" scene.
			if(location == 1){
				if (GUI.Button(new Rect(90,130,120,120),"",location1track1))
				{
					GetComponent<AudioSource>().PlayOneShot(click, 1F);
					PlayerPrefs.SetInt("locationIndex",10);
					Application.LoadLevel("loading");
				}
				
				if (GUI.Button(new Rect(270,130,120,120),"",location1track2))
				{
					GetComponent<AudioSource>().PlayOneShot(click, 1F);
					PlayerPrefs.SetInt("locationIndex",11);
					Application.LoadLevel("loading");
				}
			}
			if(location == 2){
				if (GUI.Button(new Rect(90,130,120,120),"",location2track1))
				{
					GetComponent<AudioSource>().PlayOneShot(click, 1F);
					PlayerPrefs.SetInt("locationIndex",20);
					Application.LoadLevel("loading");
				}
				if (GUI.Button(new Rect(270,130,120,120),"",location2track2))
				{
					GetComponent<AudioSource>().PlayOneShot(click, 1F);
					PlayerPrefs.SetInt("locationIndex",21);
					Application.LoadLevel("loading");
				}
			}
			if(location == 3){
				if (GUI.Button(new Rect(90,130,120,120),"",location3track1))
				{
					GetComponent<AudioSource>().PlayOneShot(click, 1F);
					PlayerPrefs.SetInt("locationIndex",30);
					Application.LoadLevel("loading");
				}
				
				if (GUI.Button(new Rect(270,130,120,120),"",location3track2))
				{
					GetComponent<AudioSource>().PlayOneShot(click, 1F);
					PlayerPrefs.SetInt("locationIndex",31);
					Application.LoadLevel("loading");
				}
			}			
				
			}
			
			
			
			
			
			
			// Shown on both the career and free-selection screens, but hidden while the locked
			// panel is up.
			if (isLockedShow != true && GUI.Button(new Rect(5,275,80,40),"", buttonBack))
			{
				GetComponent<AudioSource>().PlayOneShot(click, 1F);
				Application.LoadLevel("garage");
			}
			
		}
		
		
		
		// A separate if rather than an else, so a value of isEnglish other than 0 or 1 leaves the
		// whole screen empty.
		if(isEnglish == 1){
			
			if (isLockedShow && GUI.Button(new Rect(120,30,240,200),"", lockedLocationEng)) 
			{
				GetComponent<AudioSource>().PlayOneShot(click, 1F);
				isLockedShow = false;
			}
			// Same mapping from careerProgress to descriptions and gameMode as the other branch,
			// using the English arrays and styles.
			if(screen == 1 && isLockedShow != true){
				
				if(careerProgress == 10 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscriptionEng[0]);
				}
				if(careerProgress == 11 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscriptionEng[1]);
				}
				if(careerProgress == 12 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscriptionEng[2]);
				}
				if(careerProgress == 13 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscriptionEng[3]);
				}
				if(careerProgress == 14 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscriptionEng[4]);
				}
				if(careerProgress == 15 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscriptionEng[5]);
				}
				if(careerProgress == 20 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscriptionEng[6]);
				}
				if(careerProgress == 21 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscriptionEng[7]);
				}
				if(careerProgress == 22 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscriptionEng[8]);
				}
				if(careerProgress == 23 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscriptionEng[9]);
				}
				if(careerProgress == 24 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscriptionEng[10]);
				}
				if(careerProgress == 25 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscriptionEng[11]);
				}
				
				if(careerProgress == 30 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscriptionEng[12]);
				}
				if(careerProgress == 31 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscriptionEng[13]);
				}
				if(careerProgress == 32 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscriptionEng[14]);
				}
				if(careerProgress == 33 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscriptionEng[15]);
				}
				if(careerProgress == 34 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscriptionEng[16]);
				}
				if(careerProgress == 35 && isLockedShow != true){
					GUI.Label(new Rect(200,100,150,50), racesDscriptionEng[17]);
				}
				
				
				if(careerProgress == 10 || careerProgress == 11 || careerProgress == 20 || careerProgress == 21 || careerProgress == 30 || careerProgress == 31){
					if (GUI.Button(new Rect(395,275,80,40),"",buttonStartEng))
					{
						GetComponent<AudioSource>().PlayOneShot(click, 1F);
						PlayerPrefs.SetInt("gameMode",0);
						Application.LoadLevel("loading");
					}
				}
				if(careerProgress == 12 || careerProgress == 22 || careerProgress == 32){
					if (GUI.Button(new Rect(395,275,80,40),"",buttonStartEng))
					{
						GetComponent<AudioSource>().PlayOneShot(click, 1F);
						PlayerPrefs.SetInt("gameMode",1);
						Application.LoadLevel("loading");
					}
				}
				if(careerProgress == 13 || careerProgress == 23 || careerProgress == 33){
					if (GUI.Button(new Rect(395,275,80,40),"",buttonStartEng))
					{
						GetComponent<AudioSource>().PlayOneShot(click, 1F);
						PlayerPrefs.SetInt("gameMode",2);
						Application.LoadLevel("loading");
					}
				}
				if(careerProgress == 14 || careerProgress == 24 || careerProgress == 34){
					if (GUI.Button(new Rect(395,275,80,40),"",buttonStartEng))
					{
						GetComponent<AudioSource>().PlayOneShot(click, 1F);
						PlayerPrefs.SetInt("gameMode",3);
						Application.LoadLevel("loading");
					}
				}
				if(careerProgress == 15 || careerProgress == 25 || careerProgress == 35){
					if (GUI.Button(new Rect(395,275,80,40),"",buttonStartEng))
					{
						GetComponent<AudioSource>().PlayOneShot(click, 1F);
						PlayerPrefs.SetInt("gameMode",4);
						Application.LoadLevel("loading");
					}
				}
			}
			// This branch draws no location buttons and only location 1's tracks, 30 units higher
			// than in the other branch. With any other location value, the free-selection screen
			// shows only the back button.
			if(screen != 1 && isLockedShow != true && location == 1){	
			
			if (isLockedShow != true &&GUI.Button(new Rect(90,100,120,120),"",location1track1Eng))
			{
				GetComponent<AudioSource>().PlayOneShot(click, 1F);
				PlayerPrefs.SetInt("locationIndex",10);
				Application.LoadLevel("loading");
			}
			
			if (isLockedShow != true && GUI.Button(new Rect(270,100,120,120),"",location1track2Eng))
			{
				GetComponent<AudioSource>().PlayOneShot(click, 1F);
				PlayerPrefs.SetInt("locationIndex",11);
				Application.LoadLevel("loading");
			}
			}
			
			
			if (isLockedShow != true && GUI.Button(new Rect(5,275,80,40),"", buttonBackEng))
			{
				GetComponent<AudioSource>().PlayOneShot(click, 1F);
				Application.LoadLevel("garage");
			}
		}
	}
	
	/// <summary>
	/// Builds a non-uniform scale matrix so layouts designed for screenWidth x screenHeight stretch
	/// to the real screen. On 1280x720 against 480x320 the scale is about 2.67 by 2.25, so a
	/// different aspect ratio distorts the controls. It is called at the start of each OnGUI pass
	/// so that every Rect drawn in that pass uses the scale.
	/// </summary>
	void AutoResize(float screenWidth, float screenHeight)
	{
		Vector3 scale = new Vector3(Screen.width / screenWidth, Screen.height / screenHeight, 1);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
	}
}
