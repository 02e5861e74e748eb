/*
 * Racing HUD and race flow for the player car. Update computes speed and the timer, and outside
 * TimeTrial it compares waypoint progress with the enemy's to pace the AI and order the portraits.
 * OnGUI draws the HUD plus pause, help and result screens scaled from a 1280x800 layout. When
 * CarCheckpoint reaches lap 2, Finish saves progress and prizes, shows the result and returns to
 * Menu.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class CarGUI : MonoBehaviour {
	/// <summary>
	/// All Rects below are in this 1280x800 design space, and OnGUI scales them to the real screen.
	/// </summary>
	public float native_width ;
	public float native_height ;
	public float speed;
	public Texture2D SpeedoMeter;
	public Rect SpeedoMeterR ;
	public GUISkin mySkin;
	public Rect SpeedR;
	public Texture2D TimerTex;
	public Rect TimerR ;
	private float starttime;
	private string timeCounter ;
	public Rect timerR;
	public Rect GearR;
	public GUIStyle HelpStyle;
	public Rect HelpR;
	public Texture2D PlayerStatus;
	public Rect StatusR;
	public Texture2D PlayerPic;
	public Texture2D[] EnemyPic;
	public int Index;
	public Rect UpRect;
	public Rect DownRect;
	public string PlayerName;
	public string EnemyName;
	public Rect PlayerNameR;
	public Rect EnemyNameR;
	public Rect Name1;
	public Rect Name2;
	public Rect PlayerR;
	public Rect EnemyR;
	public GameObject Enemy;
	public int EnemyPos;
	public int myPos;
	public Rect PauseR;
	public GUIStyle PauseStyle;
	public bool ShowPause;
	public bool show ;
	private bool ShowHelp ;
	public GUIStyle Resume;
	public GUIStyle MainMenu;
	public Rect ResumeR;
	public Rect MainMenuR ;
	public Texture2D HelpInfo;
	public Rect HelpInfoR;
	public bool start;
	public Texture2D showWin;
	public Rect WinR;
	public Texture2D showLose;
	public bool win;
	public bool lose;
	/// <summary>
	/// Holds whole seconds times 1000. It is sent as the TimeTrial score.
	/// </summary>
	public long TimeMiliSec;
	public GameObject Leaderboard;
	public int Difference;
	
	/// <summary>
	/// Guards AddPrize so one scene load pays at most one prize.
	/// </summary>
	public bool once;
	
	public bool TimeTrial;
	public Texture2D TimeScreen;
	public Rect TimeTrialR;
	public Rect TotalTimeR;
	public int Rank;
	public Rect RankR;
	
	public Rect MenuR;
	public GUIStyle Post;
	public Rect PostR;
	public CarGUI(){
		native_width = 1280;
		native_height = 800;
		SpeedoMeterR = new Rect(0,0,0,0);
		SpeedR = new Rect(0,0,0,0);
		TimerR = new Rect(0,0,0,0);
		timerR = new Rect(0,0,0,0);
		GearR = new Rect(0,0,0,0);
		HelpR = new Rect(0,0,0,0);
		StatusR = new Rect(0,0,0,0);
		UpRect = new Rect(0,0,0,0);
		DownRect = new Rect(0,0,0,0);
		PlayerName = "Player";
		EnemyName = "Enemy";
		PlayerNameR = new Rect(0,0,0,0);
		EnemyNameR = new Rect(0,0,0,0);
		Name1 = new Rect(0,0,0,0);
		Name2 = new Rect(0,0,0,0);
		PlayerR = new Rect(0,0,0,0);
		EnemyR = new Rect(0,0,0,0);
		PauseR = new Rect(0,0,0,0);
		show = true;
		ResumeR = new Rect(0,0,0,0);
		MainMenuR = new Rect(0,0,0,0);
		HelpInfoR = new Rect(0,0,0,0);
		WinR = new Rect(0,0,0,0);
		TimeTrialR = new Rect(0,0,0,0);
		TotalTimeR  = new Rect(0,0,0,0);
		// Only RankR has a default position; the other Rects start empty.
		RankR = new Rect(674,394,0,0);
		MenuR = new Rect(0,0,0,0);
		PostR = new Rect(0,0,0,0);
	}
	
	public  virtual void Awake (){
}

public virtual void Start (){
	Enemy = GameObject.FindWithTag("Enemy");
	Leaderboard = GameObject.Find("abc");
	once = true;
	Index = EnemyPicLoader.EnemyIndex;
	// Time.timeScale persists across scene loads, so this clears any pause carried in from before.
	Time.timeScale=1;
	EnemyName = GameManager.EnemyName;
}

/// <summary>
/// The timer stays stopped and timeCounter stays unset until StartNow runs.
/// </summary>
public virtual void StartNow (){
	start = true;
	starttime = Time.time;
}

public virtual void Update (){
	if(Input.GetKeyUp(KeyCode.Escape)==true)
	 PauseNow();
	// Finish hides the HUD at once, so it is started only once.
	if(CarCheckpoint.currentLap == 2 && show)
	StartCoroutine(Finish());
	// Converts m/s to mph (2.237) and scales by 1.5. For example, 20 m/s gives 67.11, which floors
	// to 67.
	speed = Mathf.FloorToInt(rigidbody.velocity.magnitude * 2.237f*1.5f );
	
	if(GameManager.GameType != "TimeTrial"){
	EnemyPos = Enemy.GetComponent<AICar_Script>().myWayPoint;
	myPos = gameObject.GetComponent<PlayerCar_Script>().myWayPoint;
	// Rubber-banding: if the enemy leads by more than 5 waypoints it is told to SlowDown, and
	// below 4 it is told to BoostUp; at 4 or 5 nothing is sent. Enemy 12 and player 6 gives 6, so
	// SlowDown.
	Difference = EnemyPos - myPos;
	if(Difference > 5)
	Enemy.SendMessage("SlowDown");
	else if(Difference <4)
	Enemy.SendMessage("BoostUp");
	}

	
	if(GameManager.GameType != "TimeTrial"){
	// The leader gets UpRect and Name1. A tie counts as the player leading.
	if(myPos < EnemyPos){
		PlayerR = DownRect;
		PlayerNameR = Name2;
		EnemyR = UpRect;
		EnemyNameR = Name1;
	}if(myPos > EnemyPos){
		PlayerR = UpRect;
		PlayerNameR = Name1;
		EnemyR = DownRect;
		EnemyNameR = Name2;
	}if(myPos == EnemyPos){
		PlayerR = UpRect;
		PlayerNameR = Name1;
		EnemyR = DownRect;
		EnemyNameR = Name2;
	}}
	
	if(start == true){
		// Elapsed time is truncated to whole seconds, so the last field is always 0; for example,
		// 125 s shows as 02:05:00.
		int elapsed = (int)(Time.time - starttime);
 	  int minutes = ((int)Mathf.Floor(elapsed / 60f ));
		int seconds = ((int)(elapsed % 60f));
	  int milliseconds = ((elapsed * 10) %10);
		
		// For example, 125 s gives 125000.
		TimeMiliSec = elapsed * 1000;
	
		timeCounter = String.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, milliseconds);
		}
}

public virtual void OnGUI (){
	// A 1920x1200 screen gives rx = ry = 1.5, so every design Rect is scaled by 1.5.
	float rx = Screen.width / native_width;
	float ry = Screen.height / native_height;
	GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity, new Vector3(rx, ry, 1));
	
	if(ShowPause==false && show == true){
		GUI.DrawTexture(SpeedoMeterR,SpeedoMeter,ScaleMode.ScaleToFit,true);
		GUI.Label(SpeedR,speed.ToString(),mySkin.customStyles[0]);
		GUI.Label(GearR,PlayerCar_Script.myGear.ToString(),mySkin.customStyles[1]);
		GUI.DrawTexture(TimerR,TimerTex,ScaleMode.ScaleToFit,true);
		GUI.Label(timerR,timeCounter,mySkin.customStyles[1]);
		if(ShowHelp==false)
		if(GUI.Button(HelpR,"",HelpStyle))
		{
			// Help freezes time and audio but, unlike pause, leaves PlayerCar_Script enabled.
			Time.timeScale = 0;
			AudioListener.pause = true;
			ShowHelp = true;
		}
		if(GameManager.GameType != "TimeTrial"){
		GUI.DrawTexture(StatusR,PlayerStatus,ScaleMode.ScaleToFit,true);
		GUI.DrawTexture(PlayerR,PlayerPic,ScaleMode.ScaleToFit,true);
		GUI.DrawTexture(EnemyR,EnemyPic[Index],ScaleMode.ScaleToFit,true);
		
		GUI.Label(PlayerNameR,PlayerName,mySkin.customStyles[1]);
		GUI.Label(EnemyNameR,EnemyName,mySkin.customStyles[1]);
		}
		// The button is drawn and clicked before ShowHelp is tested, so it still shows during help
		// but does nothing.
		if(GUI.Button(PauseR,"",PauseStyle) && ShowHelp==false)
		{
			gameObject.GetComponent<PlayerCar_Script>().enabled = false;
			Time.timeScale = 0;
			AudioListener.pause = true;
			ShowPause=true;
		}
	}
	
	if(ShowPause==true){
		if(GUI.Button(ResumeR,"",Resume))
		{
			Time.timeScale = 1;
			AudioListener.pause = false;
			gameObject.GetComponent<PlayerCar_Script>().enabled = true;
			ShowPause=false;
		}
		if(GUI.Button(MainMenuR,"",MainMenu))
		{
			// timeScale is restored before leaving, because it would otherwise stay 0 in Menu.
			Time.timeScale = 1;
			AudioListener.pause = false;
			Application.LoadLevel("Menu");
		}
	}
	if(ShowHelp==true){
		GUI.DrawTexture(HelpInfoR,HelpInfo,ScaleMode.ScaleToFit,true);
		if(GUI.Button(HelpR,"",HelpStyle))
		{
			Time.timeScale = 1;
			AudioListener.pause = false;
			ShowHelp = false;
		}
	}
	if(win==true)
	{
		GUI.DrawTexture(WinR,showWin,ScaleMode.ScaleToFit,true);
	}
	if(lose==true)
	{
		GUI.DrawTexture(WinR,showLose,ScaleMode.ScaleToFit,true);
	}
	
	
	if(TimeTrial==true)
	{
		GUI.DrawTexture(TimeTrialR,TimeScreen,ScaleMode.ScaleToFit,true);
		GUI.Label(TotalTimeR,timeCounter,mySkin.customStyles[1]);
		// Rank is re-read from PlayerPrefs on every GUI pass, so it reflects the increment made by
		// AddPrize.
		Rank = PlayerPrefs.GetInt("Rank");
		GUI.Label(RankR,Rank.ToString(),mySkin.customStyles[1]);
		
		
		if(GUI.Button(MenuR,"",MainMenu))
		{
			Time.timeScale = 1;
			AudioListener.pause = false;
			Application.LoadLevel("Menu");
		}
	}
}

/// <summary>
/// The player wins when their waypoint is ahead of the enemy's. Update leaves both at their stored
/// values in TimeTrial, so with the default 0 the TimeTrial branch runs. Every other case is a
/// loss.
/// </summary>
public virtual IEnumerator Finish (){
	if(myPos > EnemyPos)
	{
		start = false;
		// Clearing show hides the HUD and stops Update from starting Finish again on later frames.
		show = false;
		audio.mute = true;
		yield return new WaitForSeconds(1.2f);
		rigidbody.isKinematic = true;
		Camera.main.GetComponent<BlurEffect>().enabled = true;
		GetComponent<PlayerCar_Script>().enabled = false;
		win = true;
		
		if(GameManager.GameType == "Mission"){
		// Saving Win under the enemy's name is what BlinkGlow reads to mark that enemy won and
		// unlock the next one.
		PlayerPrefs.SetString(GameManager.EnemyName,"Win");
		if(GameManager.isBoss){
			// Beating a boss advances the saved Mission by one.
			PlayerPrefs.SetInt("Mission",PlayerPrefs.GetInt("Mission") + 1);
			GameManager.isBoss = false;
		}
		}
		AddPrize();
		yield return new WaitForSeconds(2);
		
		Application.LoadLevel("Menu");
		
	}else if(GameManager.GameType == "TimeTrial"){
		start = false;
		show = false;
		audio.mute = true;
		yield return new WaitForSeconds(1.2f);
		rigidbody.isKinematic= true;
		Camera.main.GetComponent<BlurEffect>().enabled = true;
		GetComponent<PlayerCar_Script>().enabled = false;
		TimeTrial = true;
		yield return new WaitForSeconds(2);
		
		// Sends the elapsed milliseconds to the object found by name in Start.
		Leaderboard.SendMessage("submit_scores",TimeMiliSec);
		yield return new WaitForSeconds(2);
		
		Application.LoadLevel("Menu");
		
	}else{
		start = false;
		show = false;
		audio.mute = true;
		yield return new WaitForSeconds(1.2f);
		rigidbody.isKinematic= true;
		Camera.main.GetComponent<BlurEffect>().enabled = true;
		GetComponent<PlayerCar_Script>().enabled = false;
		lose = true;
		yield return new WaitForSeconds(2);
		Application.LoadLevel("Menu");
	}
}

/// <summary>
/// Mirrors the pause button for Escape, and is ignored while help is shown.
/// </summary>
public virtual void PauseNow (){
		if(ShowHelp==false)
		{
			gameObject.GetComponent<PlayerCar_Script>().enabled = false;
			Time.timeScale = 0;
			AudioListener.pause = true;
			ShowPause=true;
		}
}

public virtual void AddPrize (){
	if(once)
	{
	// Each paid win adds one to Rank and MissionPrize to Money.
	PlayerPrefs.SetInt("Rank",PlayerPrefs.GetInt("Rank") + 1);
	PlayerPrefs.SetInt("Money",PlayerPrefs.GetInt("Money") + GameManager.MissionPrize);
	once=false;
	}
}

public virtual void Main (){
}
}
