using UnityEngine;

public class looseTriggerScript : MonoBehaviour
{
public GameObject mainSceneObject;
public int reward;
	// Use this for initialization
	void Start ()
		{
		
		}
	
	// Update is called once per frame
	void Update () 
		{
		
		}


	void OnTriggerEnter(Collider col)
		{
		// Any Player entering ends the game through the main scene flag; reward is not used here.
		if (col.tag == "Player")
			{
			mainSceneObject.GetComponent <mainSceneScript> ().isGameOver = true;
			}

		}
}
