/*
 * Runs an immediate-mode GUI button that unlocks bonus tracks stored in PlayerPrefs. Start marks
 * track0 as unlocked. Each OnGUI pass scales the GUI to a 480x320 layout. Once the button is
 * pressed, the gameName key is recorded, so the button is never drawn again.
 */
using UnityEngine;

public class buttonBonusScript : MonoBehaviour 
	{
	public GUIStyle gameButton;
	public Rect buttonPositionDimension;
	public string gameName;
	public string gameURL;

	void Start ()
		{
		PlayerPrefs.SetInt ("track0", 1);
		}
	
	void Update ()
		{	
		}

	void AutoResize(float screenWidth, float screenHeight)
		{
		Vector3 scale = new Vector3(Screen.width / screenWidth , Screen.height / screenHeight, 1);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		}

	void OnGUI ()
		{
		AutoResize (480, 320);
			

		if (!PlayerPrefs.HasKey (gameName))
			{
			if (GUI.Button (buttonPositionDimension, string.Empty, gameButton))
				{
				PlayerPrefs.SetInt (gameName, 1);
				Application.OpenURL(gameURL);

				//set up and unlock next bonus track
				for (int i = 0; i < 20; i ++)
					{
					// Find the first unlocked track whose successor is still locked, then unlock
					// that successor and the one after it. For example, if track0 and track1 exist
					// but track2 does not, tracks 2 and 3 are unlocked.
					if (PlayerPrefs.HasKey ("track" + (i).ToString ()))
						{
						if (!PlayerPrefs.HasKey ("track" + (i+1).ToString ()))
							{
							//Unlock next track
							PlayerPrefs.SetInt ("track" + (i+1).ToString (), 1);
							PlayerPrefs.SetInt ("track" + (i+2).ToString (), 1);

							break;
							}
						}
					}
				}
			}
		} //end menu
}
