using UnityEngine;

public class carSpec : MonoBehaviour
{

	/// <summary>
	/// Per-car tuning values; isBought is stored as an int flag.
	/// </summary>
	public float carMass; 
	public float carMoblility; 
	public float carStrength; 
	public float carPower; 
	public int isBought;
	public int price;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
