using UnityEngine;

public class explosionScript : MonoBehaviour {

    public GameObject explosionPrefab;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
 
       
 	void OnTriggerEnter(Collider col)
	{
	// Touching the landscape spawns nothing; any other collider spawns one explosion.
	if(col.tag!="landscape")
	 {
	   Instantiate(explosionPrefab, transform.position, transform.rotation);
	 }
	}
}
