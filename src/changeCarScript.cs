/*
 * Runs a car selection screen. Start restores money, the selected index and per-car lock flags
 * from PlayerPrefs, then spawns the selected car prefab. OnGUI draws a 480x320 virtual layout: the
 * arrows cycle through cars, Buy opens either a confirm dialog or a not-enough dialog, and Next or
 * Prev leave the scene. The shared state is carIndex, currentVhicle, carLocked and the two dialog
 * flags; while a dialog is open, the arrows and the locked label are hidden. Purchases and the
 * chosen index persist through PlayerPrefs, with each car's lock flag stored under its index as
 * the key.
 */
using UnityEngine;

public class changeCarScript : MonoBehaviour {

	public int carCount;
	public int[] carPrices;
	public int[] carLocked;
	public GameObject currentVhicle;
	public GUIStyle buttonLeft;
	public GUIStyle buttonRight;
	public GUIStyle buttons;
	public string[] buttonPrev;
	public string[] buttonNext;
	public string[] buttonBuy;
	public string[] buttonYes;
	public string[] buttonNo;
	public string[] buttonOK;
	public string[] lockedText;
	public string[] sureBuyText;
	public string[] notEnoughText;
	public GUIStyle buttonCongrNextLocation;
	public Texture background;
	public GUIStyle lockedStyle;
	public GUIStyle messages;
	public Vector2 touchCoord;
	public int carIndex;
	public bool isTouched;
	public string lockedCars;
	public bool isLocked;
	public int playerMoney;
	public int playerScore;
	public GUIStyle playerMoneyStyle;
	public GUIStyle careerProgressStyle;
	public GameObject neededMoneyText;
	public string division;
	public GameObject circle;
	public int careerMode;
	public int careerProgress;
	public int location19;
	public int location29;
	public int location39;
	public int location49;
	public int location59;
	public bool isBuyMessage;
	public bool isNotEnough;
	public AudioClip click;
	public GUIStyle gameInfo;
	public int language;

	void Start () {

		language=PlayerPrefs.GetInt("language");
		if(!PlayerPrefs.HasKey("playerMoney")){PlayerPrefs.SetInt("playerMoney",0);}
		playerMoney=PlayerPrefs.GetInt("playerMoney");
		if(!PlayerPrefs.HasKey("carIndex")){PlayerPrefs.SetInt("carIndex",0);}
		carIndex=PlayerPrefs.GetInt("carIndex");
	
		// The loop starts at 1, so entry 0 keeps its inspector value. A car counts as unlocked
		// only when its key stores 0, and a missing key means locked.
		for(int i=1;i<carLocked.Length;i++){
			if(PlayerPrefs.HasKey(i.ToString())){
				if(PlayerPrefs.GetInt(i.ToString())==0){
					carLocked[i]=0;
				}
				else{
					carLocked[i]=1;
				}
			}
			else{carLocked[i]=1;}
		}

		// Prefab names are 1-based, so carIndex 0 loads "Cars/car1RccPrefab".
		currentVhicle=Instantiate(Resources.Load("Cars/car"+(carIndex+1)+"RccPrefab", typeof(GameObject)), transform.position, transform.rotation)as GameObject;
		currentVhicle.GetComponent<CarControl>().human=true;
	}

	void Update () {

	}

