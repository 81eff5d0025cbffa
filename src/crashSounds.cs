using UnityEngine;

public class crashSounds : MonoBehaviour {

	public AudioClip[] sounds;
	public Collider collider;
	public Collision coll;
	public string name;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
   
   /// <summary>
   /// Runs on trigger entry, not on physical collision; a sound plays at this object's position for
   /// any collider except one named waterTile.
   /// </summary>
   void OnTriggerEnter(Collider col) {
       if(col.name != "waterTile"){
       // The int overload of Random.Range excludes the upper bound, so every clip can be chosen;
       // an empty array throws.
       AudioSource.PlayClipAtPoint(sounds[Random.Range(0,sounds.Length)], transform.position);
       }
   }
}
