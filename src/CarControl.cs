using System.Collections.Generic;
using UnityEngine;


public class CarControl : MonoBehaviour
{
	
	private VehicleParent vp;
	public int carIndex;
	public bool human;
	public GameObject sparks;
	public GameObject camera;
	public float sqrVelx;
	public float sqrvelz;
	public float inputSteer;
	public float inputTorque;
	public Vector2 Acc;
	public Transform COM;
	public Transform PoV;
	public int currentWaypoint = 0;
	public GameObject currentWaypointObject;
	/// <summary>
	/// Static, so every CarControl shares this one value. A car reads its own result only where it
	/// wrote the value earlier in the same call.
	/// </summary>
	public static Vector3 RelativeWaypointPosition;
	public int lap = 0;
	public Vector3 contPointCoord;
	public GameObject fire;
	public GameObject smoke;
	public bool isPaused;
	public Vector3 point;
	public bool isStop;
	public bool isRear;
	public float stopTime;
	private float rearTime;
	public bool isCameraShaking;
	public float startCameraShakingTime;
	public bool isPlayerTarget;
	public GUITexture fivePoints;
	public int roundMoney;
	private int gameMode;
	public int careerMode;
	public GameObject carHealth;
	public GameObject marker;
	public float waypointDistance;
	public float resultTelemetria;


	public GameObject compas;
	public GameObject wrongWayText;
	public bool randomTargets = true;
	public List<GameObject> target = new List<GameObject>();
	
	
	
	public bool isGameOver;
	public bool isGameStart;
	
	/// <summary>
	/// Capped at 1000 by the health bonus; -1 marks a destroyed car.
	/// </summary>
	public float hitPoints = 1000f;
	public bool isAlife = true;
	public float lastReceivedDamage;
	public float lastAppliedDamage;
	public float totalAppliedDamage;
	public float stopCount = 3f;
	public float rearCount = 3f;
	public int killedEnemies;
	public GameObject rocketLauncher;
	
	public GameObject deathExplosion;
	public GameObject[] explodeMeshes;
	private float explosionTime;
	public float cameraShakingTime = 1f;
	
	
	/// <summary>
	/// Far in the future so the wrong-way test cannot pass before the first correct checkpoint sets
	/// it.
	/// </summary>
	public float waypointTime = 100000000000f;
	
	public  GUITexture throttleButton;
	public  GUITexture brakeButton;
	public  GUITexture leftButton;
	public  GUITexture rightButton;
	public  GUITexture handbrakeButton;
	
	// Mobile controls
	public float steerInput;
	public float throttleInput;
	public float brakeInput;
	public bool centerSteer = false;
	public float handBrake;
	
	public bool isButtons = true;
	
	public float alphaButtonDown = 0.2f;
	public float alphaButtonReleased = 0.3f;
	
	
  public bool isServer;
  
  private float lastSynchronizationTime;
  private float syncDelay;
  private float syncTime;
  private Vector3 syncStartPosition = Vector3.zero;
  private Vector3 syncEndPosition = Vector3.zero;

  private Quaternion rot;
  
  public GameObject mainObject;
  
  public GUITexture healthBar;
  public GUITexture healthBarColor = new GUITexture();
  public GUITexture buttonPause;
  
  public bool isCountDownStart;
  
  public int isMultiplayer;
   
  public GUIStyle buttons;
  public GUIStyle messageStyle;
  
  
  public AudioClip rewardClip;

  public GUIStyle scoreStyle;
  
  public string levelName;
  
	private void Awake() 
	{
		
		// A missing key means single player.
		if(!PlayerPrefs.HasKey("isMultiplayer"))
		PlayerPrefs.SetInt("isMultiplayer", 0);
		
		isMultiplayer = PlayerPrefs.GetInt("isMultiplayer");
		
		Screen.sleepTimeout = 0;
		
		// Placeholder so checkpoint comparisons have an object; no checkpoint equals it, so none
		// counts until a real checkpoint is assigned.
		currentWaypointObject = new GameObject();
		
		careerMode = PlayerPrefs.GetInt("careerMode");
		
		camera = GameObject.Find("camera");
		
		gameMode = PlayerPrefs.GetInt("gameMode");
		
		mainObject = GameObject.Find("mainSceneObject");
		
		
	}

