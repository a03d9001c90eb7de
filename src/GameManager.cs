/*
 * Drives a game HUD. Each frame, unless group control is active, it copies energy, missile count,
 * flight state and team from the RobotConnector into sprites. Number-row, keypad and Enter presses
 * become item commands sent through main.Send_Control. Each command lights its matching HUD icon
 * and flashes the item AutoAlpha. A team change swaps the bar sprites and fades a blue background
 * in or out through Invoke calls that reschedule themselves.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public main _main;
	public RobotConnector _RobotConnector;
	
	public bool _bIsRedTeam = true;
	public UISprite _sprTeamColor;
	public UISprite _sprTeamColor2;
	public UISprite _sprTeamColor2m;
	public UILabel _lblTeamColorText;
	
	private float _fBlueAlpha;
	
	public Transform _trBatteryBar;
	
	public bool _bIsFlying = true;
	public int _nEnergy = 6;
	public UISprite _UISprBatteryEF;
	/// <summary>
	/// ShowEnergy and HideEnergy loop over exactly six entries, so all six slots must be assigned.
	/// </summary>
	public UISprite[] _sprEnergy = new UISprite[6];
	
	public UISprite _sprBackSpace;
	
	public UISprite _sprEnterBtn;
	public UISprite _spr1Btn;
	public UISprite _spr2Btn;
	public UISprite _spr3Btn;
	public UISprite _spr4Btn;
	public UISprite _spr5Btn;
	
	public int _nMissileQuantity = 10;
	/// <summary>
	/// MissileQuantity loops over exactly ten entries, one per missile icon.
	/// </summary>
	public UISprite[] _sprMissile = new UISprite[10];
	public UISprite[] _UISprGameUI = new UISprite[6];
	public AutoAlpha _scrGameItem;

	public GroupControlManager _GroupControlManager;
	
	// Use this for initialization
	void Start () {
		// Draws the icons from the inspector defaults before Update starts comparing them with the
		// robot's values.
		ShowEnergy();
		MissileQuantity();
	}
	
	#region Game - Item / Onoff
	
	public void Capture()
	{
	}
	
	public void Fire_Missile()
	{
		// Each item sends its own control code, then lights its icon, from index 0 for the missile
		// to 5 for heading lock.
		_main.Send_Control(16);
		Show_GameUI(0);
	}
	
	public void Game_Shild()
	{
		_main.Send_Control(17);
		Show_GameUI(1);
	}
	
	public void Game_Demon()
	{
		_main.Send_Control(18);
		Show_GameUI(2);
	}
	
	public void Game_WaterBomb()
	{
		_main.Send_Control(19);
		Show_GameUI(3);
	}
	
	public void Game_Booster()
	{
		_main.Send_Control(20);
		Show_GameUI(4);
	}
	
	public void Game_HeadingLock()
	{
		_main.Send_Control(21);
		Show_GameUI(5);
	}
	
	void Show_GameUI(int p_Num)
	{
		// Every icon is hidden first, so only the chosen one stays lit.
		foreach (UISprite cur in _UISprGameUI)
		{
			cur.enabled = false;
		}
		
		if (_UISprGameUI[p_Num] != null)
		{
			_UISprGameUI[p_Num].enabled = true;
		}
		
		// FlashIcon makes the item sprite fully opaque, then AutoAlpha fades it down until it
		// drops below zero.
		_scrGameItem.FlashIcon();
	}
	
	public void MissileQuantity()
	{
		// The first _nMissileQuantity icons are shown and the rest hidden; 3 shows indices 0 to 2,
		// 0 or less hides all of them, and 10 or more shows all.
		for (int i=0; i<10; i++)
		{
			if (i >= _nMissileQuantity)
			{
				_sprMissile[i].enabled = false;
			}
			else
			{
				_sprMissile[i].enabled = true;
			}
		}
	}
	
	public void ShowEnergy()
	{
		for (int i=0; i<6; i++)
		{
			if (i >= _nEnergy)
			{
				_sprEnergy[i].enabled = false;
			}
			else
			{
				_sprEnergy[i].enabled = true;
			}
		}
	}
	
	public void HideEnergy()
	{
		for (int i=0; i<6; i++)
		{
			_sprEnergy[i].enabled = false;
		}
	}
	
	/// <summary>
	/// Sends 193 while red and 192 while blue; the local team flag changes only when
	/// Update_TeamCheck sees the robot report a different team.
	/// </summary>
	public void ChangeTeam()
	{
		if (_bIsRedTeam)
		{
			_main.Send_Control(193);
		}
		else
		{
			_main.Send_Control(192);
		}
	}
	
	#endregion // Game - Item / Onoff
	
	#region Background EFX
	
	/// <summary>
	/// Applies the current alpha, then adds half the frame time and reschedules itself after 0.01
	/// s; the chain stops once the applied alpha reaches 1 or more.
	/// </summary>
	void Blue_Up()
	{
		_main._texBG_Blue.color = new Color(1,1,1,_fBlueAlpha);
		
		if (_fBlueAlpha < 1)
		{
			_fBlueAlpha += Time.deltaTime * 0.5f;
			Invoke("Blue_Up", 0.01f);
		}
	}
	
	/// <summary>
	/// Works like Blue_Up in reverse and stops once the applied alpha reaches 0 or less.
	/// </summary>
	void Blue_Down()
	{
		_main._texBG_Blue.color = new Color(1,1,1,_fBlueAlpha);
		
		if (_fBlueAlpha > 0)
		{
			_fBlueAlpha -= Time.deltaTime * 0.5f;
			Invoke("Blue_Down", 0.01f);
		}
	}
	
	#endregion // Background EFX
	
	#region Update
	
	// Update is called once per frame
	void Update () {

		// While group control is active, no HUD syncing or key handling runs, so item keys do
		// nothing.
		if (_GroupControlManager._bIsGroupControl)
		{
			return;
		}
		
		Update_EnergyCheck();
		Update_MissileCheck();
		Update_Key_BackSpace();
		Update_Key_Enter();
		Update_Key1();
		Update_Key2();
		Update_Key3();
		Update_Key4();
		Update_Key5();
		Update_FlightStateCheck();
		Update_TeamCheck();
	}
	
	void Update_EnergyCheck()
	{
		// Redraws only when the robot's reported energy differs from the cached value.
		if (_nEnergy == _RobotConnector._nEnergy)
		{
			return;
		}
		
		_nEnergy = _RobotConnector._nEnergy;
		ShowEnergy();
	}
	
	void Update_MissileCheck()
	{
		if (_nMissileQuantity == _RobotConnector._nMissile)
		{
			return;
		}
		
		_nMissileQuantity = _RobotConnector._nMissile;
		MissileQuantity();
	}
	
	void Update_Key_BackSpace()
	{
		// GetKeyDown triggers the action once per press, while GetKey keeps the button sprite lit
		// for as long as the key is held.
		if(Input.GetKeyDown(KeyCode.Backspace))
		{
			Capture();
		}

		if(Input.GetKey(KeyCode.Backspace))
		{
			_sprBackSpace.enabled = true;
		}
		else
		{
			_sprBackSpace.enabled = false;
		}
	}
	
	void Update_Key_Enter()
	{
		// Enter on either the main keyboard or the keypad fires a missile.
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			Fire_Missile();
		}

		if(Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter))
		{
			_sprEnterBtn.enabled = true;
		}
		else
		{
			_sprEnterBtn.enabled = false;
		}
	}
	
	void Update_Key1()
	{
		if(Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
		{
			Game_Shild();
		}
		
		if(Input.GetKey(KeyCode.Alpha1) || Input.GetKey(KeyCode.Keypad1))
		{
			_spr1Btn.enabled = true;
		}
		else
		{
			_spr1Btn.enabled = false;
		}
	}
	
	void Update_Key2()
	{
		if(Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
		{
			Game_Demon();
		}
		
		if(Input.GetKey(KeyCode.Alpha2) || Input.GetKey(KeyCode.Keypad2))
		{
			_spr2Btn.enabled = true;
		}
		else
		{
			_spr2Btn.enabled = false;
		}
	}
	
	void Update_Key3()
	{
		if(Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
		{
			Game_WaterBomb();
		}
		
		if(Input.GetKey(KeyCode.Alpha3) || Input.GetKey(KeyCode.Keypad3))
		{
			_spr3Btn.enabled = true;
		}
		else
		{
			_spr3Btn.enabled = false;
		}
	}
	
	void Update_Key4()
	{
		if(Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4))
		{
			Game_Booster();
		}
		
		if(Input.GetKey(KeyCode.Alpha4) || Input.GetKey(KeyCode.Keypad4))
		{
			_spr4Btn.enabled = true;
		}
		else
		{
			_spr4Btn.enabled = false;
		}
	}
	
	void Update_Key5()
	{
		if(Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Keypad5))
		{
			Game_HeadingLock();
		}
		
		if(Input.GetKey(KeyCode.Alpha5) || Input.GetKey(KeyCode.Keypad5))
		{
			_spr5Btn.enabled = true;
		}
		else
		{
			_spr5Btn.enabled = false;
		}
	}
	
	void Update_FlightStateCheck()
	{
		// Status 1 means flying and any other value counts as landed. The early returns skip work
		// while the flag already agrees, and 0 is the only landed status that returns early.
		if (_bIsFlying && _RobotConnector._nFlightStatus == 1)
		{
			return;
		}
		if (!_bIsFlying && _RobotConnector._nFlightStatus == 0)
		{
			return;
		}

		
		if (_RobotConnector._nFlightStatus == 1)
		{
			_bIsFlying = true;
			ShowEnergy();
		}
		else
		{
			_bIsFlying = false;
			// Landing empties the battery bar and hides every energy icon; taking off redraws the
			// icons from the cached _nEnergy.
			_trBatteryBar.localScale = new Vector3(0,1,1);
			HideEnergy();
		}
	}
	
	void Update_TeamCheck()
	{
		// Team 0 is red and any other value blue; the early returns skip work while the flag
		// already agrees.
		if (_bIsRedTeam && _RobotConnector._nTeam == 0)
		{
			return;
		}
		if (!_bIsRedTeam && _RobotConnector._nTeam == 1)
		{
			return;
		}

		
		if (_RobotConnector._nTeam == 0)
		{
			_bIsRedTeam = true;
			_sprTeamColor.spriteName = "Img_Bar_Red";
			_sprTeamColor2.spriteName = "Img_Bar_Red";
			_sprTeamColor2m.spriteName = "Img_Bar_Red";
			_lblTeamColorText.text = "Team\nRed";
			// Cancelling the opposite fade first keeps the two Invoke chains from both changing
			// the background alpha.
			CancelInvoke("Blue_Up");
			Blue_Down();
		}
		else
		{
			_bIsRedTeam = false;
			_sprTeamColor.spriteName = "Img_Bar_Blue";
			_sprTeamColor2.spriteName = "Img_Bar_Blue";
			_sprTeamColor2m.spriteName = "Img_Bar_Blue";
			_lblTeamColorText.text = "Team\nBlue";
			CancelInvoke("Blue_Down");
			Blue_Up();
		}
	}
	
	#endregion // Update
}