	void OnGUI(){
		// Scales the GUI matrix so the fixed rects below are in 480x320 units; on a 960x640
		// screen, each unit is two pixels.
		AutoResize(480,320);
		if(carLocked[carIndex]==1&&(!isBuyMessage)&&(!isNotEnough)){	GUI.Label(new Rect(160,120,160,60),lockedText[language],lockedStyle);
			GUI.Label(new Rect(160,160,160,60),""+carPrices[carIndex]+"$",lockedStyle);}

		GUI.Label(new Rect(320,40,160,20),""+playerMoney+"$",playerMoneyStyle);

		if((!isBuyMessage)&&(!isNotEnough)){
			if(GUI.Button(new Rect(0,100,60,60),"",buttonLeft)){
				// The old car is destroyed before the next one is instantiated at the same
				// transform, so only one car stands on the platform.
				Destroy(currentVhicle);
				if(carIndex>0){
					carIndex--;
				}else{
					// Wraps from the first car to the last. carCount must not exceed the lengths
					// of carLocked and carPrices, because both are indexed by carIndex.
					carIndex=carCount-1;
				}
				currentVhicle=Instantiate(Resources.Load("Cars/car"+(carIndex+1)+"RccPrefab", typeof(GameObject)), transform.position, transform.rotation)as GameObject;
				currentVhicle.GetComponent<CarControl>().human=true;
			}
			if(GUI.Button(new Rect(420,100,60,60),"",buttonRight)){
				Destroy(currentVhicle);
				if(carIndex<carCount-1){
					carIndex++;
				}else{
					carIndex=0;
				}
				currentVhicle=Instantiate(Resources.Load("Cars/car"+(carIndex+1)+"RccPrefab", typeof(GameObject)), transform.position, transform.rotation)as GameObject;
				currentVhicle.GetComponent<CarControl>().human=true;
			}
		}
		
		if(GUI.Button (new Rect(5,275, 80, 40),buttonPrev[language], buttons)){
			Prev();
		}

		// Next is only offered for unlocked cars, so the index this button saves names an owned
		// car.
		if(carLocked[carIndex]==0){
			if(GUI.Button (new Rect(395,275, 80, 40),buttonNext[language], buttons)){
				Next();}
		}

		if(carLocked[carIndex]==1){
		if(GUI.Button (new Rect(200,275, 80, 40),buttonBuy[language], buttons)){
			// With 500 money and a price of 300, this opens the confirmation; with 200 money, it
			// opens the not-enough dialog.
			if(playerMoney>=carPrices[carIndex]){
				isBuyMessage=true;
			}
			else{isNotEnough=true;}
		}}

		if(isBuyMessage){
			GUI.DrawTexture(new Rect(120,80,240,160),background);
			GUI.Box(new Rect(120,80,240,160),"");
			GUI.Label(new Rect(120,100,240,60),sureBuyText[language],messages);
			if(GUI.Button (new Rect(140,180, 80, 40),buttonYes[language], buttons)){
				// Saves the flag as 0 under the car's index key, the same form Start reads back,
				// then deducts and saves the money.
				carLocked[carIndex]=0;
				PlayerPrefs.SetInt(carIndex.ToString(), 0);
				playerMoney=playerMoney-carPrices[carIndex];
				PlayerPrefs.SetInt("playerMoney", playerMoney);
				isBuyMessage=false;
			}
			if(GUI.Button (new Rect(260,180, 80, 40),buttonNo[language], buttons)){
				isBuyMessage=false;
			}
		}

		if(isNotEnough){
			GUI.DrawTexture(new Rect(120,80,240,160),background);
			GUI.Box(new Rect(120,80,240,160),"");
			GUI.Label(new Rect(120,100,240,60),notEnoughText[language],messages);
			if(GUI.Button (new Rect(220,175, 50, 55),buttonOK[language], buttons)){
				isNotEnough=false;
			}
		}
	}

	void AutoResize(float screenWidth, float screenHeight) {//Auto resize the screen
		Vector3 scale = new Vector3(Screen.width / screenWidth, Screen.height / screenHeight, 1);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
	}

	void FixedUpdate(){

	}

	public void setCarParameters(){

	}

	/// <summary>
	/// Each call turns the platform circle and the car by one degree around Y, and relies on
	/// currentVhicle having been created in Start.
	/// </summary>
	public void RotateCar(){
		circle.transform.Rotate(0,1,0);
		currentVhicle.transform.Rotate(0,1,0);
	}

	public void Next(){
		// Saving the index lets later scenes and the next Start restore this choice.
		PlayerPrefs.SetInt("carIndex", carIndex);
		Application.LoadLevelAsync("loading");
	}
	
	public void Prev(){
		Application.LoadLevel("mainMenu");
	}
}
