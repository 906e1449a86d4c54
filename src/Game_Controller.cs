/*
 * Runs one level of a stealth scene. On Start it reads the chosen level from PlayerPrefs, picks
 * the matching Level_Design entry, spawns and sets up that level's enemies, places the player and
 * the first lock point, and turns on level-specific objects. Update counts down the level timer,
 * and the lock-pick timer while Lk is set; it raises an alarm below 20 seconds and ends the game
 * when either timer runs out. Other scripts call in as events happen (Enemy_Count, Call_LockAgain,
 * ReachedAtCheckPoint, Level_GameOver), flipping shared flags such as GameComplete_Chk,
 * Enemies_Killed, GO_Chk and Time_Chk that decide when the complete or failed panel appears.
 * Pausing and completing set Time.timeScale to 0, and resume, continue, restart and menu set it
 * back to 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class Game_Controller : MonoBehaviour {

	/// <summary>
	/// Setup for one spawned enemy, matched by index to EnemyPostions in Start, so each level needs
	/// at least as many entries here as enemy positions.
	/// </summary>
	[System.Serializable] public class Enemy_Move_Points
	{
		public enum AT{Unarmed,Knife,Pistol,Rifle}
		/// <summary>
		/// Copied into the enemy's Enemy_Destinations only when Walk is true; otherwise the enemy
		/// starts idle and this array is not read.
		/// </summary>
		public GameObject[] Move_Pos;
		public bool Walk;
		/// <summary>
		/// Matched in Start against "Unarmed", "Knife", "Pistol" and "Rifle"; any other text leaves
		/// the enemy's EnemyType as the prefab set it.
		/// </summary>
		public string AttackType;
	}
	[System.Serializable]
	public class Level_Design
	{
		[Header("Give -1 if there is no main objective And this is for above 20 levels")]
		public int indexOfMainObjective;
		[Space(15)]
		public string Level_name;
		/// <summary>
		/// Level_Complete does nothing while this is false; Call_LockAgain, GameCompleteOfNewLevels
		/// and DisablePlayerControl set it to true.
		/// </summary>
		public bool GameComplete_Chk=true;
		/// <summary>
		/// The first E_NotAlert enemies spawned get First_Enemy set; with 2, enemies 0 and 1 are
		/// flagged.
		/// </summary>
		public int E_NotAlert;
		public GameObject Tip;
		public GameObject Prisoners;
		public enum Lock_Term{None,Laptop,Passcode,LockPickUp}
		public GameObject[] PlayerInJail_Pos,DoorstoBeOpened;
		public GameObject PlayerStartPosition, checkPointPosition,LockPickUp_Door,Passcode_Door,Laptop_Access,Door_forPickuP,Doorfor_Pass;
		/// <summary>
		/// First_Lock is placed in Start, and Sec_Lock and Third_Lock in Call_LockAgain as
		/// LockCount reaches 1 and then 2; None ends the chain.
		/// </summary>
		public Lock_Term First_Lock,Sec_Lock,Third_Lock;
		public GameObject[] EnemyPostions,ExtraObjs,Btns_ToTurnOff;
		public Enemy_Move_Points[] E_Pos;
		public int Passcode_Provider;
		/// <summary>
		/// Countdown in seconds copied to TotalTime; Call_Lvl_Cpanel also uses it to work out the
		/// time the player took.
		/// </summary>
		public float Timer;
		public float Door_LockPick_Time;
	}


	/// <summary>
	/// Set in Start by the first controller only and never cleared here.
	/// </summary>
	public static Game_Controller Instance;
	/// <summary>
	/// Index into Levels; Start, SetPlayer and the completion checks branch on it at 7, 11, 15 and
	/// 19.
	/// </summary>
	public int LevelNo;
	public bool isLoadThisLevel=false;
	public int testingMissionNo=0;
	public int testingLevelNo=0;
	public GameObject Player;
	public Level_Design[] Levels;
	public GameObject[] Drop_Objs,P_Cruiser,ContinueBtns,Passcode_imgs,Stealth_TImages;
	public Text[] GameUI_Texts,Passcode_Texts;
	public Text Acc,T,GO_Msg,T_E,Cash_Txt,Msg_Txt,Lock_Txt;
	private float TotalTime,LockTime;
	/// <summary>
	/// Stops a timer game over from firing again on every frame once TotalTime or LockTime has gone
	/// below zero.
	/// </summary>
	private bool Time_Chk=false;
	/// <summary>
	/// Alarm_Chk is shared by both timers, so once either one trips the alarm the other one does
	/// not trip it again.
	/// </summary>
	public bool Alarm_Chk=false,Lock_Chk=false,GO_Chk=false,FoundCode_Chk=false,Enemies_Killed=false,Walk_Chk=false;
	public GameObject Enemy,Lvl_Completed,Lvl_Failed,Lvl_Paused,Gameplay_Panel,Cam,Pk_Msg,Medkit,indicat,WC_Btn,Cash_Msg,Lock_Scene_Changer,Tutorial_Panel,TipText,Fade_C,GC_Anim,Mission_Des,Cam_HackMsg,PC_Msg;
	/// <summary>
	/// EnemyKilled counts kills reported through Enemy_Count; Code holds the last random passcode
	/// made in Get_Codes.
	/// </summary>
	int EnemyKilled=0,Code;
	public GameObject[] All_Enemies,GCA_Part,GO_Img,PlayerBody;
    public Material policeManMaterial,prisnerMaterial;
	public Image Xp_Img;
	/// <summary>
	/// PassCode is the one real code among those shown by Get_Codes; LockCount is how many lock
	/// points Call_LockPoint has placed.
	/// </summary>
	public int PassCode,LockCount;
	public GameObject Gameplay,Animations,F_Lock,C_Lock,Fader,Continue_Panel,JoyPad,Locator,Stealth_Btn,Gadget;
	public AudioClip GamePlayMusic,Alarm;
	public Texture[] EnemyFace;
	int F_N;

    public GameObject checkPointObj,Lk;
    public int Menu_Num;
    private bool Level_completeCheck = false;
	/// <summary>
	/// Counts Close_ContinuePanel calls and picks which ad action runs on each one.
	/// </summary>
	int MT;

    /**
     * For Singleton references initializing
     * */
    void Awake(){
        // Registers with the GameController singleton in Awake, before any Start code runs.
        Singleton<GameController>.Instance.gameControllerJalvabex = this;
    }


	void Start ()
	{
        if (Instance == null)
        {
            Instance = this;
        }
        // Mission 2 uses the entries from index 20 on; saved Level 3 gives LevelNo 22 there and 2
        // otherwise.
        if (Singleton<GameController>.Instance.SelectedMission == 2)
        {
            LevelNo = PlayerPrefs.GetInt("Level") - 1 + 20;
        }
        else
        {
            LevelNo = PlayerPrefs.GetInt("Level") - 1;
        }
		// Levels from index 16 on get thicker fog and a solid-color camera background.
		if( LevelNo > 15 )
		{
            RenderSettings.fogDensity = 0.02f;
			Cam.GetComponent<Camera>().clearFlags = CameraClearFlags.Color;
		}
		// Shows the level as a 1-based number.
		GameUI_Texts[1].text = (LevelNo + 1).ToString();
		if(Levels[LevelNo].ExtraObjs.Length > 0)
		{
			for(int i=0;i<= Levels[LevelNo].ExtraObjs.Length-1;i++)
			{
				Levels[LevelNo].ExtraObjs[i].SetActive(true);	
			}
		}
        if(Levels[LevelNo].Btns_ToTurnOff.Length > 0)
        {
            for (int j = 0; j <= Levels[LevelNo].Btns_ToTurnOff.Length - 1; j++)
            {
                Levels[LevelNo].Btns_ToTurnOff[j].SetActive(false);
            }
        }
		// Without a Lock_Scene_Changer no lock point is placed and LockCount stays 0.
		if(Lock_Scene_Changer != null)
		{
			Call_LockPoint(Levels[LevelNo].First_Lock);
		}
		TotalTime = Levels[LevelNo].Timer;
		LockTime = Levels[LevelNo].Door_LockPick_Time;
		// Shows the total number of enemies in the level.
		T_E.text = Levels[LevelNo].EnemyPostions.Length.ToString();
		for(int i=0;i <= Levels[LevelNo].EnemyPostions.Length-1;i++)
		{
			// Each enemy copies the position and rotation of its marker.
			GameObject EN = Instantiate (Enemy, Levels[LevelNo].EnemyPostions[i].transform.position,Quaternion.identity);
			EN.transform.rotation =  Levels[LevelNo].EnemyPostions[i].transform.rotation;
			EN.GetComponent<Enemy_Behaviour>().Enemy_E.SetActive(true);

			//for main objective
			if(EN.GetComponent<EnemyCommonBehaviour>() && Levels[LevelNo].indexOfMainObjective != -1 && LevelNo>19 && i == Levels[LevelNo].indexOfMainObjective)
			{
				EN.GetComponent<EnemyCommonBehaviour>().isMainEnemy = true;
			}

			// Picks a face from indices 0 to 3 (the upper bound is exclusive), so EnemyFace needs
			// at least four textures; child meshes 0, 7 and 8 all get the same face.
			F_N = Random.Range(0,4);
			EN.transform.GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = EnemyFace[F_N];
			EN.transform.GetChild(7).gameObject.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = EnemyFace[F_N];
			EN.transform.GetChild(8).gameObject.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = EnemyFace[F_N];
			// Child 5 is shown on about half of the enemies.
			if(Random.Range(0,2) == 0)
			{
				EN.transform.GetChild(5).gameObject.SetActive(true);
			}
			else
			{
				EN.transform.GetChild(5).gameObject.SetActive(false);
			}
			// On level index 0, Enemies_Killed starts true, so solving the locks alone can finish
			// the level; on indices 0 and 2 the first enemy spawns with Enemy_E turned off.
			if(LevelNo == 0 || LevelNo == 2)
			{
				if (LevelNo == 0)
				{
					Enemies_Killed=true;
				}
				if(i==0)
				{
					EN.GetComponent<Enemy_Behaviour>().Enemy_E.SetActive(false);
				}
			}
			switch (Levels[LevelNo].E_Pos[i].AttackType)
			{
			case "Unarmed":
				EN.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Unarmed;
				break;
			case "Knife":
				EN.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Knife_Or_Rod;
				break;
			case "Pistol":
				EN.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Pistol;
				break;
			case "Rifle":
				EN.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Rifle;
				break;
			}
			if (!Levels [LevelNo].E_Pos [i].Walk) {
				EN.GetComponent<Enemy_Behaviour> ().StartState = Enemy_Behaviour.Enemy_StartState.Idle;
			} else {
				EN.GetComponent<Enemy_Behaviour> ().StartState = Enemy_Behaviour.Enemy_StartState.Walk2D;
				EN.GetComponent<Enemy_Behaviour> ().Enemy_Destinations = new GameObject[Levels [LevelNo].E_Pos [i].Move_Pos.Length];
				for (int p = 0; p <= Levels [LevelNo].E_Pos [i].Move_Pos.Length - 1; p++) {
					EN.GetComponent<Enemy_Behaviour> ().Enemy_Destinations [p] = Levels [LevelNo].E_Pos [i].Move_Pos [p];

				}
			}
			// Flags only the first E_NotAlert enemies, counted by spawn order.
			if(i < Levels[LevelNo].E_NotAlert)
			{
				EN.GetComponent<Enemy_Behaviour>().First_Enemy = true;
			}
		}
		if(Levels[LevelNo].Prisoners != null)
		{
			Levels[LevelNo].Prisoners.SetActive(true);
		}
		if(Constants.isMusicOn())
			if(SoundController.instance)
				SoundController.instance.PlayInGameMusic();
		// Shows the weapon button once any weapon has been picked up in an earlier session.
		if(PlayerPrefs.GetInt("WeaponPicked",0)>=1)
		{
			WC_Btn.SetActive(true);
		}
		Levels[LevelNo].Tip.SetActive(true);
		// The stealth button stays hidden on level indices 0 to 10.
		if (LevelNo < 11) {
			Stealth_Btn.SetActive (false);
		}
		// Both calls are delayed by half a second.
		Invoke ("Mission_Description", 0.5f);
		Invoke ("OpenDoortobeOpened", 0.5f);
        // CheckForCheckPoint sets where the player stands, and SetPlayer then sets which body is
        // shown.
        CheckForCheckPoint();
        SetPlayer();
	}

    /// <summary>
    /// For indices above 19, a saved "checkPoint_&lt;LevelNo&gt;" value of "true" spawns the player
    /// at the checkpoint and hides the trigger; otherwise the player starts at the start marker and
    /// the trigger is moved onto the checkpoint. The key is kept between restarts, and nothing here
    /// clears it.
    /// </summary>
    void CheckForCheckPoint()
    {
		if (LevelNo > 19) //for new stealth levels
		{
			if(PlayerPrefs.GetString("checkPoint_"+LevelNo,"false").Equals("true"))
			{
                Player.transform.position = Levels[LevelNo].checkPointPosition.transform.position;
                Player.transform.rotation = Levels[LevelNo].checkPointPosition.transform.rotation;
                checkPointObj.SetActive(false);
            }else
			{
                Player.transform.position = Levels[LevelNo].PlayerStartPosition.transform.position;
                Player.transform.rotation = Levels[LevelNo].PlayerStartPosition.transform.rotation;
                checkPointObj.SetActive(true);
                checkPointObj.transform.position = Levels[LevelNo].checkPointPosition.transform.position;
			}
		}
		else
		{
			Player.transform.position = Levels[LevelNo].PlayerStartPosition.transform.position;
			Player.transform.rotation = Levels[LevelNo].PlayerStartPosition.transform.rotation;

		}
    }

	public void ReachedAtCheckPoint()
	{
		// Stored per LevelNo and read back by CheckForCheckPoint the next time this level loads.
		PlayerPrefs.SetString("checkPoint_"+LevelNo,"true");
		print("value is + " + PlayerPrefs.GetString("checkPoint_"+LevelNo, "true"));
	}

	/// <summary>
	/// Indices below 7 use body 0 and 7 to 19 use body 1. From 20 on the levelHandler's playerType
	/// decides: prisoner and policeMan both use body 0 with their own material. With no
	/// levelHandler, this method activates neither body.
	/// </summary>
	public void SetPlayer()
    {
        if (LevelNo < 20)
        {
            if (LevelNo < 7)
            {
                PlayerBody[0].SetActive(true);
                PlayerBody[1].SetActive(false);
            }
            else
            {
                PlayerBody[1].SetActive(true);
                PlayerBody[0].SetActive(false);
            }
        }
        else
        {
            if (Singleton<GameController>.Instance.levelHandler)
            {
                if (Singleton<GameController>.Instance.levelHandler.playerType == FurtherLevelHandler.PlayerType.prisoner)
                {
                    PlayerBody[0].GetComponent<SkinnedMeshRenderer>().material = prisnerMaterial;
                    PlayerBody[0].SetActive(true);
                }
                else if (Singleton<GameController>.Instance.levelHandler.playerType == FurtherLevelHandler.PlayerType.hero)
                {
                    PlayerBody[1].SetActive(true);
                }
                else if (Singleton<GameController>.Instance.levelHandler.playerType == FurtherLevelHandler.PlayerType.policeMan)
                {
                    PlayerBody[0].SetActive(true);
                    PlayerBody[0].GetComponent<SkinnedMeshRenderer>().material = policeManMaterial;
                }
            }
        }
    }

	public void Mission_Description()
	{
        Mission_Des.SetActive(true);
	}

	/// <summary>
	/// LockCount tells how many locks are already placed: at 1 it tries Sec_Lock, at 2 Third_Lock,
	/// and at 3 the chain is done. For example, with First_Lock Laptop and Sec_Lock None, the call
	/// at count 1 marks the level complete and, if every enemy is down and LevelNo is at most 19,
	/// calls Level_Complete after 4.5 seconds.
	/// </summary>
	public void Call_LockAgain()
	{
		switch(LockCount)
		{
		case 1:
			if(Levels[LevelNo].Sec_Lock != Level_Design.Lock_Term.None)
			{
				Call_LockPoint(Levels[LevelNo].Sec_Lock);
				Locator.SetActive(true);
			}
			else
			{
				Levels[LevelNo].GameComplete_Chk = true;
				if(Enemies_Killed==true && LevelNo<=19)
				{
					Invoke("Level_Complete",4.5f);
				}
			}
			break;
		case 2:
			if(Levels[LevelNo].Third_Lock != Level_Design.Lock_Term.None)
			{
				Call_LockPoint(Levels[LevelNo].Third_Lock);
				Locator.SetActive(true);
			}
			else
			{
				Levels[LevelNo].GameComplete_Chk = true;
				if(Enemies_Killed==true && LevelNo<=19)
				{
					Invoke("Level_Complete",4.5f);
				}
			}
			break;
		case 3:
			Levels[LevelNo].GameComplete_Chk = true;
			if(Enemies_Killed==true && LevelNo<=19)
			{
				Invoke("Level_Complete",4.5f);
			}
			break;
		}
		// Every call also idles the player and opens the continue panel, whether or not another
		// lock follows.
		Player.GetComponent<Player_BehaviourController>().Player_Idle();
		Open_ContinuePanel();
	}

	/// <summary>
	/// Moves Lock_Scene_Changer to the target for the lock type, at a height of -3.5, and renames
	/// it after that type. For every level except index 1, Upper_Level then moves it to the
	/// target's full position, including its height. LockCount goes up even for None.
	/// </summary>
	void Call_LockPoint(Level_Design.Lock_Term LOCK)
	{
		switch(LOCK)
		{
		case Level_Design.Lock_Term.Laptop:
			Lock_Scene_Changer.transform.position = Levels[LevelNo].Laptop_Access.transform.position;
			Lock_Scene_Changer.transform.position = new Vector3(Levels[LevelNo].Laptop_Access.transform.position.x,-3.5f,Levels[LevelNo].Laptop_Access.transform.position.z);
			Lock_Scene_Changer.name = "Laptop";
			Lock_Scene_Changer.SetActive(true);
			break;
		case Level_Design.Lock_Term.Passcode:
			Lock_Scene_Changer.transform.position = Levels[LevelNo].Passcode_Door.transform.position;
			Lock_Scene_Changer.transform.position = new Vector3(Levels[LevelNo].Passcode_Door.transform.position.x,-3.5f,Levels[LevelNo].Passcode_Door.transform.position.z);
			Lock_Scene_Changer.name = "Passcode";
			Lock_Scene_Changer.SetActive(true);
			break;
		case Level_Design.Lock_Term.LockPickUp:
			Lock_Scene_Changer.transform.position = Levels[LevelNo].LockPickUp_Door.transform.position;
			Lock_Scene_Changer.transform.position = new Vector3(Levels[LevelNo].LockPickUp_Door.transform.position.x,-3.5f,Levels[LevelNo].LockPickUp_Door.transform.position.z);
			Lock_Scene_Changer.name = "LockPickUp";
			Lock_Scene_Changer.SetActive(true);
			break;
		}
		if (LevelNo != 1) {
			Upper_Level (LOCK);
		}
		LockCount++;
	}
		

	void Upper_Level(Level_Design.Lock_Term L)
	{
		switch(L)
		{
		case Level_Design.Lock_Term.Laptop:
			Lock_Scene_Changer.transform.position = Levels[LevelNo].Laptop_Access.transform.position;
			break;
		case Level_Design.Lock_Term.Passcode:
			Lock_Scene_Changer.transform.position = Levels[LevelNo].Passcode_Door.transform.position;
			break;
		case Level_Design.Lock_Term.LockPickUp:
			Lock_Scene_Changer.transform.position = Levels[LevelNo].LockPickUp_Door.transform.position;
			break;
		}
	}

	/// <summary>
	/// "L", "P" and "LP" turn the player to face the laptop, passcode door or lock-pick door, and
	/// all enemy animators are frozen while the lock is in use.
	/// </summary>
	public void Player_Lock_Rot(string S)
	{
		switch(S)
		{
		case "L":
			Player.transform.rotation = Levels[LevelNo].Laptop_Access.transform.rotation;
			break;
		case "P":
			Player.transform.rotation = Levels[LevelNo].Passcode_Door.transform.rotation;
			break;
		case "LP":
			Player.transform.rotation = Levels[LevelNo].LockPickUp_Door.transform.rotation;
			break;
		}
		Stop_EnemiesOnLock();
	}

	/// <summary>
	/// Freezes every object tagged Enemy by turning off its Animator; Active_EnemiesOnLock turns
	/// them back on and is called from Close_ContinuePanel.
	/// </summary>
	public void Stop_EnemiesOnLock()
	{
		GameObject[] E_l = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject g in E_l)
		{
			g.GetComponent<Animator>().enabled = false;
		}
	}

	public void Active_EnemiesOnLock()
	{
		GameObject[] E_l = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject g in E_l)
		{
			g.GetComponent<Animator>().enabled = true;
		}
	}

	/// <summary>
	/// Shows the stealth tip images, and Stop_StealthTips hides them 6 seconds later.
	/// </summary>
	public void StealthTip()
	{
        foreach (GameObject img in Stealth_TImages)
        {
            img.SetActive(true);
        }
		StartCoroutine(Stop_StealthTips());
	}

	IEnumerator Stop_StealthTips()
	{
		yield return new WaitForSeconds(6);
		
		foreach (GameObject img in Stealth_TImages)
		{
			img.SetActive(false);
		}
	}

	public void Show_Tip()
	{
		print("I am GOGO");
		// The "Tip" pref makes this tip show once across all sessions; it is hidden after 7.5
		// seconds.
		if(PlayerPrefs.GetInt("Tip",0)==0)
		{
            TipText.SetActive(true);
        	PlayerPrefs.SetInt("Tip",1);
            StartCoroutine(Stop_Tip());
		}
	}

	IEnumerator Stop_Tip()
	{
		yield return new WaitForSeconds(7.5f);
        TipText.SetActive(false);
	}

	public void Alert_AllCrusiers()
	{
		for (int i = 0; i <= P_Cruiser.Length - 1; i++) {
			P_Cruiser [i].GetComponent<Enemy_FrontView> ().Kill_Colliders ();
		}
	}

	/// <summary>
	/// The test Length-1 &gt; EnemyKilled is true for every kill except the last: with 5 enemies,
	/// kills one to four take the first branch and the fifth takes the else branch. Each enemy is
	/// removed from the indicator and destroyed 1.5 seconds later.
	/// </summary>
	public void Enemy_Count(GameObject E)
	{
		Enemy_Behaviour enemyScript = E.GetComponent<Enemy_Behaviour>();

		if( Levels[LevelNo].EnemyPostions.Length-1 > EnemyKilled )
		{
			EnemyKilled++;
			indicat.GetComponent<Indicator>().Enemies.Remove(E);
			StartCoroutine(Destroy_E(E));
            // The drop depends on the enemy's attack. If the saved "Weapon" tier already covers
            // that weapon (1 bat, 2 pistol, 3 rifle), Drop_Objs[4] drops instead of the weapon.
            switch (enemyScript.Enemy_Attack)
            {
                case "Punch":
                    // Drop is declared in the first case; all sections of a switch share one
                    // scope, so the later cases assign the same variable.
                    GameObject Drop = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity);
                    Drop.transform.position += Vector3.up;
                    break;
                case "BatAttack":
                    if (PlayerPrefs.GetInt("Weapon") >= 1)
                    {
                        Drop = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity);
                    }
                    else
                    {
                        Drop = Instantiate(Drop_Objs[0], E.transform.position, Quaternion.identity);
                    }
                    Drop.transform.position += Vector3.up;
                    break;
                case "PistolFire":
                    if (PlayerPrefs.GetInt("Weapon") >= 2)
                    {
                        Drop = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity);
                    }
                    else
                    {
                        Drop = Instantiate(Drop_Objs[1], E.transform.position, Quaternion.Euler(0, 0, 90));
                    }
                    Drop.transform.position += Vector3.up;
                    break;
                case "RifleFire":
                    if (PlayerPrefs.GetInt("Weapon") >= 3)
                    {
                        Drop = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity);
                    }
                    else
                    {
                        Drop = Instantiate(Drop_Objs[2], E.transform.position, Quaternion.identity);
                    }
                    Drop.transform.position += Vector3.up;
                    break;

            }
        }
		else
		{
			EnemyKilled++;
			StartCoroutine(Destroy_E(E));
			indicat.GetComponent<Indicator>().Enemies.Remove(E);
			// The last kill drops nothing. Level_Complete still needs GameComplete_Chk to be true,
			// and new levels from index 20 on finish through GameCompleteOfNewLevels instead.
			Enemies_Killed=true;
            if (LevelNo<=19)
            {
			    Invoke("Level_Complete",3);  
            }
		}
		Count_EnemyKilled();
	}	

	/// <summary>
	/// I, from 0 to 2, picks which shown code is the real one. Each image gets its own random code
	/// from 1111 to 9998, written to Passcode_Texts i and i+3, so that array needs three more
	/// entries than Passcode_imgs.
	/// </summary>
	public void Get_Codes()
	{
        PC_Msg.SetActive(true);
		int I = UnityEngine.Random.Range (0, 3);
		for (int i = 0; i <= Passcode_imgs.Length - 1; i++) {
			Passcode_imgs [i].SetActive (true);
			Code = UnityEngine.Random.Range (1111, 9999);
			Passcode_Texts [i].text = Code.ToString ();
			Passcode_Texts [i+3].text = Code.ToString ();
			if (I == i) {
				PassCode = Code;
			}
		}
		FoundCode_Chk = true;
		StartCoroutine(Close_PCMsg());
	}

	/// <summary>
	/// Hides the message 3 seconds after Get_Codes shows it.
	/// </summary>
	IEnumerator Close_PCMsg()
	{
		yield return new WaitForSeconds(3f);
		PC_Msg.SetActive(false);
		StopCoroutine(Close_PCMsg());
	}

	IEnumerator Tutorial()
	{
		yield return new WaitForSeconds(3);
		Tutorial_Panel.GetComponent<MainTutorial>().Active_Panel3();
	}

	IEnumerator Destroy_E(GameObject En)
	{
		yield return new WaitForSeconds(1.5f);
		Destroy(En);
	}


	/// <summary>
	/// While Time.timeScale is 0, deltaTime is 0, so both timers stop during pause and after
	/// completion.
	/// </summary>
	void Update () {
		TotalTime -= Time.deltaTime;
		if(Walk_Chk==true)
		{
			Player.transform.Translate(Vector3.forward * Time.deltaTime);			
		}
		// The int cast truncates toward zero, so a TotalTime of -0.5 still reads 0, and game over
		// waits until it drops to -1 or below.
		if( (int)TotalTime >= 0 )
		{
			GameUI_Texts[3].text = ((int)TotalTime).ToString()+" Secs";
			// At 19.9 seconds the cast gives 19, which sends "Alert" to every object tagged Enemy,
			// starts the timer text animation and turns on the alarm audio when sound is on.
			if( (int)TotalTime < 20 && Alarm_Chk == false)
			{
				if(GameObject.FindGameObjectWithTag("Enemy")!= null)
				{
					All_Enemies=GameObject.FindGameObjectsWithTag("Enemy");
					for(int i = 0 ; i <= All_Enemies.Length - 1 ; i++)
					{
						All_Enemies[i].SendMessage("Alert");
					}
				}
				GameUI_Texts[3].GetComponent<Animator>().enabled = true;
				if(Constants.isSoundOn())
					GetComponent<AudioSource>().enabled=true;
				Alarm_Chk = true;
			}
		}
		else if(Time_Chk == false)
		{
			Level_GameOver("TIME");
			Time_Chk = true;
		}
		// The lock-pick countdown runs only while Lk is assigned.
		if(Lk!=null)
		{
			LockTime -= Time.deltaTime;
			if( (int)LockTime >= 0 )
			{
				Lock_Txt.text = "Remaining Time : "+((int)LockTime).ToString();
				if( (int)LockTime < 20 && Alarm_Chk == false)
				{
					print("zalterio :  " + LockTime);
					if(Constants.isSoundOn())
						GetComponent<AudioSource>().enabled=true;

					Alarm_Chk = true;
				}
			}
			else if(Time_Chk == false)
			{
				// Lock_Chk makes the failed panel hide the object named "Lock", and makes Continue
				// keep Time_Chk set.
				Lock_Chk = true;
				F_Lock.GetComponent<Moving_Pin>().False_Lock = true;
				Level_GameOver("TIME");
				Time_Chk = true;
			}
		}
	}

	/// <summary>
	/// Any key other than the listed ones leaves the previous message in place.
	/// </summary>
	public void Level_GameOver_Text(string Msg)
	{
		switch(Msg)
		{
		case "CAM":
			GO_Msg.text = "THEIR SECURITY CAMERAS DETECTED YOU!,YOU CAN\'T HIDE NOW.";
			break;
		case "ENEMY":
			GO_Msg.text = "BRUTAL GUARDS ATTACKS MADE YOU PASS OUT.";
			break;
		case "WINDOW":
				GO_Msg.text = "A GUARD SAW YOU AND CALLED FOR BACKUP.";
			break;
		case "TIME":
			GO_Msg.text = "YOU CAN\'T ESCAPE NOW,THEIR BACKUP IS HERE.";
			break;
		case "LASER":
				GO_Msg.text = "YOU TOUCHED LASERS,USE LASER DETECTION GADGET TO FIND THEM.";
			break;
		case "FAILEDTOHACK":
			GO_Msg.text = "YOU FAILED TO HACK LASERS AND INSTEAD TRIGGERED AN ALARM.";
			break;
		}
	}

	public void Count_EnemyKilled()
	{
		// Shows the enemies still left, for example 5 - 2 = 3.
		GameUI_Texts[0].text = (Levels[LevelNo].EnemyPostions.Length - EnemyKilled).ToString();
	}
	
	public void Count_Health(float Life)
	{
		GameUI_Texts[2].text = Life.ToString()+"%";
    }

    /// <summary>
    /// Completion shows only after GameComplete_Chk is true. Call_Lvl_Cpanel shows the panel one
    /// second later, while the player's input is released and the audio is turned off.
    /// </summary>
    public void Level_Complete()
	{
		if(Levels[LevelNo].GameComplete_Chk==true)
		{
			Gameplay_Panel.SetActive(false);
			StartCoroutine(Call_Lvl_Cpanel());
			GC_Anim.SetActive(true);
			Player.GetComponent<Player_BehaviourController>().PlayerBehaviour_OnBtnReleased();
			GetComponent<AudioSource>().enabled=false;
            if (AdsManager.Instance)
            {
                AdsManager.Instance.OnGameComplete();
            }
			// Marks, once, that level index 19 has been finished.
			if(LevelNo==19 && PlayerPrefs.GetInt("Once",0)==0)
			{
				PlayerPrefs.SetInt("Once",1);
			}
			if(Constants.isSoundOn())
				GetComponent<AudioSource>().enabled=false;
		}
	}
    // for new levels after 19
    public void GameCompleteOfNewLevels()
    {
        Levels[LevelNo].GameComplete_Chk = true;
        Level_Complete();
    }

    // disabling player control to trigger according animation
    public void DisablePlayerControl()
    {
        Levels[LevelNo].GameComplete_Chk = true;
        Gameplay_Panel.SetActive(false);
        GC_Anim.SetActive(true);
        Player.GetComponent<Player_BehaviourController>().PlayerBehaviour_OnBtnReleased();
    }
	/// <summary>
	/// Hides the player after 2 seconds, shows one of the first three GCA_Part objects, and then
	/// starts the completion panel 5 seconds later.
	/// </summary>
	IEnumerator Game_Complete_Anim()
	{
		yield return new WaitForSeconds(2);
		Player.SetActive(false);
		int N = Random.Range(0,3);
		GCA_Part[N].SetActive(true);
		yield return new WaitForSeconds(5);
		StartCoroutine(Call_Lvl_Cpanel());
	}

	IEnumerator Call_Lvl_Cpanel()
	{
		yield return new WaitForSeconds(1);
		GC_Anim.SetActive(false);
		// Shows the seconds used: a Timer of 300 with 212.4 left gives (int)87.6, which is 87.
		T.text = ((int)(Levels[LevelNo].Timer-TotalTime)).ToString()+" Secs";
		// The accuracy shown is a random whole number from 70 to 89.
		Acc.text = UnityEngine.Random.Range(70,90).ToString()+"%";
		Lvl_Completed.SetActive(true);
        Singleton<GameController>.Instance.UnlockNextStage();
        Level_completeCheck = true;
		// Stops time after the panel is up and the next stage is unlocked; ResumeBtn does not
		// close this panel, and the restart or menu buttons set time back to 1.
		Time.timeScale = 0;
        Menu_Num++;
	}

	public void Level_Paused()
	{
		Gameplay_Panel.SetActive(false);
		Lvl_Paused.SetActive(true);
        // Ad calls here and in the other buttons run only while the "remove_ads" pref is still
        // "0".
        if(PlayerPrefs.GetString("remove_ads", "0") == "0")
            AdsManager.Instance.OnGamePause();
		Time.timeScale = 0;
	}

	public void Level_GameOver(string GO_MSGT)
	{
        // Counts failures on level index 2, up to 5, on every call, including calls made after the
        // first game over.
        if (PlayerPrefs.GetInt("Lvl3") < 5 && LevelNo == 2)
        {
            PlayerPrefs.SetInt("Lvl3", PlayerPrefs.GetInt("Lvl3") + 1);
        }
		// GO_Chk lets the failed-panel coroutines and messages start once, until Continue clears
		// it.
		if(GO_Chk==false)
		{
			GO_Chk = true;
			Gameplay_Panel.SetActive(false);
			Player.GetComponent<Player_BehaviourController>().PlayerBehaviour_OnBtnReleased();
			StartCoroutine(Call_Lvl_Gpanel());
			StartCoroutine(GO_Fader());
			Level_GameOver_Text(GO_MSGT);
			Msg_Txt.text = string.Empty;
			// The failed panel shows the saved cash and XP fill, so the continue-for-cash option
			// can show the balance.
			Cash_Txt.text = PlayerPrefs.GetInt("Cash").ToString();
			Xp_Img.fillAmount = PlayerPrefs.GetFloat("Xp");
            if (AdsManager.Instance)
            {
                AdsManager.Instance.OnGameFail();
            }
			if(Constants.isSoundOn())
				GetComponent<AudioSource>().enabled=false;

			if(Constants.isSoundOn())
				GetComponent<AudioSource>().enabled=false;
			
		}
		foreach( GameObject Go in GO_Img)
		{
			Go.SetActive(true);
		}
		if(Constants.isSoundOn())
			GetComponent<AudioSource>().enabled=true;
	}

	IEnumerator GO_Fader()
	{
		yield return new WaitForSeconds(0.75f);
		GC_Anim.SetActive(true);
	}

	/// <summary>
	/// Shows the failed panel 2 seconds after the game over. GameObject.Find returns only active
	/// objects, so an object named "Lock" must be active here.
	/// </summary>
	IEnumerator Call_Lvl_Gpanel()
	{
		yield return new WaitForSeconds(2);
		foreach( GameObject Go in GO_Img)
		{
			Go.SetActive(true);
		}
		if(Constants.isSoundOn())
			GetComponent<AudioSource>().enabled=false;
		Gameplay_Panel.SetActive(false);
		Lvl_Failed.SetActive(true);
		if(Lock_Chk == true)
		{
			GameObject.Find("Lock").SetActive(false);
		}
	}

	public void ResumeBtn()
	{
		Gameplay_Panel.SetActive(true);
		Lvl_Paused.SetActive(false);
		Time.timeScale = 1;
	}

	/// <summary>
	/// Reloads the current scene with time back at normal speed.
	/// </summary>
	public void RestartBtn()
	{
        Time.timeScale = 1;
        if(PlayerPrefs.GetString("remove_ads", "0") == "0")
            AdsManager.Instance.OnReplayButton();
        Application.LoadLevel (Application.loadedLevel);
 	}

	/// <summary>
	/// The lines after LoadLevel still run in this call, saving whether the level was completed
	/// before going back to the menu.
	/// </summary>
	public void MenuBtn()
	{
		Time.timeScale = 1;
        if (PlayerPrefs.GetString("remove_ads", "0") == "0" && AdsManager.Instance)
        {
            AdsManager.Instance.OnMainMenuButton();
        }
        Application.LoadLevel (0);
		if(Level_completeCheck)
        {
            PlayerPrefs.SetInt("Gameplay_Check",1);
        }
        else
        {
            PlayerPrefs.SetInt("Gameplay_Check",0);
        }
    }
        
    //Video Continue Btn
    public void Vid_Continue_Btn()
	{
		ContinueBtns[0].SetActive(false);
        AdsManager.Instance.OnLoadingGameplay();
        Active_Continue_btn();
    }


	//Coins Continue Btn
	public void Cash_Continue_Btn()
	{
		ContinueBtns[1].SetActive(false);
		if(PlayerPrefs.GetInt("Cash")>=500)
		{
			PlayerPrefs.SetInt("Cash",PlayerPrefs.GetInt("Cash")-500);
			Cash_Txt.text = PlayerPrefs.GetInt("Cash").ToString();
			Active_Continue_btn();
		}
		else
		{
			Msg_Txt.text = "SORRY,NOT ENOUGH CASH!";
		}
	}

	//This is available in Both Cases
	public void Active_Continue_btn()
	{
		ContinueBtns[2].SetActive(true);
		Msg_Txt.text = "PRESS CONTINUE BUTTON TO RETURN TO GAME";
	}

	/// <summary>
	/// Revives the player, restores the gameplay view, and sets time back to normal.
	/// </summary>
	public void Continue()
	{
        ContinueBtns[2].SetActive(false);
        Player.GetComponent<Player_BehaviourController>().Return_Back_toLife();
		Cam.SendMessage("ReturnMode");
		Gameplay_Panel.SetActive(true);
		Lvl_Failed.SetActive(false);
		GameUI_Texts[3].GetComponent<Animator>().enabled=false;
		GC_Anim.SetActive(false);
		Time.timeScale = 1;
		// Gives at least 100 seconds back: 35 left becomes 100, while 140 stays 140. Alarm_Chk is
		// not cleared, so the alarm does not trip again.
		if (TotalTime <= 100) {
			TotalTime = 100;
		}
		// The next game over shows its panel again, and so does the level's timer running out,
		// unless a lock's timer ran out: LockTime stays spent and would end the game at once.
		GO_Chk = false;
		Time_Chk = Lock_Chk;
		if(Constants.isSoundOn())
			GetComponent<AudioSource>().enabled=false;
		Fader.SetActive(false);
	}

	public void Cash_Picked()
	{
		Cash_Msg.SetActive(true);
		StartCoroutine(Stop_CashMsg());
	}

	IEnumerator Stop_CashMsg()
	{
		yield return new WaitForSeconds(1.5f);
		Cash_Msg.SetActive(false);
	}

	/// <summary>
	/// Opens each listed door half a second after Start by turning on its Animator.
	/// </summary>
	void OpenDoortobeOpened()
	{
		if (Levels [LevelNo].DoorstoBeOpened.Length>0) {
			foreach (GameObject g in Levels[LevelNo].DoorstoBeOpened) {
				g.GetComponent<Animator>().enabled=true;
				StartCoroutine (Make_Carve(g));
			}
		}
	}

	public void Open_PickUPDoor()
	{
		if (Levels [LevelNo].Door_forPickuP != null) {
			Levels[LevelNo].Door_forPickuP.GetComponent<Animator>().enabled=true;
			StartCoroutine (Make_Carve(Levels[LevelNo].Door_forPickuP));
		}
	}
    /// <summary>
    /// After 1.5 seconds, lets any NavMeshObstacle on the door carve the navmesh once it stops
    /// moving, so agents path around the open door.
    /// </summary>
    IEnumerator Make_Carve(GameObject Door)
    {
        yield return new WaitForSeconds(1.5f);
        if(Door.GetComponent<UnityEngine.AI.NavMeshObstacle>())
        {
			Door.GetComponent<UnityEngine.AI.NavMeshObstacle> ().carving = true;
			Door.GetComponent<UnityEngine.AI.NavMeshObstacle> ().carveOnlyStationary = true;
        }
    }

	public void Open_PassDoor()
	{
		if (Levels [LevelNo].Doorfor_Pass != null) {
			Levels [LevelNo].Doorfor_Pass.GetComponent<Animator> ().enabled = true;
			StartCoroutine (Make_Carve (Levels [LevelNo].Doorfor_Pass));
		}
	}


	public void Open_ContinuePanel()
	{
		JoyPad.SetActive(false);
		Continue_Panel.SetActive(true);
	}

	/// <summary>
	/// The first three closings call OnReplayButton when an AdsManager exists, the fourth shows a
	/// rewarded video if one is ready, and later ones show no ad. Enemy animators frozen by
	/// Player_Lock_Rot start again here.
	/// </summary>
	public void Close_ContinuePanel()
	{
		JoyPad.SetActive(true);
		switch (MT) {
		case 0:
            if (AdsManager.Instance)
            {
                AdsManager.Instance.OnReplayButton();
            }
			break;
		case 1:
            if (AdsManager.Instance)
                AdsManager.Instance.OnReplayButton();
			break;
		case 2:
            if (AdsManager.Instance)
                AdsManager.Instance.OnReplayButton();
			break;
		case 3:
			if (AdsManager.Instance.HasRewardedVideo ()) {
				AdsManager.Instance.ShowRewardedVideo (100, "reward");
			}
			break;
		}
		MT++;
		Active_EnemiesOnLock();
		Gameplay_Panel.SetActive(true);
		Continue_Panel.SetActive(false);
	}

}
