/*
 * Runs one race scene: it reads the saved settings, spawns the player's car and the bot cars (or,
 * in multiplayer, a networked lobby and one car per peer), lays out the touch controls and HUD in
 * proportion to the screen, and then decides when the match ends and what it pays. Start sets up
 * single player and begins a three-second countdown. OnGUI draws that countdown, then hands the
 * on-screen buttons to the player's CarControl and releases every bot. FixedUpdate recomputes the
 * place from dead bots and applies the win or loss rule of the current gameMode once, guarded by
 * isGameOver. In multiplayer, server creation, SetLevel, CreatePlayer and the StartCountDown and
 * StartGame RPCs replace that single-player start.
 */
using UnityEngine;
using System.Collections.Generic;


public class mainSceneScript : MonoBehaviour {
	/// <summary>
	/// Bot cars spawned in single player; index i uses spawn point playerResps[i+1] and is read
	/// back by index in FixedUpdate and OnGUI, so it must hold at least botsCount entries.
	/// </summary>
	public List<GameObject> bots=new List<GameObject>();
	public int botsCount=4;
	public float timeToWin;
	public string nextTrack;
	public GameObject minimapCamera;
	public GameObject currentVhicle;
	/// <summary>
	/// Current standing, rebuilt every FixedUpdate as botsCount+1 minus the bots that are no longer
	/// alive; 1 means every bot is down.
	/// </summary>
	public int place;
	public int currentVehicleIndex;
	public GameObject[] playerResps;
	public GameObject[] botCars;
	public GameObject start;
	public GameObject finish;
	public Vector2 Acc;
	public GUITexture buttonGo;
	public GUITexture buttonUp;
	public GUITexture buttonDown;
	public GUITexture buttonLeft;
	public GUITexture buttonRight;
	public GUITexture buttonHandBrake;
	public GUITexture buttonRocket;
	public GUITexture buttonMinigun;
	public GUITexture healthBar;
	public GUIStyle buttonPause;
	public GUIStyle buttonReset;
	public GUIStyle buttons;
	public GUIStyle pauseStyle;
	/// <summary>
	/// Damage overlay drawn over the health bar; its width grows from 0 as the car's hitPoints
	/// fall.
	/// </summary>
	public GUITexture healthBarColor=new GUITexture();
	public GUITexture pausedMenu;
	public string[] pauseText;
	public string[] restartText;
	public string[] garageText;
	public string[] gameOverText;
	public int language;
	public GUITexture playerLoose;
	public GUITexture playerWin;
	public GUITexture secondPlace;
	public GUITexture thirdPlace;

	public GUITexture playerLooseEng;
	public GUITexture playerWinEng;
	public GUITexture secondPlaceEng;
	public GUITexture thirdPlaceEng;
	public GUIText fivePoints;
	public GUIText roundMoneyText;
	public GUIText currentMoney;
	public GUIText lapsCount;
	public GUIText multiplyDisplay;
	public GUIText countDownText;

	public int careerProgress;
	public int careerMode;
	/// <summary>
	/// While true, OnGUI sets Time.timeScale to 0 on every GUI pass, so the pause button has to
	/// restore it to 1 when unpausing.
	/// </summary>
	public bool isPaused;
	public bool isMap;
	public bool isPressed;
	public bool isLow;
	public float startTime;
	public float gameTime;
	public bool isLoose;
	public bool isWin;
	/// <summary>
	/// Set once a match result has been decided; every rule in FixedUpdate checks it first, so
	/// money and progress are paid only once per match.
	/// </summary>
	public bool isGameOver;
	private float timeToCloseReward=0f;
	/// <summary>
	/// Read from PlayerPrefs in Start; 0 to 4 select the rules in FixedUpdate and the HUD layout,
	/// and 4 forces a single bot.
	/// </summary>
	private int gameMode;
	/// <summary>
	/// Seconds left in gameMode 1, counted down from 100 after the first 4 seconds of the level.
	/// </summary>
	private float timeFromStart;
	private float timeFromDisableControls=100000000f;

	public int stuntReward=0;
	public bool isPointTriggerTouch=false;
	public bool isDisableControlsTriggerTouch=false;
	public bool isEnableControls=true;
	public int maxLaps=3;
	public GUIText stuntRewardText;
	/// <summary>
	/// Time of the last reset; the reset button appears again only 1 second later.
	/// </summary>
	private float resetTimeout=0f;
	/// <summary>
	/// Selects the English (1) or non-English (0) result textures; separate from language, which
	/// indexes the text arrays.
	/// </summary>
	public int isEnglish=1;
	public bool connected;
	
	public string ip="127.0.0.1";
	public string port="5300";
	public string serverName="MyServer";
	public Vector2 scrollPosition=Vector2.zero;
	
	private GameObject _go;
	public bool _visible = false;
	public GameObject tempCamera;	
	public GameObject carCamera;
	
	public GUIStyle textStyle;
	public int serverRespNumber=0;
	public int clientRespNumber=0;
	private float lastHostListRequestTime=0;

	public bool isServer=false;
	public bool isGameStart=false;
	