	private void Start()
	{
		
		 vp = GetComponent<VehicleParent>();
		 // A remote copy stays where it was made until its first sync packet arrives.
		 syncStartPosition = syncEndPosition = transform.position;
		 levelName = Application.loadedLevelName;
		
        
		// Each multiplayer car gets its own camera copy; the garage scene uses neither branch.
		if(isMultiplayer == 1 && levelName != "garage") // Если выбран режим multiplayer, создается камера для каждого игрока
		{
			
		camera = GameObject.Find("mainSceneObject").GetComponent<mainSceneScript>().tempCamera;
		camera = Instantiate(camera, transform.position, transform.rotation) as GameObject;
		
		camera.GetComponent<CarCameras>().target = transform;
			
		}
		if(isMultiplayer == 0 && levelName != "garage") // Иначе - одна и та же камера следует за игроком
		{
		camera = GameObject.Find("camera");
		camera.GetComponent<CarCameras>().enabled = true;
		}
		
	}
	
	private void Update()
	{
		
		
		Vector3 localVelocity = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
		
		sqrvelz = localVelocity.z * localVelocity.z; // Квадрат скорости по Z - используется для условий движения ботов и GUI
		
		sqrVelx = localVelocity.x * localVelocity.x; // Квадрат скорости по Х - используется для GUI
		
		if (carHealth)
		{
			carHealth.transform.position = new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z); // Текущий уровень повреждений машины графически показывается над машиной
			carHealth.transform.LookAt(camera.transform); // Маркер (Полоска повреждений) всегда направлен на камеру
			// Bar length follows health: 1000 gives 1, 500 gives 0.5.
			carHealth.transform.localScale = new Vector3(hitPoints/1000f, 0.1f, 0.1f); // Уровень машины показывается длиной полоски повреждений
			if (hitPoints < 500f) carHealth.GetComponent<Renderer>().material.color = Color.yellow; // если здоровья машины меньше половины
			if (hitPoints < 200f) carHealth.GetComponent<Renderer>().material.color = Color.red;
		}
		
	
	
		
		if (isGameStart && !isGameOver)
		{
		
			// In multiplayer only the owning peer reads input; other copies follow synced data.
			if (isMultiplayer == 1 && GetComponent<NetworkView>().isMine) // Т - эта машина - Ваша
			 {
				GetInput(); // Нечего синхронизировать, кроме управления
			 }
			 
			 if(isMultiplayer == 0)
			 {
				 GetInput(); // Ввод считывается в однопользовательском режиме
			 }
		}

