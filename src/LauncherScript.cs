/*
 * Spawns a rocket at Start outside the garage scene and keeps it docked to the launcher until
 * fired. Shot is triggered by the radar for AI launchers, or by the x key or a touch on the button
 * for human ones. Shot spends one rocket and hands the radar's target to the rocket. Update
 * re-arms the launcher after reloadTime.
 */
using UnityEngine;

public class launcherScript : MonoBehaviour
{
public bool isActive = true;
public GameObject rocketPrefab;
public GameObject rocket;

public AudioClip launchSound;
public bool isHuman;
public int rocketsCount = 1;
public bool isLaunch;
public float reloadTime = 3.0f;
float lastShotTime;
public GameObject radar;
public GUITexture buttonRocket;
	// Use this for initialization
	void Start ()
		{
		if (Application.loadedLevelName != "garage")
			{
			rocket = (GameObject)Instantiate (rocketPrefab, transform.position, transform.rotation);
			rocket.GetComponent <rocketScript>().parent = gameObject;
			}
		}
	
	// Update is called once per frame
	void Update ()
		{
		// While the rocket is unlaunched, it follows the launcher's position and rotation every
		// frame.
		if (!isLaunch && isActive && rocket)
			{
			rocket.transform.position = transform.position;
			rocket.transform.rotation = transform.rotation;
			}
			// Re-arms the launcher once reloadTime has passed since the last shot. Because
			// lastShotTime starts at 0, this also holds from reloadTime seconds after startup.
			if (Time.time > lastShotTime + reloadTime && rocket)
				{
				isLaunch = false;
				isActive = true;
				rocket.GetComponent <rocketScript>().isLaunch = false;
				}

		if (rocketsCount > 0)
			{
			if (isHuman)
				{
			    buttonRocket.gameObject.SetActive(true);
				}
			}


		// AI launchers fire only when the radar has a target and more than 10 seconds have passed
		// since the level loaded.
		if (isActive && rocketsCount > 0 && !isLaunch && !isHuman && radar.GetComponent<raddarScript>().target != null &&  Time.timeSinceLevelLoad > 10)
				{
				Shot ();
				}

		
		if (isActive && rocketsCount > 0 && !isLaunch && isHuman)
			{
			var fingerCount = Input.touchCount;
			if (Input.GetKeyDown("x"))
				{
				Shot ();
				buttonRocket.gameObject.SetActive(false);
				}

			for ( int i = 0; i < fingerCount; i ++)
				{
				Touch myTouch = Input.GetTouch(i);
				if (myTouch.phase != TouchPhase.Ended)
					{
					
					    if(buttonRocket != null && buttonRocket.HitTest(myTouch.position)) 
					        {
							Shot ();
							buttonRocket.gameObject.SetActive(false);
					        }
					}
				}
			}
	}

public void Shot ()
		{
		GetComponent<AudioSource>().PlayOneShot(launchSound, 1);
		lastShotTime = Time.time;
		// Shot is only called while isActive is true, so this toggle turns it false until the
		// reload check restores it.
		isActive = !isActive;
		isLaunch = true;
		rocketsCount --;
		rocket.GetComponent <rocketScript>().isLaunch = true;
		rocket.GetComponent <rocketScript>().target = radar.GetComponent<raddarScript>().target;
		}
}