	/// <summary>
	/// Player count kept on the server: each connect adds 1 through the playersCount RPC and each
	/// disconnect subtracts 1.
	/// </summary>
	public int connectedPlayers=0;
	/// <summary>
	/// Drives the 3, 2, 1, GO display in OnGUI; set by Start in single player and by the
	/// StartCountDown RPC in multiplayer.
	/// </summary>
	public bool isCountDownStart=false;
	public float countDownStartTime=0f;
	public GUIStyle countDownStyle;
	public int locationIndex=0;
	public int isMultiplayer;
	public GameObject camera;
	public bool isButtons=true;
	/// <summary>
	/// Setup order matters: settings are read first because gameMode, botsCount and isButtons
	/// decide what is spawned and which buttons exist. The single-player branch spawns and links
	/// the cars; the layout below runs in both modes.
	/// </summary>
	void Start () {
		// The minimap stays off until a player car exists to follow: single player turns it on
		// below, multiplayer in SetLevel.
		minimapCamera.SetActive(false);
		language=PlayerPrefs.GetInt("language");
		// Resets any pause left over from a scene that was loaded while timeScale was 0.
		Time.timeScale=1;
		if(PlayerPrefs.HasKey("gameMode")){
			gameMode=PlayerPrefs.GetInt("gameMode");
		}
		if(PlayerPrefs.HasKey("botsCount")){
			botsCount=PlayerPrefs.GetInt("botsCount");
		}
		if(PlayerPrefs.HasKey("isButtons")){
			// With on-screen steering turned off, the left and right buttons are hidden and
			// CarControl is told through isButtons; any other value keeps them.
			if(PlayerPrefs.GetInt("isButtons")==0){
				buttonLeft.gameObject.SetActive(false);
				buttonRight.gameObject.SetActive(false);
				isButtons=false;
			}
			else if(PlayerPrefs.GetInt("isButtons")==1){
			}
		}
		// Writes a default of 0 so a first launch counts as single player.
		if(!PlayerPrefs.HasKey("isMultiplayer")){
			PlayerPrefs.SetInt("isMultiplayer",0);
		}
		isMultiplayer=PlayerPrefs.GetInt("isMultiplayer");
		// Mode 4 is a duel against one bot, so the saved count is replaced before place and the
		// bot loops use it.
		if(gameMode==4)
			botsCount=1;
		// Preloads the interstitial so the reset and game-over buttons can show it without
		// waiting.
		AdmobAd.Instance().LoadInterstitialAd(true);
		// Nobody is down yet, so the player starts last: with 4 bots, place is 5.
		place=botsCount+1;
		if(!PlayerPrefs.HasKey("carIndex"))
			PlayerPrefs.SetInt("carIndex",0);
		currentVehicleIndex=PlayerPrefs.GetInt("carIndex");
		playerLooseEng.gameObject.SetActive(false);
		playerWinEng.gameObject.SetActive(false);
		secondPlaceEng.gameObject.SetActive(false);
		thirdPlaceEng.gameObject.SetActive(false);
		careerProgress=PlayerPrefs.GetInt("careerProgress");
		careerMode=PlayerPrefs.GetInt("careerMode");
		if(isMultiplayer==0){
			minimapCamera.SetActive(true);
			// The prefab name is built from the saved 0-based car index, so index 2 loads
			// Cars/car3RccPrefab; spawn point 0 is reserved for the player.
			currentVhicle=Instantiate(Resources.Load("Cars/car"+(currentVehicleIndex+1)+"RccPrefab",typeof(GameObject)),playerResps[0].transform.position,playerResps[0].transform.rotation) as GameObject;
			// The player's minimap marker is green, bots are red.
			currentVhicle.GetComponent<CarControl>().marker.GetComponent<Renderer>().material.color=Color.green;
			// The player's car starts heading for the start object as its first waypoint.
			currentVhicle.GetComponent<CarControl>().currentWaypointObject=start;
			currentVhicle.GetComponent<CarControl>().human=true;
			currentVhicle.GetComponent<CarControl>().isButtons=isButtons;
			// Marks the launcher as player-driven and gives it the rocket button to read.
			currentVhicle.GetComponent<CarControl>().rocketLauncher.GetComponent<launcherScript>().isHuman=true;
			currentVhicle.GetComponent<CarControl>().rocketLauncher.GetComponent<launcherScript>().buttonRocket=buttonRocket;
			camera.transform.position=currentVhicle.transform.position;
			camera.GetComponent<CarCameras>().target=currentVhicle.transform;
			camera.transform.position=currentVhicle.transform.position;
			// Only a saved cameraFar key keeps the camera's far clip plane as it is; otherwise it
			// is cut to 200.
			if(PlayerPrefs.HasKey("cameraFar")){

			}
			else{
				camera.GetComponent<Camera>().farClipPlane=200;
			}
			// Modes 0 to 3 field botsCount bots using car prefabs 1 to botsCount, each linked to a
			// scene object named bot1health, bot2health and so on for its health display.
			if(gameMode<4){
				for(int i=0;i<botsCount;i++){
					bots.Add(Instantiate(Resources.Load("Cars/car"+(i+1)+"RccPrefab",typeof(GameObject)),playerResps[i+1].transform.position,playerResps[i+1].transform.rotation) as GameObject);
					bots[i].GetComponent<CarControl>().human=false;
					bots[i].GetComponent<CarControl>().carHealth=GameObject.Find("bot"+(i+1)+"health");
					bots[i].GetComponent<CarControl>().marker.GetComponent<Renderer>().material.color=Color.red;
				}
			}
			else{
				// In the duel the bot's prefab depends on the player's car tier: indices 0 to 3
				// face car4Prefab, 4 to 7 car8Prefab and 8 and up car12Prefab, always at spawn
				// point 2.
				if(currentVehicleIndex<4){
					bots.Add(Instantiate(Resources.Load("Cars/car4Prefab",typeof(GameObject)),playerResps[2].transform.position,playerResps[2].transform.rotation) as GameObject);
				}
				if(currentVehicleIndex<8&&currentVehicleIndex>3){
					bots.Add(Instantiate(Resources.Load("Cars/car8Prefab",typeof(GameObject)),playerResps[2].transform.position,playerResps[2].transform.rotation) as GameObject);
				}
				if(currentVehicleIndex>7){
					bots.Add(Instantiate(Resources.Load("Cars/car12Prefab",typeof(GameObject)),playerResps[2].transform.position,playerResps[2].transform.rotation) as GameObject);
				}
				bots[0].GetComponent<CarControl>().human=false;
				bots[0].GetComponent<CarControl>().carHealth=GameObject.Find("bot"+1+"health");
				bots[0].GetComponent<CarControl>().marker.GetComponent<Renderer>().material.color=Color.red;
			}
			// Each bot's target list gets the player, then every other bot, then the player again,
			// so with 4 bots a list holds 1+3+1 = 5 entries.
			for(int i=0;i<botsCount;i++){
				bots[i].GetComponent<CarControl>().target.Add(currentVhicle);
				for(int k=0;k<botsCount;k++){
					if(i!=k)
					bots[i].GetComponent<CarControl>().target.Add(bots[k]);
				};
				bots[i].GetComponent<CarControl>().target.Add(currentVhicle);
			}
			for(int i=0;i<botsCount;i++){
				if(gameMode==0){
					bots[i].GetComponent<CarControl>().currentWaypoint=0;
					bots[i].GetComponent<CarControl>().randomTargets=false;
				}
				if(gameMode==1){
					bots[i].GetComponent<CarControl>().currentWaypoint=0;
					bots[i].GetComponent<CarControl>().randomTargets=false;
					multiplyDisplay.text=string.Empty;
				}
				if(gameMode==2){
					bots[i].GetComponent<CarControl>().currentWaypoint=0;
					bots[i].GetComponent<CarControl>().randomTargets=false;
				}
				if(gameMode==3){
					bots[i].GetComponent<CarControl>().currentWaypoint=0;
					bots[i].GetComponent<CarControl>().randomTargets=false;
				}
				if(gameMode==4){
					bots[i].GetComponent<CarControl>().currentWaypoint=0;
					bots[i].GetComponent<CarControl>().randomTargets=false;
				}
				// Whatever the mode, each bot ends with a random index into its own target list;
				// Random.Range with ints excludes the upper bound, so 5 targets give 0 to 4.
				bots[i].GetComponent<CarControl>().currentWaypoint=Random.Range(0,bots[i].GetComponent<CarControl>().target.Count);
			}
			// The countdown timestamp is taken here, so the 3, 2, 1 display in OnGUI starts
			// immediately after setup.
			isCountDownStart=true;
			countDownStartTime=Time.time;
		}
		
		// Position copied now and written back with z = -1 further down; GUI elements are layered
		// by their transform z.
		Vector3 v=healthBar.transform.position;
		// pixelInset offsets are relative to each texture's anchor, and all sizes use integer
		// division of the screen size. On 800x480, buttonGo becomes (-200, -120, 400, 240), a
		// centered half-screen rectangle.
		buttonGo.pixelInset=new Rect(-Screen.width/4,-Screen.height/4,Screen.width/2,Screen.height/2);
		// On an 800-wide screen the throttle sits at x = 400-114-26 = 260, y = -240+40 = -200,
		// size 160; brake, rocket and minigun shift further left in steps of Screen.width/7.
		buttonUp.pixelInset=new Rect((Screen.width/2)-(Screen.width/7)-(Screen.width/30),-Screen.height/2+Screen.width/20,Screen.width/5,Screen.width/5);
		buttonDown.pixelInset=new Rect((Screen.width/2)-(Screen.width/7*2)-(Screen.width/30),-Screen.height/2+Screen.width/20,Screen.width/7,Screen.width/7);
		buttonLeft.pixelInset=new Rect(-Screen.width/2+Screen.width/20,-Screen.height/2+Screen.width/20,Screen.width/7,Screen.width/7);
		buttonRight.pixelInset=new Rect((-Screen.width/2)+(Screen.width/20)+Screen.width/7,-Screen.height/2+Screen.width/20,Screen.width/7,Screen.width/7);
		buttonHandBrake.pixelInset=new Rect((Screen.width/2)-(Screen.width/15)-(Screen.width/30),-Screen.height/30,Screen.width/12,Screen.width/12);
		buttonRocket.pixelInset=new Rect((Screen.width/2)-(Screen.width/7*3)-(Screen.width/30),-Screen.height/2+Screen.width/20,Screen.width/12,Screen.width/12);
		buttonMinigun.pixelInset=new Rect((Screen.width/2)-(Screen.width/7*4)-(Screen.width/30),-Screen.height/2+Screen.width/20,Screen.width/12,Screen.width/12);
		// Weapon buttons start hidden; the launcher script receives buttonRocket and can decide on
		// it later.
		buttonRocket.gameObject.SetActive(false);
		buttonMinigun.gameObject.SetActive(false);
		// In multiplayer the driving controls and health bar stay hidden until the StartGame RPC
		// calls ActivateButtons(true).
		if(isMultiplayer==1){
			ActivateButtons(false);
		}
		// Text offsets and font sizes scale with the screen: at a height of 720, the round money
		// and stunt texts get font sizes 72 and 102, laps 48.
		roundMoneyText.pixelOffset=new Vector2(Screen.width/2.5f,Screen.height/4);
		roundMoneyText.fontSize=Screen.height/10;
		roundMoneyText.gameObject.SetActive(false);
		currentMoney.pixelOffset=new Vector2(-Screen.width/4,Screen.height/2.6f);
		currentMoney.fontSize=Screen.height/10;
		lapsCount.pixelOffset=new Vector2(-Screen.width/4,Screen.height/2.8f);
		lapsCount.fontSize=Screen.height/15;
		multiplyDisplay.pixelOffset=new Vector2(-Screen.width/4,Screen.height/3.5f);
		multiplyDisplay.fontSize=Screen.height/15;
		stuntRewardText.pixelOffset=new Vector2(0,0);
		stuntRewardText.fontSize=Screen.height/7;
		stuntRewardText.gameObject.SetActive(false);
		countDownText.pixelOffset=new Vector2(0,Screen.height/5);
		countDownText.fontSize=Screen.height/7;
		// Mode 0 shows money and laps; modes 1 to 3 swap laps for multiplyDisplay (timer, damage
		// percentage or kill count); mode 4 shows only money.
		if(gameMode==0){
			currentMoney.gameObject.SetActive(true);
			multiplyDisplay.gameObject.SetActive(false);
		}
		else if(gameMode==1){
			currentMoney.gameObject.SetActive(true);
			multiplyDisplay.gameObject.SetActive(true);
			lapsCount.gameObject.SetActive(false);
		}
		else if(gameMode==2){
			currentMoney.gameObject.SetActive(true);
			multiplyDisplay.gameObject.SetActive(true);
			lapsCount.gameObject.SetActive(false);
		}
		else if(gameMode==3){
			currentMoney.gameObject.SetActive(true);
			multiplyDisplay.gameObject.SetActive(true);
			lapsCount.gameObject.SetActive(false);
		}
		else if(gameMode==4){
			currentMoney.gameObject.SetActive(true);
			multiplyDisplay.gameObject.SetActive(false);
			lapsCount.gameObject.SetActive(false);
		}
		v.z=-1;
		healthBar.transform.position=v;
		healthBar.pixelInset=new Rect(Screen.width/50,(Screen.height/2)-(Screen.height/4.9f),Screen.width/3,Screen.width/20);
		// The damage overlay starts at width 0 and is widened in FixedUpdate as the car loses hit
		// points.
		healthBarColor.pixelInset=new Rect(Screen.width/50,(Screen.height/2)-(Screen.height/4.9f),0,Screen.width/30);
		pausedMenu.pixelInset=new Rect(Screen.width/2,Screen.height/2,0,0);
		// Outside career mode, the money counter is hidden whatever the gameMode branch chose.
		if(careerMode==0){
			currentMoney.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Steering buttons show only when both active and the saved isButtons setting allow it, so
	/// deactivating hides them and reactivating respects the setting.
	/// </summary>
	private void ActivateButtons(bool active){
		buttonUp.gameObject.SetActive(active);
		buttonDown.gameObject.SetActive(active);
		buttonLeft.gameObject.SetActive(active&&isButtons);
		buttonRight.gameObject.SetActive(active&&isButtons);
		buttonHandBrake.gameObject.SetActive(active);
		healthBar.gameObject.SetActive(active);
		healthBarColor.gameObject.SetActive(active);
	}

	/// <summary>
	/// Sends StartCountDown to every peer, the sender included, so all players start the countdown
	/// from the same call.
	/// </summary>
	public void StartGameNet(){
		GetComponent<NetworkView>().RPC("StartCountDown",RPCMode.All);
	}

	[RPC]
	private void StartCountDown(){
		isCountDownStart=true;
		countDownStartTime=Time.time;
		currentVhicle.GetComponent<CarControl>().isCountDownStart=true;
	}

	[RPC]
	private void playersCount(int count){
		if(Network.isServer){
			connectedPlayers+=count;
		}
	}

	[RPC]
	private void StartGame(){
		ActivateButtons(true);
		isGameStart=true;
		currentVhicle.GetComponent<CarControl>().isGameStart=true;
		currentVhicle.GetComponent<CarControl>().throttleButton=buttonUp;
		currentVhicle.GetComponent<CarControl>().brakeButton=buttonDown;
		currentVhicle.GetComponent<CarControl>().leftButton=buttonLeft;
		currentVhicle.GetComponent<CarControl>().rightButton=buttonRight;
		currentVhicle.GetComponent<CarControl>().handbrakeButton=buttonHandBrake;
	}

	[RPC]
	private void SetLevel(int level){
		CreatePlayer();
		minimapCamera.SetActive(true);
	}

	/// <summary>
	/// A client announces itself so the server's player count goes up.
	/// </summary>
	private void OnConnectedToServer(){
		GetComponent<NetworkView>().RPC("playersCount",RPCMode.All,1);
	}

	/// <summary>
	/// Runs on the host after InitializeServer succeeds. SetLevel is sent with AllBuffered so it is
	/// replayed to later clients, then the host counts itself as a player.
	/// </summary>
	void OnServerInitialized(){
		isServer=true;
		GetComponent<NetworkView>().RPC("SetLevel",RPCMode.AllBuffered,locationIndex);
		GetComponent<NetworkView>().RPC("playersCount",RPCMode.All,1);
	}
	
	/// <summary>
	/// Spawns this peer's car over the network in group 1. The host uses spawn point 0 and a client
	/// uses clientRespNumber, which a host-list join sets to that host's connected-player count; a
	/// direct connect leaves it at its current value.
	/// </summary>
	void CreatePlayer(){
		connected=true;
		// The scene camera and its listener are switched off while a networked car exists;
		// OnDisconnectedFromServer switches them back on.
		camera.GetComponent<Camera>().enabled=false;
		camera.gameObject.GetComponent<AudioListener>().enabled=false;
		if(isServer){
			currentVhicle=Network.Instantiate(Resources.Load("Cars/car"+(currentVehicleIndex+1)+"RccPrefab"),playerResps[0].transform.position,playerResps[0].transform.rotation,1) as GameObject;
			currentVhicle.GetComponent<CarControl>().isServer=true;
		}
		else{
			currentVhicle=Network.Instantiate(Resources.Load("Cars/car"+(currentVehicleIndex+1)+"RccPrefab"),playerResps[clientRespNumber].transform.position,playerResps[clientRespNumber].transform.rotation,1) as GameObject;
		}
		currentVhicle.GetComponent<CarControl>().human=true;
		currentVhicle.GetComponent<CarControl>().isButtons=isButtons;
		currentVhicle.GetComponent<CarControl>().rocketLauncher.GetComponent<launcherScript>().isHuman=true;
		currentVhicle.GetComponent<CarControl>().rocketLauncher.GetComponent<launcherScript>().buttonRocket=buttonRocket;
		currentVhicle.GetComponent<CarControl>().marker.GetComponent<Renderer>().material.color=Color.green;
		serverRespNumber++;
	}
	/// <summary>
	/// After a lost connection the scene camera is restored and the scene is reloaded, which
	/// rebuilds it from Start.
	/// </summary>
	void OnDisconnectedFromServer(NetworkDisconnection info) {
		connected=false;
		camera.GetComponent<Camera>().enabled=true;
		camera.gameObject.GetComponent<AudioListener>().enabled=true;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Clears the buffered RPCs and network objects of the player who left, then lowers the player
	/// count on every peer.
	/// </summary>
	void OnPlayerDisconnected(NetworkPlayer pl) {
		Network.RemoveRPCs(pl);
		Network.DestroyPlayerObjects(pl);
		GetComponent<NetworkView>().RPC("playersCount",RPCMode.All,-1);
	}

	private void disableRewardMessages(){

	}
	
	/// <summary>
	/// The minimap camera follows the local car 100 units above it, pitched 90 degrees to look
	/// straight down and turned with the car's yaw; the connected branch covers multiplayer and the
	/// isMultiplayer check covers single player.
	/// </summary>
	void Update () {	
		if(connected){
			minimapCamera.transform.position=new Vector3(currentVhicle.transform.position.x,currentVhicle.transform.position.y+100,currentVhicle.transform.position.z);
			minimapCamera.transform.rotation=Quaternion.Euler(90,currentVhicle.transform.eulerAngles.y,currentVhicle.transform.rotation.z);
		}
		getCarAlife();
		startFinish();
		enableControls();
		countDown();

		if(isMultiplayer==0){
			minimapCamera.transform.position=new Vector3(currentVhicle.transform.position.x,currentVhicle.transform.position.y+100,currentVhicle.transform.position.z);
			minimapCamera.transform.rotation=Quaternion.Euler(90,currentVhicle.transform.eulerAngles.y,currentVhicle.transform.rotation.z);
		}
	}

	private void countDown(){
	}

	/// <summary>
	/// Runs every Update, so while isEnableControls is false all touch controls are hidden again
	/// each frame, overriding any call that showed them.
	/// </summary>
	private void enableControls(){
		if(!isEnableControls){
			buttonGo.gameObject.SetActive(false);
			buttonUp.gameObject.SetActive(false);
			buttonDown.gameObject.SetActive(false);
			buttonLeft.gameObject.SetActive(false);
			buttonRight.gameObject.SetActive(false);
			buttonHandBrake.gameObject.SetActive(false);
			buttonMinigun.gameObject.SetActive(false);
			buttonRocket.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Pays stuntReward into playerMoney only while the reward text is still hidden, then shows it,
	/// so the payout happens once per reward display; controls are disabled at the same time.
	/// </summary>
	private void displayStutntPoints(){
		if(isPointTriggerTouch){
			isEnableControls=false;
			stuntRewardText.text="Reward: "+stuntReward.ToString()+"$";
			if(!stuntRewardText.gameObject.activeSelf)
				PlayerPrefs.SetInt("playerMoney",PlayerPrefs.GetInt("playerMoney")+stuntReward);
			stuntRewardText.gameObject.SetActive(true);
		}
	}
	
	private void displayPlace(){

	}
	
	/// <summary>
	/// Runs the per-tick match rules. The health overlay width is
	/// (Screen.width/3.2)*(1000-hitPoints)/1000: on a 1280-wide screen with 250 hit points left, it
	/// is 400*750/1000 = 300 pixels.
	/// </summary>
	void FixedUpdate () {
		disableRewardMessages();
		if(connected){
			healthBarColor.pixelInset=new Rect(Screen.width/35,(Screen.height/2)-(Screen.height/5.2f),(Screen.width/3.2f)*(1000-currentVhicle.GetComponent<CarControl>().hitPoints)/1000,Screen.width/30);
		}
		if(isMultiplayer==0){
			healthBarColor.pixelInset=new Rect(Screen.width/35,(Screen.height/2)-(Screen.height/5.2f),(Screen.width/3.2f)*(1000-currentVhicle.GetComponent<CarControl>().hitPoints)/1000,Screen.width/30);
			// Recounted from scratch each tick: with 4 bots of which 2 are dead, place is 5-2 = 3.
			place=botsCount+1;
			if(!isGameOver){
				for(int i=0;i<botsCount;i++){
					if(!bots[i].GetComponent<CarControl>().isAlife){
						place--;
					}
				}
			}
			if(!isGameOver){
				// In mode 0 the match ends as soon as the player's car is no longer alive; every
				// place value leads to the same game over.
				if(!currentVhicle.GetComponent<CarControl>().isAlife&&gameMode==0){
					if(place>3){
						isGameOver=true;
						isEnableControls=false;
					}
					if(place==3){
						isGameOver=true;
						isEnableControls=false;
					}
					if(place==2){
						isGameOver=true;
						isEnableControls=false;
					}
					if(place==1){
						isGameOver=true;
						isEnableControls=false;
					}
				}
				if(gameMode==1){
					// Mode 1 is survival: after the first 4 seconds the timer reads 100-t+4, so at
					// t = 54 it shows 50.
					if(Time.timeSinceLevelLoad>4){
						timeFromStart=100-Time.timeSinceLevelLoad+4;
						multiplyDisplay.text=Mathf.Round(timeFromStart).ToString();
						// Surviving until the timer reaches 0 wins: in career mode it pays 150
						// plus the round's money and advances careerProgress by 1.
						if(timeFromStart<=0&&currentVhicle.GetComponent<CarControl>().isAlife){
							if(isEnglish==0){
								playerWin.pixelInset=new Rect(-Screen.width/4,-Screen.height/4,Screen.width/2,Screen.height/2);
								playerWin.gameObject.SetActive(true);
							}
							if(isEnglish==1){
								playerWinEng.pixelInset=new Rect(-Screen.width/4,-Screen.height/4,Screen.width/2,Screen.height/2);
								playerWinEng.gameObject.SetActive(true);
							}
							if(careerMode==1){
								PlayerPrefs.SetInt("playerMoney",PlayerPrefs.GetInt("playerMoney")+150);
								PlayerPrefs.SetInt("playerMoney",PlayerPrefs.GetInt("playerMoney")+currentVhicle.GetComponent<CarControl>().roundMoney);
								roundMoneyText.text="Bonus: +"+currentVhicle.GetComponent<CarControl>().roundMoney.ToString()+"$";
								roundMoneyText.gameObject.SetActive(true);
								PlayerPrefs.SetInt("careerProgress",PlayerPrefs.GetInt("careerProgress")+1);
							}
							isGameOver=true;
							buttonGo.gameObject.SetActive(false);
							buttonUp.gameObject.SetActive(false);
							buttonDown.gameObject.SetActive(false);
							buttonLeft.gameObject.SetActive(false);
							buttonRight.gameObject.SetActive(false);
						}
						// Losing the car before the timer runs out is a loss; career mode still
						// pays the round's money, without the bonus or progress.
						if(timeFromStart>0&&!currentVhicle.GetComponent<CarControl>().isAlife){
							if(isEnglish==0){
								playerLoose.pixelInset=new Rect(-Screen.width/4,-Screen.height/4,Screen.width/2,Screen.height/2);
								playerLoose.gameObject.SetActive(true);
							}
							if(isEnglish==1){
								playerLooseEng.pixelInset=new Rect(-Screen.width/4,-Screen.height/4,Screen.width/2,Screen.height/2);
								playerLooseEng.gameObject.SetActive(true);
							}
							if(careerMode==1){
								PlayerPrefs.SetInt("playerMoney",PlayerPrefs.GetInt("playerMoney")+currentVhicle.GetComponent<CarControl>().roundMoney);
								roundMoneyText.text="Bonus: +"+currentVhicle.GetComponent<CarControl>().roundMoney.ToString()+"$";
								roundMoneyText.gameObject.SetActive(true);
							}
							isGameOver=true;
							isEnableControls=false;
						}
					}
				}
				if(gameMode==2){
					// Mode 2 ends when the player dies or every bot is down; it counts as a win
					// only if totalAppliedDamage exceeds 2000. The HUD shows that value divided by
					// 10 as a percentage, so the mark is 200%.
					if(!currentVhicle.GetComponent<CarControl>().isAlife||place==1){
						if(currentVhicle.GetComponent<CarControl>().totalAppliedDamage>2000){
							if(isEnglish==0){
								playerWin.pixelInset=new Rect(-Screen.width/4,-Screen.height/4,Screen.width/2,Screen.height/2);
								playerWin.gameObject.SetActive(true);
							}
							if(isEnglish==1){
								playerWinEng.pixelInset=new Rect(-Screen.width/4,-Screen.height/4,Screen.width/2,Screen.height/2);
								playerWinEng.gameObject.SetActive(true);
							}
							// A career win pays 150 plus round money, adds 5 to playerScore and
							// advances careerProgress; modes 3 and 4 use the same payout.
							if(careerMode==1){
								PlayerPrefs.SetInt("playerMoney",PlayerPrefs.GetInt("playerMoney")+150);
								PlayerPrefs.SetInt("playerMoney",PlayerPrefs.GetInt("playerMoney")+currentVhicle.GetComponent<CarControl>().roundMoney);
								PlayerPrefs.SetInt("playerScore",PlayerPrefs.GetInt("playerScore")+5);
								roundMoneyText.text="Bonus: +"+currentVhicle.GetComponent<CarControl>().roundMoney.ToString()+"$";
								roundMoneyText.gameObject.SetActive(true);
								PlayerPrefs.SetInt("careerProgress",PlayerPrefs.GetInt("careerProgress")+1);
							}
							isGameOver=true;
							isEnableControls=false;
						}
						else{
							if(isEnglish==0){
								playerLoose.pixelInset=new Rect(-Screen.width/4,-Screen.height/4,Screen.width/2,Screen.height/2);
								playerLoose.gameObject.SetActive(true);
							}
							if(isEnglish==1){
								playerLooseEng.pixelInset=new Rect(-Screen.width/4,-Screen.height/4,Screen.width/2,Screen.height/2);
								playerLooseEng.gameObject.SetActive(true);
							}
							if(careerMode==1){
								PlayerPrefs.SetInt("playerMoney",PlayerPrefs.GetInt("playerMoney")+currentVhicle.GetComponent<CarControl>().roundMoney);
								roundMoneyText.text="Bonus: +"+currentVhicle.GetComponent<CarControl>().roundMoney.ToString()+"$";
								roundMoneyText.gameObject.SetActive(true);
							}
							isGameOver=true;
							isEnableControls=false;
						}
					}
				}
				if(gameMode==3){
					// Mode 3 ends the same way as mode 2 but needs more than one kill, that is at
					// least 2, matching the Killed n/2 display.
					if(!currentVhicle.GetComponent<CarControl>().isAlife||place==1){
						if(currentVhicle.GetComponent<CarControl>().killedEnemies>1){
							if(isEnglish==0){
								playerWin.pixelInset=new Rect(-Screen.width/4,-Screen.height/4,Screen.width/2,Screen.height/2);
								playerWin.gameObject.SetActive(true);
							}
							if(isEnglish==1){
								playerWinEng.pixelInset=new Rect(-Screen.width/4,-Screen.height/4,Screen.width/2,Screen.height/2);
								playerWinEng.gameObject.SetActive(true);
							}
							if(careerMode==1){
								PlayerPrefs.SetInt("playerMoney",PlayerPrefs.GetInt("playerMoney")+150);
								PlayerPrefs.SetInt("playerMoney",PlayerPrefs.GetInt("playerMoney")+currentVhicle.GetComponent<CarControl>().roundMoney);
								PlayerPrefs.SetInt("playerScore",PlayerPrefs.GetInt("playerScore")+5);
								roundMoneyText.text="Bonus: +"+currentVhicle.GetComponent<CarControl>().roundMoney.ToString()+"$";
								roundMoneyText.gameObject.SetActive(true);
								PlayerPrefs.SetInt("careerProgress",PlayerPrefs.GetInt("careerProgress")+1);
							}
							isGameOver=true;
							isEnableControls=false;
						}
						else{
							if(isEnglish==0){
								playerLoose.pixelInset=new Rect(-Screen.width/4,-Screen.height/4,Screen.width/2,Screen.height/2);
								playerLoose.gameObject.SetActive(true);
							}
							if(isEnglish==1){
								playerLooseEng.pixelInset=new Rect(-Screen.width/4,-Screen.height/4,Screen.width/2,Screen.height/2);
								playerLooseEng.gameObject.SetActive(true);
							}
							if(careerMode==1){
								PlayerPrefs.SetInt("playerMoney",PlayerPrefs.GetInt("playerMoney")+currentVhicle.GetComponent<CarControl>().roundMoney);
								roundMoneyText.text="Bonus: +"+currentVhicle.GetComponent<CarControl>().roundMoney.ToString()+"$";
								roundMoneyText.gameObject.SetActive(true);
							}
							isGameOver=true;
							isEnableControls=false;
						}
					}
				}
				if(gameMode==4){
					// Mode 4 is the duel: the player wins only if the single bot is down (place 1)
					// and loses if the player's car dies first.
					if(!currentVhicle.GetComponent<CarControl>().isAlife||place==1){
						if(place==1){
							if(isEnglish==0){
								playerWin.pixelInset=new Rect(-Screen.width/4,-Screen.height/4,Screen.width/2,Screen.height/2);
								playerWin.gameObject.SetActive(true);
							}
							if(isEnglish==1){
								playerWinEng.pixelInset=new Rect(-Screen.width/4,-Screen.height/4,Screen.width/2,Screen.height/2);
								playerWinEng.gameObject.SetActive(true);
							}
							if(careerMode==1){
								PlayerPrefs.SetInt("playerMoney",PlayerPrefs.GetInt("playerMoney")+150);
								PlayerPrefs.SetInt("playerMoney",PlayerPrefs.GetInt("playerMoney")+currentVhicle.GetComponent<CarControl>().roundMoney);
								PlayerPrefs.SetInt("playerScore",PlayerPrefs.GetInt("playerScore")+5);
								roundMoneyText.text="Bonus: +"+currentVhicle.GetComponent<CarControl>().roundMoney.ToString()+"$";
								roundMoneyText.gameObject.SetActive(true);
								PlayerPrefs.SetInt("careerProgress",PlayerPrefs.GetInt("careerProgress")+1);
							}
							isGameOver=true;
							isEnableControls=false;
						}
						else{
							if(isEnglish==0){
								playerLoose.pixelInset=new Rect(-Screen.width/4,-Screen.height/4,Screen.width/2,Screen.height/2);
								playerLoose.gameObject.SetActive(true);
							}
							if(isEnglish==1){
								playerLooseEng.pixelInset=new Rect(-Screen.width/4,-Screen.height/4,Screen.width/2,Screen.height/2);
								playerLooseEng.gameObject.SetActive(true);
							}
							if(careerMode==1){
								PlayerPrefs.SetInt("playerMoney",PlayerPrefs.GetInt("playerMoney")+currentVhicle.GetComponent<CarControl>().roundMoney);
								roundMoneyText.text="Bonus: +"+currentVhicle.GetComponent<CarControl>().roundMoney.ToString()+"$";
								roundMoneyText.gameObject.SetActive(true);
							}
							isGameOver=true;
							isEnableControls=false;
						}
					}
				}
			}
		}
	}
	
	void startFinish(){

	}

	
	/// <summary>
	/// Scales immediate-mode GUI from a 480x320 design space to the real screen: at 960x640 the
	/// scale is (2, 2), so every Rect in OnGUI is given in 480x320 coordinates.
	/// </summary>
	void AutoResize(float screenWidth, float screenHeight)
	{
		Vector3 scale = new Vector3(Screen.width / screenWidth, Screen.height / screenHeight, 1);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
	}
	
	
	/// <summary>
	/// Draws the reset and pause buttons, the countdown, the pause and game-over dialogs and the
	/// HUD text in single player, or the lobby and networked countdown in multiplayer.
	/// </summary>
	void OnGUI(){	
		AutoResize(480,320);
		// Reset is offered only during play and at most once per second. It shows an interstitial,
		// lifts the car 3 units, keeps only its yaw and zeroes both velocities.
		if(!isGameOver&&!isPointTriggerTouch&&Time.time>resetTimeout+1f&&isGameStart){
			if (GUI.Button(new Rect(10, 129, 40, 40), string.Empty,buttonReset)) {
				AdmobAd.Instance().ShowInterstitialAd();
				currentVhicle.transform.position=new Vector3(currentVhicle.transform.position.x,currentVhicle.transform.position.y+3,currentVhicle.transform.position.z);
				currentVhicle.transform.eulerAngles=new Vector3(0,currentVhicle.transform.eulerAngles.y,0);
				currentVhicle.GetComponent<Rigidbody>().angularVelocity=Vector3.zero;
				currentVhicle.GetComponent<Rigidbody>().velocity=Vector3.zero;
				resetTimeout=Time.time;
			}
		}
		if(!isGameOver&&!isPointTriggerTouch&&isGameStart){
			if (GUI.Button(new Rect(430, 37, 40, 40), string.Empty,buttonPause)) {
				// Unpausing must restore timeScale here, because the pause dialog sets it to 0 on
				// every GUI pass.
				isPaused = !isPaused;
				pausedMenu.gameObject.SetActive(isPaused);
				if(Time.timeScale==0){
					Time.timeScale=1;
				}
			}
		}
		if(isMultiplayer==0){
			// Each window is one second after countDownStartTime: 3, 2, 1, then GO. During the GO
			// second, every GUI pass enables the buttons and releases the player and all bots, and
			// after 4 seconds the countdown stops.
			if(isCountDownStart){
				if(Time.time>countDownStartTime&&Time.time<countDownStartTime+1){
					GUI.Label(new Rect(160, 120, 160, 20), "3", countDownStyle);
				}
				if(Time.time>countDownStartTime+1&&Time.time<countDownStartTime+2){
					GUI.Label(new Rect(160, 120, 160, 20), "2", countDownStyle);
				}
				if(Time.time>countDownStartTime+2&&Time.time<countDownStartTime+3){
					GUI.Label(new Rect(160, 120, 160, 20), "1", countDownStyle);
				}
				if(Time.time>countDownStartTime+3&&Time.time<countDownStartTime+4){
					GUI.Label(new Rect(160, 120, 160, 20), "GO!!!", countDownStyle);
					ActivateButtons(true);
					isGameStart=true;
					currentVhicle.GetComponent<CarControl>().isGameStart=true;
					currentVhicle.GetComponent<CarControl>().throttleButton=buttonUp;
					currentVhicle.GetComponent<CarControl>().brakeButton=buttonDown;
					currentVhicle.GetComponent<CarControl>().leftButton=buttonLeft;
					currentVhicle.GetComponent<CarControl>().rightButton=buttonRight;
					currentVhicle.GetComponent<CarControl>().handbrakeButton=buttonHandBrake;
					for(int i=0;i<botsCount;i++){
						bots[i].GetComponent<CarControl>().isGameStart=true;
					}
				}
				if(Time.time>countDownStartTime+4){
					isCountDownStart=false;
				}
			}
			if (isPaused){
				GUI.Box(new Rect(120, 80, 240, 160),string.Empty);
				GUI.Label(new Rect(200, 110, 80, 40), pauseText [language], pauseStyle);
				Time.timeScale=0;
				if (GUI.Button(new Rect(130, 190, 100, 40), restartText [language],buttons)) {
					// Leaving through restart or garage first adds the StuntDetect score, rounded
					// to an int, to the saved playerMoney and restores timeScale, since the next
					// scene would otherwise start frozen.
					PlayerPrefs.SetInt("playerMoney",Mathf.RoundToInt(PlayerPrefs.GetInt("playerMoney")+currentVhicle.GetComponent<StuntDetect>().score));   
					Time.timeScale = 1;
					isPaused = false;
					Application.LoadLevel("loading");	
				}
				if(GUI.Button(new Rect(250,190,100,40),garageText[language],buttons)){
					PlayerPrefs.SetInt("playerMoney",Mathf.RoundToInt(PlayerPrefs.GetInt("playerMoney")+currentVhicle.GetComponent<StuntDetect>().score));   
					Time.timeScale = 1;
					isPaused = false;
					Application.LoadLevel("garage");	
				}
			}
			// GAME OVER -------------------------------------------------------------
			if (isGameOver) {
				// Tells the camera and the car that the match is over and locks the controls, then
				// offers restart or garage, each with an interstitial.
				camera.GetComponent<CarCameras>().isGameOver=true;
				currentVhicle.GetComponent<CarControl>().isGameOver=true;
				buttonHandBrake.gameObject.SetActive(false);
				isEnableControls=false;
				GUI.Box(new Rect(120, 80, 240, 160),string.Empty);
				GUI.Label(new Rect(190, 110, 100, 40), gameOverText[language], pauseStyle);
				if (GUI.Button(new Rect(130, 190, 100, 40), restartText [language],buttons)) {
					PlayerPrefs.SetInt("playerMoney",Mathf.RoundToInt(PlayerPrefs.GetInt("playerMoney")+currentVhicle.GetComponent<StuntDetect>().score));   
					Time.timeScale = 1;
					AdmobAd.Instance().ShowInterstitialAd();
					Application.LoadLevel("loading");
				}
				if(GUI.Button(new Rect(250,190,100,40),garageText[language],buttons)){
					PlayerPrefs.SetInt("playerMoney",Mathf.RoundToInt(PlayerPrefs.GetInt("playerMoney")+currentVhicle.GetComponent<StuntDetect>().score));   
					Time.timeScale = 1;
					AdmobAd.Instance().ShowInterstitialAd();
					Application.LoadLevel("garage");	
				}
			}
			// HUD text is refreshed on every GUI pass from the car: money always, damage
			// percentage in mode 2 and kills out of 2 in mode 3.
			currentMoney.text=currentVhicle.GetComponent<CarControl>().roundMoney.ToString()+"$";
			if(gameMode==2){
				multiplyDisplay.text=Mathf.Round(currentVhicle.GetComponent<CarControl>().totalAppliedDamage/10).ToString()+"%";
			}
			if(gameMode==3){
				multiplyDisplay.text="Killed: "+currentVhicle.GetComponent<CarControl>().killedEnemies.ToString()+"/2";
			}
		}
		if(isMultiplayer==1){
			if(isMultiplayer==1){
				if (connected) {
					// Connection menu toggled through _visible: shows the peer count and lets the
					// player disconnect with a 200 ms timeout or quit.
					if(_visible){
						GUI.Label( new Rect((480 - 120) / 2, 320 / 2 - 35, 120, 30), "Connected: " + Network.connections.Length);
						if (GUI.Button(new Rect((480 - 100) / 2, 320 / 2, 100, 30), "disconnect")) {
							Network.Disconnect(200);
						}
						if(GUI.Button(new Rect((480-100)/2,320/2+35,100,30),"Exit")){
							Application.Quit();
						}
					}
					// Only the host sees the waiting-player count, and only before the countdown
					// and the game have started.
					if(!_visible&&!isGameStart&&Network.isServer&&!isCountDownStart){
						GUI.Label(new Rect(140,50,200,30),"Connected players: "+connectedPlayers.ToString(),textStyle);
					}
					if (isPaused){
						GUI.Box(new Rect(120, 80, 240, 160),string.Empty);
						GUI.Label(new Rect(200, 110, 80, 40), pauseText [language], pauseStyle);
						Time.timeScale=0;
						if (GUI.Button(new Rect(130, 190, 100, 40), restartText [language],buttons)) {
							PlayerPrefs.SetInt("playerMoney",Mathf.RoundToInt(PlayerPrefs.GetInt("playerMoney")+currentVhicle.GetComponent<StuntDetect>().score));   
							Time.timeScale = 1;
							isPaused = false;
							Application.LoadLevel("loading");	
						}
						if(GUI.Button(new Rect(250,190,100,40),garageText[language],buttons)){
							PlayerPrefs.SetInt("playerMoney",Mathf.RoundToInt(PlayerPrefs.GetInt("playerMoney")+currentVhicle.GetComponent<StuntDetect>().score));   
							Time.timeScale = 1;
							isPaused = false;
							Application.LoadLevel("garage");	
						}
					}
					if(isCountDownStart){
						if(Time.time>countDownStartTime&&Time.time<countDownStartTime+1){
							GUI.Label(new Rect(160, 120, 160, 20), "3", countDownStyle);
						}
						if(Time.time>countDownStartTime+1&&Time.time<countDownStartTime+2){
							GUI.Label(new Rect(160, 120, 160, 20), "2", countDownStyle);
						}
						if(Time.time>countDownStartTime+2&&Time.time<countDownStartTime+3){
							GUI.Label(new Rect(160, 120, 160, 20), "1", countDownStyle);
						}
						// During the GO second, each counting peer sends StartGame to all peers on
						// every GUI pass, so each car's controls are unlocked from this window.
						if(Time.time>countDownStartTime+3&&Time.time<countDownStartTime+4){
							GUI.Label(new Rect(160, 120, 160, 20), "GO!!!", countDownStyle);
							GetComponent<NetworkView>().RPC("StartGame",RPCMode.All);
						}
						if(Time.time>countDownStartTime+4){
							isCountDownStart=false;
						}
					}
				}else{
					// The lobby asks the master server for the host list at most every 2 seconds;
					// PollHostList below reads whatever list has arrived so far.
					if(Time.time>lastHostListRequestTime+2){
						MasterServer.RequestHostList("tricks5multi");
						lastHostListRequestTime=Time.time;
					}
					GUI.Box(new Rect(10, 10, 460, 80),string.Empty);
					GUI.Label(new Rect(160,20,160,20),"Create Game",textStyle);
					GUI.Label(new Rect(20,50,60,20),"Name",textStyle);
					serverName=GUI.TextField(new Rect(110,50,240,25),serverName);
					if(GUI.Button(new Rect(370,50,80,25),"Create",buttons)){
						// An empty name falls back to MyServer. The host allows 5 connections
						// without NAT punchthrough and registers with a comment naming the
						// selected track, so locationIndex 0 shows track1; a port that is not a
						// number makes int.Parse throw.
						if(serverName==string.Empty){
							serverName="MyServer";
						}
						Network.InitializeServer(5, int.Parse(port), false);
						MasterServer.RegisterHost("tricks5multi", serverName,"track"+(locationIndex+1));
					}
					
					GUI.Box(new Rect(10, 100, 460, 80),string.Empty);
					GUI.Label(new Rect(160,110,160,20),"Direct Connect",textStyle);
					GUI.Label(new Rect(20,140,80,20),"Address",textStyle);
					ip=GUI.TextField(new Rect(110,140,100,25),ip);
					GUI.Label(new Rect(230,140,40,20),"Port",textStyle);
					port=GUI.TextField(new Rect(290,140,60,25),port);
					// Direct connect uses the typed address and port without setting
					// clientRespNumber.
					if(GUI.Button(new Rect(370,140,80,25),"Connect",buttons)){
						Network.Connect(ip,int.Parse(port));
					}
					GUI.Box(new Rect(10, 190, 460, 120),string.Empty);
					GUI.Label(new Rect(160,200,160,20),"Join server",textStyle);
					scrollPosition=GUI.BeginScrollView(new Rect(15,220,450,85),scrollPosition,new Rect(0,0,450,85));
					HostData[] data = MasterServer.PollHostList();
					
					// One row per registered host: name, player count out of the limit, every
					// address with the port, and the track comment. Connecting from a row records
					// that host's player count as this client's spawn index before connecting.
					foreach (var element in data)
					{
						GUILayout.BeginHorizontal();
						var name = element.gameName + " " + element.connectedPlayers + " / " + element.playerLimit;
						GUILayout.Label(name);
						GUILayout.Space(5);
						string hostInfo = "[";
						foreach (var host in element.ip)
							hostInfo = hostInfo + host + ":" + element.port + " ";
						hostInfo = hostInfo + "]";
						GUILayout.Label(hostInfo);
						GUILayout.Space(5);
						GUILayout.Label(element.comment);
						GUILayout.Space(5);
						GUILayout.FlexibleSpace();
						if(GUILayout.Button("Connect")){
							clientRespNumber=element.connectedPlayers;
							Network.Connect(element);
						}
						GUILayout.EndHorizontal();
					}
					GUI.EndScrollView();
					if(GUI.Button(new Rect(10,285,80,25),"Back",buttons)){
						Application.LoadLevel("garage");
					}
				}
			}
		}
	}
	public void getCarAlife(){

	}
}
