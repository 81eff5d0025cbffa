/*
 * Draws the main menu with a 480x320 scaled immediate-mode GUI. Start sets PlayerPrefs defaults
 * for bot count and language and fits the background texture to the screen. Button presses store
 * the language choice or the game mode flags in PlayerPrefs before loading the garage or options
 * scene.
 */
using UnityEngine;

public class mainMenuScript : MonoBehaviour
{
public GUITexture mainTexture;
public GUIStyle buttons;
public GUIStyle exitButton;
public GUIStyle englishButton;
public GUIStyle russianButton;

public string[] playButton;
public string[] multiplayer;
public string[] optionsButton;

public int language; 
public Vector2 touchCoord;
public bool isTouched;

public string lockedCars;
public GameObject loadingEffect;


	// Use this for initialization
	void Start ()
		{
		// Defaults are written only when the key is missing, so existing player choices are kept.
		if (!PlayerPrefs.HasKey ("botsCount"))
			{
			PlayerPrefs.SetInt ("botsCount", 1);
			}
		if (!PlayerPrefs.HasKey ("language"))
			{
			PlayerPrefs.SetInt ("language", 0);
			}
		language = PlayerPrefs.GetInt ("language");
		
		Time.timeScale = 1;

		Vector3 tempPosition = mainTexture.transform.position;
		tempPosition.z = -8;
		mainTexture.transform.position = tempPosition;
		// The inset is centred on the texture's position and spans the whole screen in pixels.
		mainTexture.pixelInset = new Rect(-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);
		loadingEffect.SetActive (false);
		}




	void OnGUI ()
		{
		// All button rectangles below are in 480x320 virtual units. On a 960x640 screen the scale
		// is 2, so the Play button at (310,165) is drawn at (620,330).
		AutoResize (480, 320);
		if (GUI.Button (new Rect (20, 280, 20, 20), string.Empty, englishButton))
			{
			PlayerPrefs.SetInt ("language", 0);
			language = 0;
			}

		if (GUI.Button (new Rect (40, 280, 20, 20), string.Empty, russianButton))
			{
			PlayerPrefs.SetInt ("language", 1);
			language = 1;
			}

		// language is used as an index into each label array. It is only ever set to 0 or 1, so
		// every array needs at least two entries.
		if (GUI.Button (new Rect (310, 165, 160, 40), playButton [language], buttons))
			{
			PlayerPrefs.SetInt ("isFreeRide", 0);
			PlayerPrefs.SetInt ("isMultiplayer", 0);
			loadingEffect.SetActive (true);
			Application.LoadLevel ("garage");
			}
		if (GUI.Button (new Rect (310, 215, 160, 40), multiplayer [language], buttons))
			{
			PlayerPrefs.SetInt ("isFreeRide", 0);
			PlayerPrefs.SetInt ("isMultiplayer", 1);
			loadingEffect.SetActive (true);
			Application.LoadLevel ("garage");
			}

		if (GUI.Button (new Rect (310, 265, 160, 40), optionsButton [language], buttons))
			{
			loadingEffect.SetActive (true);
			Application.LoadLevel ("options");
			}

		if (GUI.Button (new Rect (440, 10, 40, 40), string.Empty, exitButton))
			{
			Application.Quit();
			}

		}

	void AutoResize(float screenWidth, float screenHeight)
		{
		// The screen size is an int, and dividing it by the float argument gives a fractional
		// scale factor.
		Vector3 scale = new Vector3(Screen.width / screenWidth , Screen.height / screenHeight, 1);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		}


	void Update ()
		{
		}
}