		if(isMultiplayer==1 && !GetComponent<NetworkView>().isMine) // Иначе - синхронизируем позицию, поворот и уровень повреждений
		{

			// A remote car's camera and audio listener are turned off, so only the local player's
			// view renders and only one AudioListener stays active.
			if(camera.GetComponent<Camera>().enabled)
			{
			camera.GetComponent<Camera>().enabled = false;
			camera.gameObject.GetComponent<AudioListener>().enabled = false;
			}
			
			
			SyncedMovement();

		}

		
	}

	private void OnGUI()
	{
		if (human) // Графический интерфейс игрока
		{
			// GUI is laid out in 480x320 units and scaled to the screen. On 960x640, Rect(290, 60)
			// is drawn at (580, 120).
			AutoResize(480, 320);
			if(levelName != "garage")
			GUI.Label(new Rect(290, 60, 80, 40), Mathf.Round(roundMoney).ToString() + "$",scoreStyle); // количество денег

		}
		
			if(isMultiplayer==1)
			{
			AutoResize(480, 320);
			if(Network.isServer && !isGameStart && GetComponent<NetworkView>().isMine && !isCountDownStart)
			{
			if(GUI.Button(new Rect(180, 110, 120, 30), "Start Game", buttons))
			{
			mainObject.GetComponent<mainSceneScript>().StartGameNet();
			}
			}
			if(Network.isClient && !isGameStart && GetComponent<NetworkView>().isMine && !isCountDownStart)
			{
			GUI.Label(new Rect(180, 145, 120, 30), "Waiting for players...", messageStyle);
			}
			}
		}
	
	/// <summary>
	/// Called by legacy networking: the owner writes, every other peer reads.
	/// </summary>
	void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
	
	{
		
		Vector3 syncPosition = Vector3.zero;
		
		if (stream.isWriting) // Передаются данные синхронизации
		{
			rot = GetComponent<Rigidbody>().rotation;
			syncPosition = GetComponent<Rigidbody>().position;
			// Order must match the read branch: position, rotation, hitPoints.
			stream.Serialize(ref syncPosition);
			stream.Serialize(ref rot);
            stream.Serialize(ref hitPoints);
            
            
		}
		else // Получение данных синхронизации
		{
            stream.Serialize(ref syncPosition);
			stream.Serialize(ref rot);
			stream.Serialize(ref hitPoints);
            // Rotation is applied at once; only position is interpolated.
            GetComponent<Rigidbody>().rotation = rot;
            
            syncTime = 0f;
			syncDelay = Time.time - lastSynchronizationTime;
			lastSynchronizationTime = Time.time;

			// Starts from the current, possibly mid-interpolation position, so the car does not
			// jump back on each packet.
			syncStartPosition = GetComponent<Rigidbody>().position;
			syncEndPosition = syncPosition;
			
					
			
		}
	}
	
	void SyncedMovement () //  Функция синхронизации - окончательное положение машины определяется полученными параметрами
	{
		syncTime += Time.deltaTime;
		// Moves from where the car stood when the last packet arrived to the received position,
		// spread over the gap between the last two packets. Lerp clamps the fraction to 1, so the
		// car waits at the target until the next packet. Example: with packets 0.1 s apart, the
		// car is halfway after 0.05 s.
		GetComponent<Rigidbody>().position = Vector3.Lerp(syncStartPosition, syncEndPosition, syncTime / syncDelay);
		
		
	}
	
	void FixedUpdate() 
	{
		
		ifAlife(); // Проверка повреждений машины
		
		if(isGameStart && !human) // Если игра началась
		{
		
		if(randomTargets)
		NavigateRandomWaypoint(); // Навигация в гонках
		else 
		derbyBotsAI();	// Навигация в дерби
		
		// Both receive the same signed value, so the -2 from the reverse step reaches both.
		vp.SetAccel(inputTorque);
        vp.SetBrake(inputTorque);
        vp.SetSteer(inputSteer);
		
		// Bots release the ebrake only during play; the block below re-applies it before the start
		// and after game over.
		if(!isGameOver)
		vp.ebrakeInput = 0;
		}
		
		
		 if(!isGameStart || isGameOver)
		{
			
		vp.ebrakeInput = 100000f;
			
		}
	}
	
	
	public void ifAlife() // Проверка повреждений машины
	{
		// Strictly below zero, so exactly 0 keeps the car alive. Setting -1 keeps it below zero,
		// so this branch repeats every physics step after death.
		if (hitPoints < 0)  // Если машина уничтожена
		{
			
			if (!human) // Если это бот - информация об уровне повреждений убирается с машины
			{
			carHealth.gameObject.SetActive(false);	 
			}
			
			isAlife = false; // Машина уничтожена
			
			fire.SetActive(true); // Появляется огонь
			smoke.SetActive(false);
			
			isGameOver = true; // Игра закончена
			
			hitPoints = -1;
			
		}
		
		else if(hitPoints < 200f)
		{
			
			smoke.SetActive(true);		}
	}

	public void GetInput() // Считывание ввода с акселлерометра, сенсорных кнопок или клавиатуры
	{
		steerInput = 0;
		
		
		if (!isButtons)
		steerInput = Mathf.Clamp(Input.acceleration.x, -1f, 1f);
		
		// Holds the car before the start; released to 0 once the game has started.
		handBrake = 10000000f; // Тормоз, иначе - вздыбится машина
		
		if(isGameStart) // Если игра начата
		{
		handBrake = 0f;
		}
		
		

		
		// Off Android, the keyboard overrides tilt steering. Touch buttons are read afterwards and
		// override both.
		if (Application.platform != RuntimePlatform.Android)
		{
			if (!isGameOver)
			{
				steerInput = Input.GetAxisRaw("Horizontal");
				throttleInput = Input.GetAxisRaw("Accel");
				brakeInput = Input.GetAxisRaw("Accel");
			
			}
			else
			{
				handBrake = 1f;
			}
		}
		
		
		
		// Touch controls
		int count = Input.touchCount;
		
		
		// throttleInput is not reset each frame, so it keeps its last value until a touch ends on
		// the throttle or brake button or the keyboard sets it. Later touches overwrite earlier
		// ones.
		for (int i = 0; i < count; i++)
		{
			Touch t = Input.GetTouch(i);


			if (!isGameOver)
			{


				if (t.phase != TouchPhase.Ended && throttleButton != null && throttleButton.HitTest(t.position))
				{
					throttleInput = 1f;
					Color c = throttleButton.color;
					c.a = alphaButtonDown;
					throttleButton.color = c;
				}
				else if (t.phase == TouchPhase.Ended && throttleButton != null && throttleButton.HitTest(t.position))
				{
					throttleInput = 0f;
				}
				if (t.phase != TouchPhase.Ended && brakeButton != null && brakeButton.HitTest(t.position))
				{
					throttleInput = -1f;
					Color c = brakeButton.color;
					c.a = alphaButtonDown;
					brakeButton.color = c;
				}
				else if (t.phase == TouchPhase.Ended && brakeButton != null && brakeButton.HitTest(t.position))
				{
					throttleInput = 0f;
				}
				if (t.phase != TouchPhase.Ended && handbrakeButton != null && handbrakeButton.HitTest(t.position))
				{
					handBrake = 1f;
					Color c = handbrakeButton.color;
					c.a = alphaButtonDown;
					handbrakeButton.color = c;
				}
				if(isButtons)
				{
					
				
				if (t.phase != TouchPhase.Ended && leftButton != null && leftButton.HitTest(t.position))
				{
					steerInput = -1f;
					centerSteer = false;
					Color c = leftButton.color;
					c.a = alphaButtonDown;
					leftButton.color = c;
				}
				else if (t.phase == TouchPhase.Ended && leftButton != null && leftButton.HitTest(t.position))
				{
					centerSteer = true;
					
				}
				if (t.phase != TouchPhase.Ended && rightButton != null && rightButton.HitTest(t.position))
				{
					steerInput = 1f;
					centerSteer = false;
					Color c = rightButton.color;
					c.a = alphaButtonDown;
					rightButton.color = c;
				}
				else if (t.phase == TouchPhase.Ended && rightButton != null && rightButton.HitTest(t.position))
				{
					centerSteer = true;
					
				}
				}
			}
			else
			{
				handBrake = 1f;
			}
		}

		





		// Held buttons are darkened in the touch loop. Here the throttle button returns to the
		// released alpha whenever throttle is not positive, the brake button whenever it is not negative.
		if (throttleButton != null && throttleInput < Mathf.Epsilon)
		{
			Color c = throttleButton.color;
			c.a = alphaButtonReleased;
			throttleButton.color = c;
		}
		if (brakeButton != null && throttleInput > -Mathf.Epsilon)
		{
			Color c = brakeButton.color;
			c.a = alphaButtonReleased;
			brakeButton.color = c;
		}
		if (human && !isGameOver)
		{ // Отправка данных в VehicleParent

			vp.SetAccel(throttleInput);
			vp.SetSteer(steerInput);
			vp.SetEbrake(handBrake);
			vp.SetBrake(throttleInput);

		}

	}

	public void OnCollisionEnter(Collision col) 
	{
		
		
		if(col.collider.tag=="Zombie" && human) // Награда за столкновение с зомби
		{
			
		roundMoney += 10; 
		}
		
		
		if (col.relativeVelocity.magnitude > 5f) // Столкновение - повреждение
		{
			// Расчет повреждения
			if (col.contacts.Length > 0)
			{
				ContactPoint contact = col.contacts[0];
				contPointCoord = transform.InverseTransformPoint(contact.point);
				
				point = contact.point;
				
				
			}
			
			// Damage depends only on where the car was hit along its local z axis, not on how far
			// impact speed exceeds 5. Example: contact at z = 2 gives 0, at z = -3 gives 10. With
			// no contacts, the coordinate from the previous collision is used.
			lastReceivedDamage = Mathf.Abs(contPointCoord.z-2f) * 2f;
			
			hitPoints -= lastReceivedDamage;

		}
		
		if(col.collider.tag=="explosion") // Столкновение со снарядом
		{
		hitPoints -= 200;
		}

		if(human && col.collider.tag=="Car" && col.gameObject.GetComponent<CarControl>().isAlife) // Награда за толчок машины / киллы
		{
		// Reads the damage the other car stored. It comes from this hit only if the other car's
		// OnCollisionEnter ran before this one.
		lastAppliedDamage = col.gameObject.GetComponent<CarControl>().lastReceivedDamage;
		
		totalAppliedDamage += lastAppliedDamage;
		// Counts a kill only while the other car's hitPoints are below zero but its ifAlife has
		// not yet cleared isAlife.
		if(col.gameObject.GetComponent<CarControl>().hitPoints < 0f)
		 {
			killedEnemies++;
			roundMoney += 100;
		 }
		
		// Under the damage formula, more than 40 needs a contact over 20 units from local z = 2.
		if(lastAppliedDamage > 40f)
			roundMoney += 5;
		}
	}
	
	public void SetValuesToColliders()
    {
       
    }
	
	public void CalculateStiffness()
    {
        
    }

    public void SetupWheelFrictionCurve()
    {
      
    }

    public void ShiftGears()
    {
       
    }
	
	
	 void OnTriggerEnter(Collider col) // Сбор денег / столкновение с контрольными точками
    {
		
		// Bots also consume money pickups and play the sound, but earn nothing.
		if(col.tag == "10") // Деньги
		{
		 if(human)
		 {
		 roundMoney+=10; 
		 }
		 GetComponent<AudioSource>().PlayOneShot(rewardClip);
		 col.gameObject.SetActive(false);
		}
		
		if(col.tag == "20")
		{
		 if(human)
		 {
		 roundMoney+=20; 
		 }
		 GetComponent<AudioSource>().PlayOneShot(rewardClip);
		 col.gameObject.SetActive(false);
		}
		
		if(col.tag == "50")
		{
		 if(human)
		 {
		 roundMoney+=50; 
		 }
		 GetComponent<AudioSource>().PlayOneShot(rewardClip);
		 col.gameObject.SetActive(false);
		}
		
		if(col.tag == "100")
		{
		 if(human)
		 {
		 roundMoney+=100; 
		 }
		 GetComponent<AudioSource>().PlayOneShot(rewardClip);
		 col.gameObject.SetActive(false);
		}
		
		if(col.tag == "500")
		{
		 if(human)
		 {
		 roundMoney+=500; 
		 }
		 GetComponent<AudioSource>().PlayOneShot(rewardClip);
		 col.gameObject.SetActive(false);
		}
		
		
		// Any checkpoint other than the expected one shows the wrong-way hint, but only more than
		// 1 s after the last correct checkpoint.
		if (col.tag == "checkpoint" && col.gameObject != currentWaypointObject && human && Time.time > waypointTime+1f && compas) // Если человек проехал контрольную точку в неправильном направлении
		{
				compas.SetActive(true);
				wrongWayText.gameObject.SetActive(true);
		}
		
		if (col.tag == "checkpoint" && col.gameObject == currentWaypointObject)
        {

			{
                if (col.GetComponent<wayPointScript>().nextTargets.Length > 0)
                {

					// A lap counts when the expected checkpoint named "00" is passed. The route
					// always continues via nextTargets[0].
					if(currentWaypointObject.name == "00") // Если это последняя контрольная точка - прибавляем круг
					{
					lap ++;
					}

                    currentWaypointObject = col.GetComponent<wayPointScript>().nextTargets[0]; // Запоминаем ссылку на следующую контрольную точку

					if(human && compas)
					{

					compas.SetActive(false);
					waypointTime = Time.time;
					wrongWayText.gameObject.SetActive(false);

					}
                }
                else
                {
                    // With no next checkpoint, bots drive straight at full throttle.
                    currentWaypointObject = null;
                }
            }
		}

		
		if (col.tag == "failCollider") // failCollider - невидимый коллайдер, при въезде в который машина уничтожается
        {
			
          hitPoints = -1f;
        }
		
		
		//------------------------//
		//------Подбираем-бонус---//
		//------------------------//
		
		if(col.tag == "bonus") // Подбирание Бонуса
		{
			
			
		 // A rocket bonus only refills an empty launcher to one rocket; it does not stack.
		 if(col.GetComponent<bonusScript>().bonusType.ToString() == "rocket" && rocketLauncher.GetComponent<launcherScript>().rocketsCount < 1)
		  {
		    
			   rocketLauncher.GetComponent<launcherScript>().rocketsCount = 1;
			
		  } // rocket обрабатывается скриптом на машине rocketLauncher
		  
		  if(col.GetComponent<bonusScript>().bonusType.ToString() == "health") // health
		  {
			  hitPoints += col.GetComponent<bonusScript>().healthUp;
			  if(hitPoints > 1000f)
			  hitPoints = 1000f;
			  
		  }
		}
		
    } 
	
	private void NavigateTowardsWaypoint() // Не используется - навигатор на список контрольных точек с ссылками на следующие
    {

        if (target.Count > 0)
        {
        RelativeWaypointPosition = transform.InverseTransformPoint(target[currentWaypoint].transform.position.x, transform.position.y, target[currentWaypoint].transform.position.z);
        
        if (!human)
        {
            inputSteer = RelativeWaypointPosition.x / RelativeWaypointPosition.magnitude;
            if (Mathf.Abs(inputSteer) < 1) inputTorque = 1;
            else inputTorque = 0;
        }


            // Within 1 unit the next point is taken; wrapping past the last one adds a lap.
            if (RelativeWaypointPosition.magnitude < (1)) // Если машина достигла контрольной точки - переходим к следующей
            {
                currentWaypoint++;

                if (currentWaypoint >= target.Count)
                {
                    currentWaypoint = 0;
                    lap++;
                }
            }
        }
    }
	
	private void NavigateRandomWaypoint() // Движение машины по случайным контрольным точкам - навигация
	{
		if (!human) // Только для ботов
        {
			if(currentWaypointObject != null)
			{
            if (!isRear) // Если машина не сдает назад
            {
                // Using the car's own height makes the distance horizontal.
                RelativeWaypointPosition = transform.InverseTransformPoint(currentWaypointObject.transform.position.x, transform.position.y, currentWaypointObject.transform.position.z); // Определяется направление - относиельно какой точки
                
                // x over distance stays within -1..1, so throttle is full unless the point lies
                // exactly sideways.
                inputSteer = RelativeWaypointPosition.x / RelativeWaypointPosition.magnitude; // Определяется поворот
                
                if (Mathf.Abs(inputSteer) < 1) inputTorque = 1; // Определяется крутящий момент - необходимость газа
                else inputTorque = 0;

                // wayPointScript.speed is compared with the squared forward speed, so 100 caps the
                // bot near 10 units/s; 0 or less disables the cap. Braking grows as the point
                // nears: -0.05 at 20 units, -0.5 at 2.
                if (RelativeWaypointPosition.magnitude < 25 && (sqrvelz > currentWaypointObject.GetComponent<wayPointScript>().speed && currentWaypointObject.GetComponent<wayPointScript>().speed > 0)) // Если машина в радиусе 25 от точки и скорость большей скорость точки - тормозим - (максимальная скорость машины задается в точке)
                {
                    inputTorque = -(1/RelativeWaypointPosition.magnitude);
                }
            }

            // Stuck recovery: once squared speed stays below 1 for more than stopCount seconds,
            // the bot reverses with mirrored steering for rearCount seconds, then both flags
            // reset. While isRear is set, the block above is skipped, so the reverse inputs hold.
            if (sqrvelz < 1f) // Если скорость упала до 0
            {
                if (!isStop) // Если машина не стоит
                {
                    isStop = true; // то мы отмечаем ее как стоящую
                    stopTime = Time.time; // Сохраняем время остановки
                }
                else if (Time.time - stopTime > stopCount && !isRear) // Если машина стоит и время текущее больше времени стоянки - (задается по stopCount) и при этом машина не едет назад
                {
                    inputTorque = -1f; // Едем назад
                    inputSteer = -RelativeWaypointPosition.x / RelativeWaypointPosition.magnitude; // Определяем направление езды назад - относительно текущего положения и наоборот
                    isRear = true; // Отмечаем машину как отъезжающую
                    rearTime = Time.time; // Сохраняем время отъезда
                }
            }
            else // Если машина едет снова
            {
                stopTime = Time.time; // Отмечаем время движения
                isStop = false;
            }


            if (isRear && Time.time - rearTime > rearCount) // Если машина отъехала назад - опять отмечаем ее - сбрасываем статусы - этот цикл - для самовосстановления бота
            {
                isRear = false; 
                isStop = false;
            }



        }

			else // Restart moving, when reaching last waypoint
			{
			inputTorque = 1f;
			inputSteer = 0;
			}
		}
	}
	
	private void derbyBotsAI() // Навигация в дерби
	{
		
		if(target.Count>0)
		{
			if(!isRear)
		 {
		 RelativeWaypointPosition = transform.InverseTransformPoint(target[currentWaypoint].transform.position.x, transform.position.y, target[currentWaypoint].transform.position.z);

        if(!human)
        {
            inputSteer = RelativeWaypointPosition.x / RelativeWaypointPosition.magnitude;
            if (Mathf.Abs(inputSteer) < 1) inputTorque = 1;
            else inputTorque = 0;
           }
		  }

            if(!isRear && RelativeWaypointPosition.magnitude < 5) // При достижении очередной точки - ее ссылка заменяется на новую рандомно
			{
			// Rerolls up to eight times while the picked car is dead; the final pick may still be
			// a dead car.
			currentWaypoint = Random.Range(0,target.Count);
			
			if(!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife)
			currentWaypoint = Random.Range(0,target.Count);
			if(!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife)
			currentWaypoint = Random.Range(0,target.Count);
			if(!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife)
			currentWaypoint = Random.Range(0,target.Count);
			if(!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife)
			currentWaypoint = Random.Range(0,target.Count);
			if(!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife)
			currentWaypoint = Random.Range(0,target.Count);
			if(!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife)
			currentWaypoint = Random.Range(0,target.Count);
			if(!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife)
			currentWaypoint = Random.Range(0,target.Count);
			if(!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife)
			currentWaypoint = Random.Range(0,target.Count);
			// Overrides the random pick.
			if(gameMode == 1) // В режиме 1 целью всегда остается первая машина
			{
			currentWaypoint = 0;
			}
			}

		
		}
		
		   // sqrvelz below 5 means forward speed under about 2.24 units/s.
		   if ((Mathf.Abs(sqrvelz) < 5f && isGameStart)) // (Навигация для дерби)
        {
            if (!isStop)
            {
                isStop = true;
                stopTime = Time.time;
            }
            else
            {


                if (Time.time - stopTime > stopCount && !isRear)
                {
                    inputTorque = -2f;
                    // Integer Random.Range excludes the maximum, so this yields only -1 or 0.
                    inputSteer = Random.Range(-1,1);
                    isRear = true;
                    rearTime = Time.time;
                }

                // By default after 8 s stopped (stopCount 3 + 5): lift 3 units, keep only yaw and
                // stop spinning. Clearing isStop restarts the timer on the next slow step.
                if (Time.time - stopTime > stopCount +5 && isAlife) // Если машина врезалась и не может выбраться - она подбрасывается вверх
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y + 3, transform.position.z);
                    transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
                    GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                    isStop = false;
                }
            }
        }
        else
        {
            stopTime = Time.time;
            isStop = false;
        }

        if (isRear && Time.time - rearTime > rearCount)
        {
            isRear = false;

        }
	}
	
	
	private void AutoResize(float screenWidth, float screenHeight) // Перегенерация GUI под разные разрешения экрана
	{
    Vector3 autoScaling = new Vector3(Screen.width / screenWidth, Screen.height / screenHeight, 1.0f);
    GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, autoScaling);
	}
	

	}
