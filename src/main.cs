/*
 * Runs the main control screen for up to ten drones. Keyboard keys and on-screen buttons set
 * direction flags, and each frame turns those flags into left and right stick values held within
 * adjustable limits. A self-rescheduling timer passes those values to Send_Control every 0.06 s,
 * and Send_Control writes them through the RobotConnector slots. The current slot is the 1-based
 * _nCurConnectDrone held by GroupControlManager, and _eCurDroneType decides per slot whether
 * serial or BLE calls are used. Connecting runs in order: port search, port pick, then for CoDrone
 * a BLE scan and a device pick, after which UI_Centrol sets _bIsSetUI and sends start going out.
 * While ProgramManager records, each change of a direction flag is stored as a move cell with its
 * elapsed time.
 */
using UnityEngine;
using System;
public class main : MonoBehaviour {
	public UILabel _lblSelectedBLE_Name;
	public UIPopupList _UIPortList;
	public GameObject _BtnConnect;
	public GameObject _BtnDisconnect;
	public GameObject _BtnDeviceManager;
	/// <summary>
	/// Set by Search_Ports and cleared 0.1 s after OnSearchCompleted fills the port list;
	/// Connect_Port ignores clicks while it is set, so a stale or half-built list is never used.
	/// </summary>
	bool _bProhibitionTime = false;
		///////////////////// BLE /////////////////////
	public RobotConnector[] _RobotConnector = new RobotConnector[ 10 ];
	/// <summary>
	/// Set true by Connect_Port and false by Disconnect_Port for the current slot; nothing in this
	/// class reads it.
	/// </summary>
	public bool[] _bIsConnecting = new bool[ 10 ];
	public TrimManager[] _TrimManager = new TrimManager[ 10 ];
	
	/// <summary>
	/// Becomes true in UI_Centrol and false in UI_Outside; Send_Control sends nothing while it is
	/// false, and Update_BLE handles scan results only while it is false.
	/// </summary>
	public bool _bIsSetUI = false;
	public UIPopupList _UIDroneList;
	/// <summary>
	/// Per-slot drone type written by Change_Baudrate; it chooses serial or BLE calls in
	/// Send_Control, battery display, disconnect and quit handling.
	/// </summary>
	public EDroneType[] _eCurDroneType	 = new EDroneType[ 10 ];
	public GameObject _BtnDroneList;
	
	/////////////////// BLE_SELECT ////////////////////
	public GameObject _goBLESelectSet;
	public GameObject[] _goBLE_Button = new GameObject[6];
	public UILabel[] _lblBLE_Name = new UILabel[6];
	public UILabel[] _lblBLE_Distance = new UILabel[6];
	bool _bIsDiscovery = false;
	public GameObject _goBtnDiscovery;
	public GameObject _goDiscoveryRotor;
	public GameObject _goConnectingRotor;
	public UISprite[] _sprBookMark = new UISprite[ 6 ];
	
	public AutoRotate[] _scrPropeller = new AutoRotate[ 4 ];
	public ProgramManager _ProgramManager;
	public GameManager _GameManager;
	public GameObject _goGameUIBox;
	public GameObject _goCoDroneUIBox;
	public GroupControlManager _GroupControlManager;
	public CoDronSensorManager _CoDronSensorManager;
	public EMode _eControlMode = EMode.A;
	public UILabel _lblControlModeText;
	public UISprite _sprModeL_U;
	public UISprite _sprModeL_D;
	public UISprite _sprModeL_L;
	public UISprite _sprModeL_R;
	public UISprite _sprModeL_F;
	public UISprite _sprModeL_B;
	public UISprite _sprModeL_LT;
	public UISprite _sprModeL_RT;
	public UISprite _sprModeR_U;
	public UISprite _sprModeR_D;
	public UISprite _sprModeR_L;
	public UISprite _sprModeR_R;
	public UISprite _sprModeR_F;
	public UISprite _sprModeR_B;
	public UISprite _sprModeR_LT;
	public UISprite _sprModeR_RT;
	public UILabel _lblKeyName_LU;
	public UILabel _lblKeyName_LD;
	public UILabel _lblKeyName_LL;
	public UILabel _lblKeyName_LR;
	public UILabel _lblKeyName_RU;
	public UILabel _lblKeyName_RD;
	public UILabel _lblKeyName_RL;
	public UILabel _lblKeyName_RR;
	
	public UITexture _texBG_Red;
	public UITexture _texBG_Blue;
	
	/// <summary>
	/// Ramp setting from 0 to 10: at 0 the sticks jump straight to their limits, otherwise they
	/// move at (11 - _nDelay) * 100 units per second.
	/// </summary>
	public int _nDelay = 0;
	public UILabel _lblDelay;
	public UISprite _sprDelayBtn_M;
	public UISprite _sprDelayBtn_P;
	
	/// <summary>
	/// Offsets for the small drone model; Update_OffsetUI_Drone eases X, Y and roll back to 0 and Z
	/// back to 1.
	/// </summary>
	public float _fOffsetX;
	public float _fOffsetY;
	public float _fOffsetRoll;
	public float _fOffsetZ;
	public UISprite _sprOffsetBtn_XM;
	public UISprite _sprOffsetBtn_XP;
	public UISprite _sprOffsetBtn_YM;
	public UISprite _sprOffsetBtn_YP;
	public UISprite _sprOffsetBtn_RollM;
	public UISprite _sprOffsetBtn_RollP;
	public UISprite _sprOffsetBtn_ZM;
	public UISprite _sprOffsetBtn_ZP;
	public GameObject _goOffsetDrone;
	public Transform _trOffsetDron;
	
	public UISprite _sprTrimBox;
	public GameObject _goBtnTrim_Up;
	public GameObject _goBtnTrim_Dn;
	public Transform _trTrimUI;
	
	public UISprite _sprLeftBtn_W;
	public UISprite _sprLeftBtn_S;
	public UISprite _sprLeftBtn_A;
	public UISprite _sprLeftBtn_D;
	public Transform _trValuePoint_L;
	/// <summary>
	/// Current stick values, kept within plus or minus the matching _nLim value; labels and sends
	/// use them doubled.
	/// </summary>
	public float _fControl_L_X;
	public float _fControl_L_Y;
	public UISprite _sprRightBtn_Up;
	public UISprite _sprRightBtn_Down;
	public UISprite _sprRightBtn_Left;
	public UISprite _sprRightBtn_Right;
	public Transform _trValuePoint_R;
	public float _fControl_R_X;
	public float _fControl_R_Y;
	/// <summary>
	/// Half-size of each stick range, kept between 10 and 50 by every editor in this class; the
	/// power-area sprites are drawn at twice this size.
	/// </summary>
	public int _nLim_L_X = 50;
	public int _nLim_L_Y = 50;
	public int _nLim_R_X = 50;
	public int _nLim_R_Y = 50;
	
	/// <summary>
	/// 0 to 4, chosen by Select_Axis; 0 makes Power_Reduce and Power_Expand reset a whole side, 1
	/// to 4 pick a single axis.
	/// </summary>
	public int _nSelectAxis;
	public UISprite _UISprPowerArea_L;
	public UISprite _UISprPowerArea_R;
	public UILabel _UILbl_Reduce;
	public UILabel _UILbl_Expand;
	public UILabel _UIlbl_Axis;
	public Transform _trKeyLeftBox;
	public Transform _trKeyRightBox;
	/// <summary>
	/// True while the matching power area is being dragged; Update_EditPower then sizes that area
	/// from the mouse.
	/// </summary>
	public bool _bIsEditPower_L;
	public bool _bIsEditPower_R;
	public int _nAreaL_MousePosX;
	public int _nAreaL_MousePosY;
	public int _nAreaR_MousePosX;
	public int _nAreaR_MousePosY;
	
	public TrailRenderer _trL;
	public TrailRenderer _trR;
	
	// Axis W/S
	public bool _bIsW;
	public bool _bIsS;
	public bool _bIsA;
	public bool _bIsD;
	/// <summary>
	/// Set by on-screen press and release handlers; the Update_Key methods OR them with the
	/// keyboard, so either source can hold a direction.
	/// </summary>
	public bool _bIsW_Click;
	public bool _bIsS_Click;
	public bool _bIsA_Click;
	public bool _bIsD_Click;
	/// <summary>
	/// Values seen on the previous frame; Update_CheckKey compares against them to spot presses and
	/// releases while recording.
	/// </summary>
	public bool _bIsW_Old;
	public bool _bIsS_Old;
	public bool _bIsA_Old;
	public bool _bIsD_Old;
	// Axis Up/Down/Left/Right
	public bool _bIsUp;
	public bool _bIsDown;
	public bool _bIsLeft;
	public bool _bIsRight;
	public bool _bIsUp_Click;
	public bool _bIsDown_Click;
	public bool _bIsLeft_Click;
	public bool _bIsRight_Click;
	public bool _bIsUp_Old;
	public bool _bIsDown_Old;
	public bool _bIsLeft_Old;
	public bool _bIsRight_Old;
	
	public UILabel _lblValueLX;
	public UILabel _lblValueLY;
	public UILabel _lblValueRX;
	public UILabel _lblValueRY;
	
	// D2D_1 (W/S)
	public bool _bIsUp_D1;
	public bool _bIsDn_D1;
	public bool _bIsUp_D2;
	public bool _bIsDn_D2;
	/// <summary>
	/// On-screen inputs used only by twin control: D1 feeds slot 0 and D2 feeds slot 1 in
	/// Send_Control.
	/// </summary>
	public bool _bIsUp_D1_Click;
	public bool _bIsDn_D1_Click;
	public bool _bIsLT_D1_Click;
	public bool _bIsRT_D1_Click;
	public bool _bIsUp_D2_Click;
	public bool _bIsDn_D2_Click;
	public bool _bIsLT_D2_Click;
	public bool _bIsRT_D2_Click;
	
	/// <summary>
	/// Landing hold: after a landing starts, Send_Control forces event 161 until _nCurLandingCount
	/// passes 10, which is 11 sends in a row.
	/// </summary>
	int _nLandingCount = 10;
	int _nCurLandingCount;
	public bool _bIsLanding;
	public UISprite _sprSpaceBtn;
	
	/// <summary>
	/// Stop hold, counted the same way as landing: event 161 is forced for 11 sends.
	/// </summary>
	int _nStopCount = 10;
	int _nCurStopCount;
	public bool _bIsStop;
	
	/// <summary>
	/// Reset-yaw hold: event 177 is forced until the count passes 20, which is 21 sends.
	/// </summary>
	int _nResetYawCount = 20;
	int _nCurResetYawCount;
	public bool _bIsResetYaw;
	public UISprite _sprShiftBtn;
	
	int _nChangeCoD_ModeCount = 10;
	int _nCurChangeCoD_ModeCount;
	/// <summary>
	/// 1 after Set_Absolute, 2 after Set_RC; Send_Control turns 1 into SetPetroneMode(16) and 2
	/// into SetPetroneMode(32).
	/// </summary>
	int _nCurChangeCoD_Mode = 1;
	public UISprite _sprMpde_Flight;
	public UISprite _sprMpde_Drive;
		
	public Transform _trBatteryBarCoD;
	public UISprite _UISprBatteryEFCoD;
	
	public GameObject _goBtn_Record;
	public GameObject _goBtn_Play;
	public GameObject _goGrp_Cell;
	
	public AutoMove _autoMoveTopBtns;
	public AutoMove _autoMoveControl;
	public AutoMove _autoMoveCell;
	public AutoMove _autoMoveGame_And_GControl;
	public AutoMove _autoMoveIcon;
	public AutoAlpha _autoAlphaLogo;
	
	public UILabel _lblAbsolute;
	public UILabel _lblRC;
	public UILabel _lblResetYaw;
	
	public GameObject _btnBeginner;
	public GameObject _btnExpert;
	
	private void Awake()
	{
		// Fixes a 1024x600 window before any layout happens.
		Screen.SetResolution( 1024, 600, false );
		
		// Places each panel at the position UI_Outside also uses, so the first UI_Centrol slides
		// them in from there.
		_autoMoveTopBtns.    gameObject.transform.localPosition = new Vector3(    0f,   80f, 0f );
		_autoMoveControl.    gameObject.transform.localPosition = new Vector3( -780f,    0f, 0f );
		_autoMoveCell.       gameObject.transform.localPosition = new Vector3(    0f,  430f, 0f );
		_autoMoveGame_And_GControl.    gameObject.transform.localPosition = new Vector3(    0f, -190f, 0f );
		_autoMoveIcon.       gameObject.transform.localPosition = new Vector3(  260f,    0f, 0f );
	}	
	
	
	void Start()
	{
		// Stretches both background textures to the current screen size.
		_texBG_Red. height = Screen.height;
		_texBG_Red. width = Screen.width;
		_texBG_Blue.height = Screen.height;
		_texBG_Blue.width = Screen.width;
		
		_nDelay = 0;
		_lblDelay.text = _nDelay.ToString();
		
		// Only Connect shows at first; ToggleConnectingBtn swaps the two buttons later.
		this._BtnDisconnect.SetActive(false);
		
		// Every connector reports to the same handlers, but OnSearchCompleted reads only connector
		// 0's port names.
		foreach(RobotConnector _RC in _RobotConnector)
		{
			_RC.OnConnected += OnConnected;
			_RC.OnConnectionFailed += OnConnectionFailed;
			_RC.OnDisconnected += OnDisconnected;
			_RC.OnSearchCompleted += OnSearchCompleted;
		}
		// Fills the port drop-down through OnSearchCompleted and blocks Connect_Port until that
		// finishes.
		Search_Ports();
		
		// _eControlMode starts as A and Change_ControlMode moves it one step, so the screen opens
		// in Mode B.
		Change_ControlMode();
		
		// Starts the send loop at once; sends are dropped in Send_Control until UI_Centrol sets
		// _bIsSetUI.
		ContinuousSend();
		
		_autoAlphaLogo.ShowIMG();
		
		// ble
		_goBLESelectSet.SetActive(false);
		_goBLE_Button[0]. SetActive(false);
		_goBLE_Button[1]. SetActive(false);
		_goBLE_Button[2]. SetActive(false);
		_goBtnDiscovery.  SetActive(false);
		_goConnectingRotor.SetActive(false);
		
		TrailRenderer_Off();
		
		_sprBookMark[0]. enabled = false;
		_sprBookMark[1]. enabled = false;
		_sprBookMark[2]. enabled = false;
		_sprBookMark[3]. enabled = false;
		_sprBookMark[4]. enabled = false;
		_sprBookMark[5]. enabled = false;
		
		// Platform
		switch( Application.platform )
		{
			// On macOS and Linux players or editor the device-manager button is moved by
			// UI_Hide_DeviceManager; every other platform keeps it.
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.OSXPlayer:
			case RuntimePlatform.OSXDashboardPlayer:
			case RuntimePlatform.LinuxPlayer:
				UI_Hide_DeviceManager();
				break;
			default:
				break;
		}
	}
	
	// 0.06초마다 데이터를 보낸다.
	void ContinuousSend()
	{
		// Event 0 carries only the stick values unless a landing, stop or reset-yaw hold in
		// Send_Control replaces it. Invoke by name reschedules this method, so the loop runs for
		// the life of the component.
		this.Send_Control(0);
		this.Invoke( "ContinuousSend", 0.06f );
	}
	
	
	
	void TrailRenderer_On()
	{
		// Invoked 0.6 s after UI_Centrol; UI_Outside cancels a call still pending.
		_trL.enabled = true;
		_trR.enabled = true;
	}
	
	
	void TrailRenderer_Off()
	{
		_trL.enabled = false;
		_trR.enabled = false;
	}
	
	
	// Device Manager Button
	public void Start_DeviceManager()
	{
		// Opens the Device Manager console through shell execution; Start moves the button aside
		// on macOS and Linux.
		System.Diagnostics.Process.Start( new System.Diagnostics.ProcessStartInfo( "devmgmt.msc" ) { UseShellExecute = true } );
	}
	
	
	// Device Manager Opacity No.
	public void UI_Hide_DeviceManager()
	{
		// UI_Reset_DeviceManager puts the button back at y 0, except on those same platforms, so
		// it stays moved there after UI_Outside.
		this._BtnDeviceManager.transform.localPosition = new Vector3( 152.0f, 50.0f, 0.0f );
	}
	
	
	// Device Manager Opacity Yes.
	public void UI_Reset_DeviceManager()
	{
		// Platform
		switch( Application.platform )
		{
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.OSXPlayer:
			case RuntimePlatform.OSXDashboardPlayer:
			case RuntimePlatform.LinuxPlayer:
				break;
			default:
				this._BtnDeviceManager.transform.localPosition = new Vector3( 152.0f, 0.0f, 0.0f );
				break;
		}
	}
	
	
	public void Change_TrimUI( EDroneType p_Drone )
	{
		// CoDrone widens the trim box from 160 to 210, shows the up and down trim buttons and
		// shifts the trim UI 50 right; DRONE_FIGHTER undoes that, and other types leave it
		// unchanged.
		switch( p_Drone )
		{
			case EDroneType.DRONE_FIGHTER:
				this._sprTrimBox.width = 160;
				this._goBtnTrim_Up.SetActive( false );
				this._goBtnTrim_Dn.SetActive( false );
				this._trTrimUI.localPosition = new Vector3( 0, 0, 0 );
				break;
			
			case EDroneType.CODRONE:
				this._sprTrimBox.width = 210;
				this._goBtnTrim_Up.SetActive( true );
				this._goBtnTrim_Dn.SetActive( true );
				this._trTrimUI.localPosition = new Vector3( 50, 0, 0 );
				break;
		}
	}
	
	
	/************************************
	 * 
	 * 배터리 상태 표시
	 * 
	 ************************************/
	public void Update_ShowBattery()
	{
		// DRONE_FIGHTER reads _nBattery / 200 and CODRONE reads State.battery / 100, then the
		// result is clamped to 0..1; for example _nBattery 150 gives 0.75 and battery 120 gives 1.
		// Slot 0's value feeds both the game bar and the CoDrone bar.
		float _fResult = 0f;
		
		// Game UI Battery
		switch( this._eCurDroneType[ 0 ] )
		{
			case EDroneType.DRONE_FIGHTER: _fResult = this._RobotConnector[ 0 ]._nBattery / 200f; break;
			case EDroneType.CODRONE      : _fResult = this._RobotConnector[ 0 ]. State.battery/100f; break;
		}
		if( _fResult > 1f ) _fResult = 1f; else if( _fResult < 0f ) _fResult = 0f;
		this._GameManager._trBatteryBar.localScale = new Vector3( _fResult, 1f, 1f );
		
		
		// CoDron UI Battery
		_trBatteryBarCoD.localScale = new Vector3( _fResult, 1f, 1f );
		
		
		// Group Battery
		for( int i=0; i<10; i++ )
		{
			// A slot whose type matches neither case keeps the value computed for the slot before
			// it. Group bars scale on Y, unlike the other bars.
			switch( this._eCurDroneType[ i ] )
			{
				case EDroneType.DRONE_FIGHTER: _fResult = this._RobotConnector[ i ]._nBattery / 200f; break;
				case EDroneType.CODRONE      : _fResult = this._RobotConnector[ i ]. State.battery/100f; break;
			}
			if( _fResult > 1f ) _fResult = 1f; else if( _fResult < 0f ) _fResult = 0f;
			this._GroupControlManager._trUseDroneBattery[i].localScale = new Vector3( 1f, _fResult, 1f );
		}
		
		
		// Twin Battery
		for( int i=0; i<2; i++ )
		{
			// Twin bars cover slots 0 and 1 only and scale on X.
			switch( this._eCurDroneType[ i ] )
			{
				case EDroneType.DRONE_FIGHTER: _fResult = this._RobotConnector[ i ]._nBattery / 200f; break;
				case EDroneType.CODRONE      : _fResult = this._RobotConnector[ i ]. State.battery/100f; break;
			}
			if( _fResult > 1f ) _fResult = 1f; else if( _fResult < 0f ) _fResult = 0f;
			this._GroupControlManager._trUseDroneBatteryTwin[i].localScale = new Vector3( _fResult, 1f, 1f );
		}
	}
	

	void BatteryBarEffect()
	{
		// Each call lowers the flash alpha by 0.2 and calls itself again 0.1 s later while it
		// stays above 0, so starting from 1 the fade takes about five steps. The CoDrone flash
		// runs 0.2 below the main one and both twin flashes copy it.
		this._GameManager._UISprBatteryEF.alpha -= 0.2f;
		this._UISprBatteryEFCoD.alpha = this._GameManager._UISprBatteryEF.alpha - 0.2f;
		
		this._GroupControlManager._UISprBatteryTwinEF[ 0 ].alpha = this._GameManager._UISprBatteryEF.alpha; 
		this._GroupControlManager._UISprBatteryTwinEF[ 1 ].alpha = this._GameManager._UISprBatteryEF.alpha; 
		
		if( this._GameManager._UISprBatteryEF.alpha > 0 ) this.Invoke("BatteryBarEffect", 0.1f );
	}
	
	
	void Update_Show_FDMode()
	{
		// Only for a CoDrone in slot 0: modePetrone 16 shows the flight sprite and 32 shows the
		// drive sprite; any other value leaves both as they were. Other types hide both.
		if( this._eCurDroneType[ 0 ] == EDroneType.CODRONE )
		{
			if( this._RobotConnector[ 0 ].State.modePetrone == 16 )
			{
				this._sprMpde_Flight.enabled = true;
				this._sprMpde_Drive.enabled = false;
			}
			else if( this._RobotConnector[ 0 ].State.modePetrone == 32 )
			{
				this._sprMpde_Flight.enabled = false;
				this._sprMpde_Drive.enabled = true;
			}
		}
		else
		{
			this._sprMpde_Flight.enabled = false;
			this._sprMpde_Drive.enabled = false;
		}
	}
	
	
	// 딜레이 감소
	public void Delay_Minus()
	{
		// Delay stays within 0..10 across both buttons, and the label is refreshed even when a
		// bound stops the change.
		if( _nDelay > 0 ) _nDelay--;
		_lblDelay.text = _nDelay.ToString();
	}
	
	
	// 딜레이 증가
	public void Delay_Plus()
	{
		if( _nDelay < 10 ) _nDelay++;
		_lblDelay.text = _nDelay.ToString();
	}
	
	
	// X - 드론 편차
	public void OffsetX_Minus()
	{
		// Sends the event, kicks the model 25 left, then lowers TrimRoll by 10 per CoDrone slot
		// within -500. DRONE_FIGHTER slots are skipped, and the loop stops at the first other slot
		// whose TrimSet is not 1, leaving later slots untouched. From 0, fifty presses reach -500
		// and further presses change nothing.
		Send_Control( 133 );
		_fOffsetX = -25f;
		for( int i=0; i<10; i++ )
		{
			if( this._eCurDroneType[ i ] == EDroneType.DRONE_FIGHTER ) continue;
			if( this._RobotConnector[ i ].TrimSet != 1 ) break;
			
			// Set_ChangeTrims runs only for slots whose trim actually moved.
			if( this._RobotConnector[ i ].TrimRoll > -500 ) { this._RobotConnector[ i ].TrimRoll -= 10; this._TrimManager[ i ].Set_ChangeTrims(); }
		}
		this._CoDronSensorManager.Show_TrimUI_CoDron();
	}
	public void OffsetX_Plus()
	{
		// Mirror of OffsetX_Minus: the model is kicked 25 right and TrimRoll rises by 10 up to
		// 500, under the same skip and stop rules.
		Send_Control( 134 );
		_fOffsetX = 25f;
		for( int i=0; i<10; i++ )
		{
			if( this._eCurDroneType[ i ] == EDroneType.DRONE_FIGHTER ) continue;
			if( this._RobotConnector[ i ].TrimSet != 1 ) break;
			
			if( this._RobotConnector[ i ].TrimRoll < 500 ) { this._RobotConnector[ i ].TrimRoll += 10; this._TrimManager[ i ].Set_ChangeTrims(); }
		}
		this._CoDronSensorManager.Show_TrimUI_CoDron();
	}
	
	
	// Y - 드론 편차
	public void OffsetY_Minus()
	{
		// The model's Y is set to -25, which Update_OffsetUI_Drone draws as +25 because it negates
		// Y; TrimPitch goes up here, not down.
		Send_Control( 129 );
		_fOffsetY = -25f;
		for( int i=0; i<10; i++ )
		{
			if( this._eCurDroneType[ i ] == EDroneType.DRONE_FIGHTER ) continue;
			if( this._RobotConnector[ i ].TrimSet != 1 ) break;
			
			if( this._RobotConnector[ i ].TrimPitch < 500 ) { this._RobotConnector[ i ].TrimPitch += 10; this._TrimManager[ i ].Set_ChangeTrims(); }
		}
		this._CoDronSensorManager.Show_TrimUI_CoDron();		
	}
	public void OffsetY_Plus()
	{
		// Model Y set to +25 (drawn as -25) while TrimPitch falls by 10 down to -500.
		Send_Control( 130 );
		_fOffsetY = 25f;
		for( int i=0; i<10; i++ )
		{
			if( this._eCurDroneType[ i ] == EDroneType.DRONE_FIGHTER ) continue;
			if( this._RobotConnector[ i ].TrimSet != 1 ) break;
			
			if( this._RobotConnector[ i ].TrimPitch > -500 ) { this._RobotConnector[ i ].TrimPitch -= 10; this._TrimManager[ i ].Set_ChangeTrims(); }
		}
		this._CoDronSensorManager.Show_TrimUI_CoDron();
	}
	
	
	// Roll - 드론 편차
	public void OffsetRoll_Minus()
	{
		// Rotates the model +45 degrees while TrimYaw falls by 10 down to -500; OffsetRoll_Plus
		// reverses both.
		Send_Control( 132 );
		_fOffsetRoll = 45f;
		for( int i=0; i<10; i++ )
		{
			if( this._eCurDroneType[ i ] == EDroneType.DRONE_FIGHTER ) continue;
			if( this._RobotConnector[ i ].TrimSet != 1 ) break;
			
			if( this._RobotConnector[ i ].TrimYaw > -500 ) { this._RobotConnector[ i ].TrimYaw -= 10; this._TrimManager[ i ].Set_ChangeTrims(); }
		}
		this._CoDronSensorManager.Show_TrimUI_CoDron();
	}
	public void OffsetRoll_Plus()
	{
		// Model rotated -45 degrees and TrimYaw raised by 10 up to 500.
		Send_Control( 131 );
		_fOffsetRoll = -45f;
		for( int i=0; i<10; i++ )
		{
			if( this._eCurDroneType[ i ] == EDroneType.DRONE_FIGHTER ) continue;
			if( this._RobotConnector[ i ].TrimSet != 1 ) break;
			
			if( this._RobotConnector[ i ].TrimYaw < 500 ) { this._RobotConnector[ i ].TrimYaw += 10; this._TrimManager[ i ].Set_ChangeTrims(); }
		}
		this._CoDronSensorManager.Show_TrimUI_CoDron();
	}
	
	
	// Z - 드론 편차
	public void OffsetZ_Minus()
	{
		// Does nothing when slot 0 is DRONE_FIGHTER, and unlike the other offsets sends no event.
		// Otherwise the model scale jumps to 1.5 and TrimThrottle rises by 10 per slot under the
		// same skip and stop rules.
		if( this._eCurDroneType[ 0 ] == EDroneType.DRONE_FIGHTER ) return;
		_fOffsetZ = 1.5f;
		for( int i=0; i<10; i++ )
		{	
			if( this._eCurDroneType[ i ] == EDroneType.DRONE_FIGHTER ) continue;
			if( this._RobotConnector[ i ].TrimSet != 1 ) break;
			
			if( this._RobotConnector[ i ].TrimThrottle < 500 ) { this._RobotConnector[ i ].TrimThrottle += 10; this._TrimManager[ i ].Set_ChangeTrims(); }
		}
		this._CoDronSensorManager.Show_TrimUI_CoDron();
	}
	public void OffsetZ_Plus()
	{
		if( this._eCurDroneType[ 0 ] == EDroneType.DRONE_FIGHTER ) return;
		// Model scale drops to 0.5 and TrimThrottle falls by 10 down to -500.
		_fOffsetZ = 0.5f;
		for( int i=0; i<10; i++ )
		{	
			if( this._eCurDroneType[ i ] == EDroneType.DRONE_FIGHTER ) continue;
			if( this._RobotConnector[ i ].TrimSet != 1 ) break;
			
			if( this._RobotConnector[ i ].TrimThrottle > -500 ) { this._RobotConnector[ i ].TrimThrottle -= 10; this._TrimManager[ i ].Set_ChangeTrims(); }
		}
		this._CoDronSensorManager.Show_TrimUI_CoDron();
	}
	
	
	public void ResetTrim()
	{
		// Only slot 0 is reset; trims on other slots keep their values.
		this._RobotConnector[0].TrimRoll     = 0;
		this._RobotConnector[0].TrimPitch    = 0;
		this._RobotConnector[0].TrimYaw      = 0;
		this._RobotConnector[0].TrimThrottle = 0;
		
		this._TrimManager[0].Set_ChangeTrims();
		this._CoDronSensorManager.Show_TrimUI_CoDron();
	}
	
	
	public void Select_Axis()
	{
		// Cycles 0, 1, 2, 3, 4 and back to 0. At 0 the buttons read Reset L and Reset R, matching
		// how Power_Reduce and Power_Expand treat that value.
		switch( this._nSelectAxis )
		{
			case 0:
				_nSelectAxis = 1;
				_UIlbl_Axis.text = "Left X";
				_UILbl_Reduce.text = "Reduce";
				_UILbl_Expand.text = "Expand";
				break;
			
			case 1:
				_nSelectAxis = 2;
				_UIlbl_Axis.text = "Left Y";
				_UILbl_Reduce.text = "Reduce";
				_UILbl_Expand.text = "Expand";
				break;
			
			case 2:
				_nSelectAxis = 3;
				_UIlbl_Axis.text = "Right X";
				_UILbl_Reduce.text = "Reduce";
				_UILbl_Expand.text = "Expand";
				break;
			
			case 3:
				_nSelectAxis = 4;
				_UIlbl_Axis.text = "Right Y";
				_UILbl_Reduce.text = "Reduce";
				_UILbl_Expand.text = "Expand";
				break;
			
			case 4:
				_nSelectAxis = 0;
				_UIlbl_Axis.text = "Axis";
				_UILbl_Reduce.text = "Reset L";
				_UILbl_Expand.text = "Reset R";
				break;
		}
	}
	
	public void Power_Reduce()
	{
		// Case 0 resets both left limits to 50; cases 1 to 4 step one limit down by 5 with a floor
		// of 10. For example 50 becomes 45 and the sprite 90 wide; at 10 it stays 10.
		switch( this._nSelectAxis )
		{
			case 0:
				_nLim_L_X = 50;
				_nLim_L_Y = 50;
				this._UISprPowerArea_L.width  = _nLim_L_X*2;
				this._UISprPowerArea_L.height = _nLim_L_Y*2;
				break;
				
			case 1:
				_nLim_L_X -= 5;
				if( _nLim_L_X < 10 ) _nLim_L_X = 10;
				this._UISprPowerArea_L.width = _nLim_L_X*2;
				break;
			
			case 2:
				_nLim_L_Y -= 5;
				if( _nLim_L_Y < 10 ) _nLim_L_Y = 10;
				this._UISprPowerArea_L.height = _nLim_L_Y*2;
				break;
			
			case 3:
				_nLim_R_X -= 5;
				if( _nLim_R_X < 10 ) _nLim_R_X = 10;
				this._UISprPowerArea_R.width = _nLim_R_X*2;
				break;
			
			case 4:
				_nLim_R_Y -= 5;
				if( _nLim_R_Y < 10 ) _nLim_R_Y = 10;
				this._UISprPowerArea_R.height = _nLim_R_Y*2;
				break;
		}
	}
	
	
	public void Power_Expand()
	{
		// Case 0 resets both right limits to 50; cases 1 to 4 step one limit up by 5 with a cap of
		// 50.
		switch( this._nSelectAxis )
		{
			case 0:
				_nLim_R_X = 50;
				_nLim_R_Y = 50;
				this._UISprPowerArea_R.width  = _nLim_R_X*2;
				this._UISprPowerArea_R.height = _nLim_R_Y*2;
				break;
				
			case 1:
				_nLim_L_X += 5;
				if( _nLim_L_X > 50 ) _nLim_L_X = 50;
				this._UISprPowerArea_L.width = _nLim_L_X*2;
				break;
			
			case 2:
				_nLim_L_Y += 5;
				if( _nLim_L_Y > 50 ) _nLim_L_Y = 50;
				this._UISprPowerArea_L.height = _nLim_L_Y*2;
				break;
			
			case 3:
				_nLim_R_X += 5;
				if( _nLim_R_X > 50 ) _nLim_R_X = 50;
				this._UISprPowerArea_R.width = _nLim_R_X*2;
				break;
			
			case 4:
				_nLim_R_Y += 5;
				if( _nLim_R_Y > 50 ) _nLim_R_Y = 50;
				this._UISprPowerArea_R.height = _nLim_R_Y*2;
				break;
		}
	}
	
	
	public void Start_PowerEdit_L()
	{
		// While set, Update_EditPower sizes the left area from the mouse; the left flag is checked
		// first when both are set.
		_bIsEditPower_L = true;
	}
	
	
	public void Start_PowerEdit_R()
	{
		_bIsEditPower_R = true;
	}
	
	
	public void End_PowerEdit_L()
	{
		_bIsEditPower_L = false;
	}
	
	
	public void End_PowerEdit_R()
	{
		_bIsEditPower_R = false;
	}
	
	
	public void PressKey_W()
	{
		// Holds W from an on-screen button until ReleaseKey_W; Update_Key_W ORs it with the
		// keyboard W key.
		_bIsW_Click = true;
	}
	public void ReleaseKey_W()
	{
		_bIsW_Click = false;
	}
	
	public void PressKey_S()
	{
		_bIsS_Click = true;
	}
	public void ReleaseKey_S()
	{
		_bIsS_Click = false;
	}
	
	public void PressKey_A()
	{
		_bIsA_Click = true;
	}
	public void ReleaseKey_A()
	{
		_bIsA_Click = false;
	}
	
	public void PressKey_D()
	{
		_bIsD_Click = true;
	}
	public void ReleaseKey_D()
	{
		_bIsD_Click = false;
	}
	
	public void PressKey_Up()
	{
		_bIsUp_Click = true;
	}
	public void ReleaseKey_Up()
	{
		_bIsUp_Click = false;
	}
	
	public void PressKey_Down()
	{
		_bIsDown_Click = true;
	}
	public void ReleaseKey_Down()
	{
		_bIsDown_Click = false;
	}
	
	public void PressKey_Left()
	{
		_bIsLeft_Click = true;
	}
	public void ReleaseKey_Left()
	{
		_bIsLeft_Click = false;
	}
	
	public void PressKey_Right()
	{
		_bIsRight_Click = true;
	}
	public void ReleaseKey_Right()
	{
		_bIsRight_Click = false;
	}
	
	/// <summary>
	/// These D1 and D2 handlers only set flags; Send_Control reads them when twin control is on.
	/// </summary>
	public void PressKey_Up_D1()
	{
		_bIsUp_D1_Click = true;
	}
	public void ReleaseKey_Up_D1()
	{
		_bIsUp_D1_Click = false;
	}
	
	public void PressKey_Dn_D1()
	{
		_bIsDn_D1_Click = true;
	}
	public void ReleaseKey_Dn_D1()
	{
		_bIsDn_D1_Click = false;
	}
	
	public void PressKey_LT_D1()
	{
		_bIsLT_D1_Click = true;
	}
	public void ReleaseKey_LT_D1()
	{
		_bIsLT_D1_Click = false;
	}
	
	public void PressKey_RT_D1()
	{
		_bIsRT_D1_Click = true;
	}
	public void ReleaseKey_RT_D1()
	{
		_bIsRT_D1_Click = false;
	}
	
	public void PressKey_Up_D2()
	{
		_bIsUp_D2_Click = true;
	}
	public void ReleaseKey_Up_D2()
	{
		_bIsUp_D2_Click = false;
	}
	
	public void PressKey_Dn_D2()
	{
		_bIsDn_D2_Click = true;
	}
	public void ReleaseKey_Dn_D2()
	{
		_bIsDn_D2_Click = false;
	}
	
	public void PressKey_LT_D2()
	{
		_bIsLT_D2_Click = true;
	}
	public void ReleaseKey_LT_D2()
	{
		_bIsLT_D2_Click = false;
	}
	
	public void PressKey_RT_D2()
	{
		_bIsRT_D2_Click = true;
	}
	public void ReleaseKey_RT_D2()
	{
		_bIsRT_D2_Click = false;
	}
	
	public void Return_ControlMode()
	{
		// Reapplies the labels of the current mode without moving to the next one, for example
		// after the twin labels replaced them.
		if( _eControlMode == EMode.A ) Change_ControlMode_A();
		else if( _eControlMode == EMode.B ) Change_ControlMode_B();
		else if( _eControlMode == EMode.C ) Change_ControlMode_C();
		else if( _eControlMode == EMode.D ) Change_ControlMode_D();
	}
	
	public void Change_ControlMode()
	{
		// Mode changes are locked during twin control; otherwise the mode cycles A, B, C, D and
		// back to A.
		if( _GroupControlManager._bIsTwinControl ) return;
		
		if( _eControlMode == EMode.A ) Change_ControlMode_B();
		else if( _eControlMode == EMode.B ) Change_ControlMode_C();
		else if( _eControlMode == EMode.C ) Change_ControlMode_D();
		else if( _eControlMode == EMode.D ) Change_ControlMode_A();
	}
	
	
	void Change_ControlMode_A()
	{
		// The labels here match the moves Update_CheckKey records for this mode, and Send_Control
		// maps the sticks to match.
		_eControlMode = EMode.A;
		_lblControlModeText.text = "Mode A";
		Clear_ControlModeUI();
		
		_sprModeL_F.enabled = true;
		_lblKeyName_LU.text = "Forward";
		_sprModeL_B.enabled = true;
		_lblKeyName_LD.text = "Backward";
		_sprModeL_LT.enabled = true;
		_lblKeyName_LL.text = "Left\nTurn";		
		_sprModeL_RT.enabled = true;
		_lblKeyName_LR.text = "Right\nTurn";		
		
		_sprModeR_U.enabled = true;
		_lblKeyName_RU.text = "Up";
		_sprModeR_D.enabled = true;
		_lblKeyName_RD.text = "Down";
		_sprModeR_L.enabled = true;
		_lblKeyName_RL.text = "Left";
		_sprModeR_R.enabled = true;
		_lblKeyName_RR.text = "Right";
	}
	
	
	void Change_ControlMode_B()
	{
		_eControlMode = EMode.B;
		_lblControlModeText.text = "Mode B";
		Clear_ControlModeUI();
		
		_sprModeL_U.enabled = true;
		_lblKeyName_LU.text = "Up";
		_sprModeL_D.enabled = true;
		_lblKeyName_LD.text = "Down";
		_sprModeL_LT.enabled = true;
		_lblKeyName_LL.text = "Left\nTurn";		
		_sprModeL_RT.enabled = true;
		_lblKeyName_LR.text = "Right\nTurn";		
		
		_sprModeR_F.enabled = true;
		_lblKeyName_RU.text = "Forward";
		_sprModeR_B.enabled = true;
		_lblKeyName_RD.text = "Backward";
		_sprModeR_L.enabled = true;
		_lblKeyName_RL.text = "Left";
		_sprModeR_R.enabled = true;
		_lblKeyName_RR.text = "Right";
	}
	
	
	void Change_ControlMode_C()
	{
		_eControlMode = EMode.C;
		_lblControlModeText.text = "Mode C";
		Clear_ControlModeUI();
		
		_sprModeL_F.enabled = true;
		_lblKeyName_LU.text = "Forward";
		_sprModeL_B.enabled = true;
		_lblKeyName_LD.text = "Backward";
		_sprModeL_L.enabled = true;
		_lblKeyName_LL.text = "Left";
		_sprModeL_R.enabled = true;
		_lblKeyName_LR.text = "Right";
		
		_sprModeR_U.enabled = true;
		_lblKeyName_RU.text = "Up";
		_sprModeR_D.enabled = true;
		_lblKeyName_RD.text = "Down";
		_sprModeR_LT.enabled = true;
		_lblKeyName_RL.text = "Left\nTurn";
		_sprModeR_RT.enabled = true;
		_lblKeyName_RR.text = "Right\nTurn";
	}
	
	
	void Change_ControlMode_D()
	{
		_eControlMode = EMode.D;
		_lblControlModeText.text = "Mode D";
		Clear_ControlModeUI();
		
		_sprModeL_U.enabled = true;
		_lblKeyName_LU.text = "Up";
		_sprModeL_D.enabled = true;
		_lblKeyName_LD.text = "Down";
		_sprModeL_L.enabled = true;
		_lblKeyName_LL.text = "Left";
		_sprModeL_R.enabled = true;
		_lblKeyName_LR.text = "Right";
		
		_sprModeR_F.enabled = true;
		_lblKeyName_RU.text = "Forward";
		_sprModeR_B.enabled = true;
		_lblKeyName_RD.text = "Backward";
		_sprModeR_LT.enabled = true;
		_lblKeyName_RL.text = "Left\nTurn";
		_sprModeR_RT.enabled = true;
		_lblKeyName_RR.text = "Right\nTurn";
	}
	
	
	public void Change_ControlMode_Twin()
	{
		// Changes labels only; _eControlMode is kept, so Return_ControlMode can restore the
		// previous layout.
		_lblControlModeText.text = "Mode T";
		Clear_ControlModeUI();
		
		_sprModeL_F.enabled = true;
		_lblKeyName_LU.text = "Forward";
		_sprModeL_B.enabled = true;
		_lblKeyName_LD.text = "Backward";
		_sprModeL_L.enabled = true;
		_lblKeyName_LL.text = "Left";
		_sprModeL_R.enabled = true;
		_lblKeyName_LR.text = "Right";
		
		_sprModeR_F.enabled = true;
		_lblKeyName_RU.text = "Forward";
		_sprModeR_B.enabled = true;
		_lblKeyName_RD.text = "Backward";
		_sprModeR_L.enabled = true;
		_lblKeyName_RL.text = "Left";
		_sprModeR_R.enabled = true;
		_lblKeyName_RR.text = "Right";
	}
	
	void Clear_ControlModeUI()
	{
		// Turns off all sixteen direction sprites; each mode method then turns on four per side.
		_sprModeL_U.enabled = false;
		_sprModeL_D.enabled = false;
		_sprModeL_L.enabled = false;
		_sprModeL_R.enabled = false;
		_sprModeL_F.enabled = false;
		_sprModeL_B.enabled = false;
		_sprModeL_LT.enabled = false;
		_sprModeL_RT.enabled = false;
		
		_sprModeR_U.enabled = false;
		_sprModeR_D.enabled = false;
		_sprModeR_L.enabled = false;
		_sprModeR_R.enabled = false;
		_sprModeR_F.enabled = false;
		_sprModeR_B.enabled = false;
		_sprModeR_LT.enabled = false;
		_sprModeR_RT.enabled = false;
	}
	
	
	public void Set_Absolute()
	{
		// The mode is stored before the send so Send_Control's 224 and 225 branch reads it in the
		// same call and applies it to every slot.
		_nCurChangeCoD_Mode = 1;
		Send_Control( 224 );
	}
	
	
	public void Set_RC()
	{
		_nCurChangeCoD_Mode = 2;
		Send_Control( 225 );
	}
	
	
	public void Set_Beginner()
	{
		// Sends the event only; no state here changes.
		Send_Control( 208 );
	}
	
	
	public void Set_Expert()
	{
		Send_Control( 209 );
	}
	
	
	public void ResetYaw()
	{
		// Send_Control turns 177 into a 21-send hold. When recording, the reset is stored as a
		// cell and the recording timer restarts; then the battery flash starts from full alpha.
		Send_Control( 177 );
		
		if( _ProgramManager._bIsREC )
		{
			_ProgramManager.Set_CellData( EMove.RESET_YAW, true );
			_ProgramManager._fREC_Time = 0.0f;
		}
		
		_GameManager._UISprBatteryEF.alpha = 1.0f;
		this.BatteryBarEffect();
	}
	
	
	public void Landing()
	{
		// A first press starts the landing hold in Send_Control, and a press during that hold
		// turns it into a stop. Program playback is ended on every call, whether recording or not.
		Send_Control( 161 );
		
		if( _ProgramManager._bIsREC )
		{
			_ProgramManager.Set_CellData( EMove.LANDING, true );
			_ProgramManager._fREC_Time = 0.0f;
		}
		
		_ProgramManager.Finish_ProgramPlay();
	}
	
	
	public void ProgramLanding()
	{
		// Same event as Landing but without recording a cell or ending program playback.
		Send_Control( 161 );
	}
	
	
	// 보드레이트 변경
	public void Change_Baudrate()
	{
		// The drop-down text sets both baud rate and type for the current slot; any other text
		// leaves the slot as it was.
		if( _UIDroneList.value == "CoDrone" )
		{
			_RobotConnector[_GroupControlManager._nCurConnectDrone-1].baudrate = 115200;
			_RobotConnector[_GroupControlManager._nCurConnectDrone-1]._eCurDroneType = EDroneType.CODRONE;
			_eCurDroneType[_GroupControlManager._nCurConnectDrone-1] = EDroneType.CODRONE;
		}
		else if( _UIDroneList.value == "Rokit Drone" )
		{
			_RobotConnector[_GroupControlManager._nCurConnectDrone-1].baudrate = 57600;
			_RobotConnector[_GroupControlManager._nCurConnectDrone-1]._eCurDroneType = EDroneType.DRONE_FIGHTER;
			_eCurDroneType[_GroupControlManager._nCurConnectDrone-1] = EDroneType.DRONE_FIGHTER;
		}
	}
	
	
	/************************************
	 * 
	 * port 목록 불러오기, set port
	 * 
	 ************************************/
	public void Search_Ports()
	{
		// Only connector 0 searches; its port list serves every slot through OnSearchCompleted.
		_bProhibitionTime = true;
		this._RobotConnector[0].PortSearch();
	}
	
	
	void Clear_ProhibitionTime()
	{
		_bProhibitionTime = false;
	}
	
	
	public void Connect_Port()
	{
		// Ignored while a port search is still running.
		if( _bProhibitionTime ) return;
		
		_RobotConnector[ _GroupControlManager._nCurConnectDrone-1 ].portName = _UIPortList.value;
		// An empty name, such as the placeholder OnSearchCompleted adds when no ports exist, stops
		// here before any state changes.
		if( _RobotConnector[ _GroupControlManager._nCurConnectDrone-1 ].portName == "" ) return;
		
		_RobotConnector[ _GroupControlManager._nCurConnectDrone-1 ].Connect();
		_bIsConnecting[ _GroupControlManager._nCurConnectDrone-1 ] = true;
		
		_GroupControlManager._sprLinlMark[ _GroupControlManager._nCurConnectDrone-1 ].enabled = true;
		_GroupControlManager._goUseBox[ _GroupControlManager._nCurConnectDrone-1 ].SetActive( true );
		_GroupControlManager._UILblPortName[ _GroupControlManager._nCurConnectDrone-1 ].text = _UIPortList.value;
		
		// Slots 0 and 1 also drive the twin-control panel.
		if( _GroupControlManager._nCurConnectDrone-1 <= 1 )
		{
			_GroupControlManager._sprLinlMark2[ _GroupControlManager._nCurConnectDrone-1 ].enabled = true;
			_GroupControlManager._UILblPortNameTwin[ _GroupControlManager._nCurConnectDrone-1 ].text = _UIPortList.value;
		}
		
		// Every drone type enters the BLE discovery state here; Select_Drone then decides whether
		// the BLE list is shown.
		ToggleConnectingBtn( false );
		DiscoveryBLE();
		
		Select_Drone();
	}
	
	
	void Select_Drone()
	{
		// DRONE_FIGHTER centers the UI at once, which enables sending. CoDrone opens the BLE list
		// instead, and the UI is centered only after a device is picked in a ConnectBLE_Delay
		// method.
		switch( this._eCurDroneType[ this._GroupControlManager._nCurConnectDrone-1 ] )
		{
			case EDroneType.DRONE_FIGHTER:
				Change_TrimUI( EDroneType.DRONE_FIGHTER );
				this._goGameUIBox.SetActive( true );
				this._goCoDroneUIBox.SetActive( false );
				
				_lblAbsolute.text = "Absolute";
				_lblRC.text = "RC";
				_lblResetYaw.text = "Reset Yaw";
				
				UI_Centrol();
				_btnBeginner.SetActive( true );
				_btnExpert.SetActive( true );
				break;
			
			case EDroneType.CODRONE:
				Change_TrimUI( EDroneType.CODRONE );
				this._goGameUIBox.SetActive( false );
				this._goCoDroneUIBox.SetActive( true );
				this._goBLESelectSet.SetActive( true );
				
				_lblAbsolute.text = "Flight";
				_lblRC.text = "Drive";
				_lblResetYaw.text = "--";
				
				_btnBeginner.SetActive( false );
				_btnExpert.SetActive( false );
				break;
		}
	}
	
	
	/////////////////// BLE ////////////////////
	public void ConnectBLE1()
	{
		// The actual BLE connect waits 2 s. Disconnect_Port cancels pending connects for every
		// device button.
		_bIsDiscovery = false;
		_goBLESelectSet.SetActive( false );
		Invoke( "ConnectBLE_Delay1", 2.0f );
		_goConnectingRotor.SetActive( true );
	}
	
	public void ConnectBLE2()
	{
		// ConnectBLE2 to ConnectBLE6 differ from ConnectBLE1 only in which Delay method they
		// schedule, and so in which device list index (1 to 5) is connected.
		_bIsDiscovery = false;
		_goBLESelectSet.SetActive( false );
		Invoke( "ConnectBLE_Delay2", 2.0f );
		_goConnectingRotor.SetActive( true );
	}
	
	public void ConnectBLE3()
	{
		_bIsDiscovery = false;
		_goBLESelectSet.SetActive( false );
		Invoke( "ConnectBLE_Delay3", 2.0f );
		_goConnectingRotor.SetActive( true );
	}
	
	public void ConnectBLE4()
	{
		_bIsDiscovery = false;
		_goBLESelectSet.SetActive( false );
		Invoke( "ConnectBLE_Delay4", 2.0f );
		_goConnectingRotor.SetActive( true );
	}
	
	public void ConnectBLE5()
	{
		_bIsDiscovery = false;
		_goBLESelectSet.SetActive( false );
		Invoke( "ConnectBLE_Delay5", 2.0f );
		_goConnectingRotor.SetActive( true );
	}
	
	public void ConnectBLE6()
	{
		_bIsDiscovery = false;
		_goBLESelectSet.SetActive( false );
		Invoke( "ConnectBLE_Delay6", 2.0f );
		_goConnectingRotor.SetActive( true );
	}
	
	
	public void ConnectBLE_Delay1()
	{
		// Connects to list entry 0 and loads the trims stored under that device's name into the
		// slot's TrimManager, then centers the UI so sends begin. Show_BLE_Name0 then shows and
		// bookmarks the name held by TrimManager 0.
		_RobotConnector[_GroupControlManager._nCurConnectDrone-1].BleConnect( 0 );
		_TrimManager[_GroupControlManager._nCurConnectDrone-1].LoadTrim( _RobotConnector[_GroupControlManager._nCurConnectDrone-1].Devices[0].DeviceName );
		UI_Centrol();
		Show_BLE_Name0();
	}
	
	
	public void ConnectBLE_Delay2()
	{
		_RobotConnector[_GroupControlManager._nCurConnectDrone-1].BleConnect( 1 );
		_TrimManager[_GroupControlManager._nCurConnectDrone-1].LoadTrim( _RobotConnector[_GroupControlManager._nCurConnectDrone-1].Devices[1].DeviceName );
		UI_Centrol();
		Show_BLE_Name0();
	}
	
	
	public void ConnectBLE_Delay3()
	{
		_RobotConnector[_GroupControlManager._nCurConnectDrone-1].BleConnect( 2 );
		_TrimManager[_GroupControlManager._nCurConnectDrone-1].LoadTrim( _RobotConnector[_GroupControlManager._nCurConnectDrone-1].Devices[2].DeviceName );
		UI_Centrol();
		Show_BLE_Name0();
	}
	
	
	public void ConnectBLE_Delay4()
	{
		_RobotConnector[_GroupControlManager._nCurConnectDrone-1].BleConnect( 3 );
		_TrimManager[_GroupControlManager._nCurConnectDrone-1].LoadTrim( _RobotConnector[_GroupControlManager._nCurConnectDrone-1].Devices[3].DeviceName );
		UI_Centrol();
		Show_BLE_Name0();
	}
	
	
	public void ConnectBLE_Delay5()
	{
		_RobotConnector[_GroupControlManager._nCurConnectDrone-1].BleConnect( 4 );
		_TrimManager[_GroupControlManager._nCurConnectDrone-1].LoadTrim( _RobotConnector[_GroupControlManager._nCurConnectDrone-1].Devices[4].DeviceName );
		UI_Centrol();
		Show_BLE_Name0();
	}
	
	
	public void ConnectBLE_Delay6()
	{
		_RobotConnector[_GroupControlManager._nCurConnectDrone-1].BleConnect( 5 );
		_TrimManager[_GroupControlManager._nCurConnectDrone-1].LoadTrim( _RobotConnector[_GroupControlManager._nCurConnectDrone-1].Devices[5].DeviceName );
		UI_Centrol();
		Show_BLE_Name0();
	}
	
	
	public void Show_BLE_Name0()
	{
		// Reads TrimManager 0 whatever the current slot is. Only the displayed text swaps PETRONE
		// for CODRONE; the bookmark keeps the raw name, which is what Update_BLE compares raw
		// device names against.
		this._lblSelectedBLE_Name.text = _TrimManager[0]._strBLE_Name.Replace( "PETRONE", "CODRONE" );
		PlayerPrefs.SetString( "BookMark", _TrimManager[0]._strBLE_Name );
	}


public void DiscoveryBLE()
	{
		// Clearing ScanStop lets Update_BLE call BleDiscovery each frame until the connector
		// reports ScanStop 1; all six result buttons stay hidden until then.
		_bIsDiscovery = true;
		_RobotConnector[_GroupControlManager._nCurConnectDrone-1].ScanStop = 0;
		_goBLE_Button[0]. SetActive( false );
		_goBLE_Button[1]. SetActive( false );
		_goBLE_Button[2]. SetActive( false );
		_goBLE_Button[3]. SetActive( false );
		_goBLE_Button[4]. SetActive( false );
		_goBLE_Button[5]. SetActive( false );
		_goBtnDiscovery.SetActive( false );
		_goDiscoveryRotor.SetActive( true );
		_goConnectingRotor.SetActive( false );
	}
	
	
	/************************************
	 * 
	 * port 연결 끊기
	 * 
	 ************************************/
	public void Disconnect_Port()
	{
		// DRONE_FIGHTER closes the serial link only; CoDrone closes BLE first and then the serial
		// link.
		if( this._eCurDroneType[ _GroupControlManager._nCurConnectDrone-1 ] == EDroneType.DRONE_FIGHTER )
		{
			_RobotConnector[_GroupControlManager._nCurConnectDrone-1].Disconnect();
		}
		else if( this._eCurDroneType[ _GroupControlManager._nCurConnectDrone-1 ] == EDroneType.CODRONE )
		{
			_RobotConnector[_GroupControlManager._nCurConnectDrone-1].BleDisconnect();
			_RobotConnector[_GroupControlManager._nCurConnectDrone-1].Disconnect();
		}
		
		// Refreshes the port list 0.2 s later, blocking Connect_Port until it finishes.
		Invoke( "Search_Ports", 0.2f );
		
		_bIsConnecting[ _GroupControlManager._nCurConnectDrone-1 ] = false;
		
		_GroupControlManager._sprLinlMark[ _GroupControlManager._nCurConnectDrone-1 ].enabled = false;
		_GroupControlManager._goUseBox[ _GroupControlManager._nCurConnectDrone-1 ].SetActive( false );
		
		_GroupControlManager._bIsUseDrone[ _GroupControlManager._nCurConnectDrone-1 ] = false;
		_GroupControlManager._sprUseDrone[ _GroupControlManager._nCurConnectDrone-1 ].enabled = false;
		
		_GroupControlManager._UILblPortName[ _GroupControlManager._nCurConnectDrone-1 ].text = "_";
		
		if( _GroupControlManager._nCurConnectDrone-1 <= 1 )
		{
			_GroupControlManager._sprLinlMark2[ _GroupControlManager._nCurConnectDrone-1 ].enabled = false;
			_GroupControlManager._UILblPortNameTwin[ _GroupControlManager._nCurConnectDrone-1 ].text = "_";
		}
		
		ToggleConnectingBtn( true );
		
		// Cancels a device pick still waiting on its 2 s delay, so the slot is not reconnected
		// after this.
		CancelInvoke( "ConnectBLE_Delay1" );
		CancelInvoke( "ConnectBLE_Delay2" );
		CancelInvoke( "ConnectBLE_Delay3" );
		CancelInvoke( "ConnectBLE_Delay4" );
		CancelInvoke( "ConnectBLE_Delay5" );
		CancelInvoke( "ConnectBLE_Delay6" );
		
		// Only disconnecting the first slot moves the panels out; other slots leave the UI in
		// place.
		if( _GroupControlManager._nCurConnectDrone == 1 ) UI_Outside();
		
		_goBLESelectSet.  SetActive( false );
		
		_bIsDiscovery = false;
		_goBtnDiscovery.  SetActive( true );
		_goDiscoveryRotor.SetActive( false );
		_goConnectingRotor.SetActive( false );
	}
	
	
	public void UI_Centrol()
	{
		// UI 포지션 조정
		_autoMoveTopBtns._v3Destination    = new Vector3( 0, 0, 0 );
		// Each panel slides to the origin, the reverse of UI_Outside.
		_autoMoveTopBtns.StartMove();
		
		_autoMoveControl._v3Destination    = new Vector3( 0, 0, 0 );
		_autoMoveControl.StartMove();
		
		_autoMoveCell._v3Destination       = new Vector3( 0, 0, 0 );
		_autoMoveCell.StartMove();
		
		_autoMoveGame_And_GControl._v3Destination    = new Vector3( 0, 0, 0 );
		_autoMoveGame_And_GControl.StartMove();
		
		_autoMoveIcon._v3Destination       = new Vector3( 0, 0, 0 );
		_autoMoveIcon.StartMove();
		
		_autoAlphaLogo.HideIMG();
		
		_goConnectingRotor.SetActive( false );
		
		// Trails appear only after 0.6 s, once the panels have had time to move.
		this.Invoke( "TrailRenderer_On", 0.6f );
		
		// From here Send_Control sends and Update_BLE stops handling scan results.
		_bIsSetUI = true;
	}
	
	
	public void UI_Outside()
	{
		// Same positions Awake uses at start.
		_autoMoveTopBtns._v3Destination    = new Vector3(    0,  80, 0 );
		_autoMoveTopBtns.StartMove();
		
		_autoMoveControl._v3Destination    = new Vector3( -780,   0, 0 );
		_autoMoveControl.StartMove();
		
		_autoMoveCell._v3Destination       = new Vector3(    0, 430, 0 );
		_autoMoveCell.StartMove();
		
		_autoMoveGame_And_GControl._v3Destination    = new Vector3( 0, -190, 0 );
		_autoMoveGame_And_GControl.StartMove();
		
		_autoMoveIcon._v3Destination       = new Vector3(  260,   0, 0 );
		_autoMoveIcon.StartMove();
		
		_autoAlphaLogo.ShowIMG();
		
		// Cancels a pending TrailRenderer_On so trails do not come back after the panels leave.
		this.CancelInvoke( "TrailRenderer_On" );
		this.TrailRenderer_Off();
		
		_bIsSetUI = false;
		
		UI_Reset_DeviceManager();
	}
	
	
	public void ToggleConnectingBtn( bool p_Con )
	{
		// Connect and drone list show together, Disconnect shows in their place.
		_BtnConnect.SetActive( p_Con );
		_BtnDisconnect.SetActive( !p_Con );
		_BtnDroneList.SetActive( p_Con );
	}
	
	
	/************************************
	 * 
	 * Update
	 * 
	 ************************************/
	void Update()
	{
		// Order matters: direction flags are read before the stick values are updated from them,
		// and Update_CheckKey compares the freshly set flags. Sends happen only in ContinuousSend,
		// so they use whatever values the latest frame left.
		Update_BLE();
		Update_Delay_Minus();
		Update_Delay_Plus();
		Update_OffsetX_Minus();
		Update_OffsetX_Plus();
		Update_OffsetY_Minus();
		Update_OffsetY_Plus();
		Update_OffsetRoll_Minus();
		Update_OffsetRoll_Plus();
		Update_OffsetZ_Minus();
		Update_OffsetZ_Plus();
		
		// While Ctrl is held these keys adjust the power limits in Update_EditPowerKey, so the
		// direction flags are not updated and keep their last values.
		if( !Input.GetKey( KeyCode.LeftControl  ) &&
			!Input.GetKey( KeyCode.RightControl  ) )
		{
			Update_Key_W();
			Update_Key_S();
			Update_Key_A();
			Update_Key_D();
			
			Update_Key_Up();
			Update_Key_Down();
			Update_Key_Left();
			Update_Key_Right();
		}
		
		Update_Coltrol_L();
		Update_Coltrol_R();
		
		Update_Key_Space();
		Update_Key_Shift();
		Update_Key_WS();
		Update_Key_AD();
		Update_Key_UD();
		Update_Key_LR();
		Update_OffsetUI_Drone();
		Update_REC_Time();
		Update_CheckKey();
		Update_EditPower();
		Update_EditPowerKey();

        Update_ShowBattery();
		Update_Show_FDMode();
	}
	
	
	/////////////////// BLE - select ////////////////////
	void Update_BLE()
	{
		// Scan results are handled only before the UI is centered and while the connector is not
		// scanning.
		if( _bIsSetUI ) return;
		
		if( _RobotConnector[_GroupControlManager._nCurConnectDrone-1].Scanning == 1 ) return;
		
		if( _RobotConnector[_GroupControlManager._nCurConnectDrone-1].ScanStop == 1 )
		{
			for( int i=0; i<6; i++ )
			{
				// A DeviceNumber of 255 hides that slot's button.
				if( _RobotConnector[_GroupControlManager._nCurConnectDrone-1].Devices[ i ].DeviceNumber ==  255 ) _goBLE_Button[ i ].SetActive( false );
				else
				{
					_goBLE_Button[ i ].SetActive( true );
					_lblBLE_Name[ i ].text = _RobotConnector[_GroupControlManager._nCurConnectDrone-1].Devices[ i ].DeviceName.Replace( "PETRONE", "CODRONE" );
					// Shows Rssi minus 65536; for example 65476 shows -60.
					_lblBLE_Distance[ i ].text = ( _RobotConnector[_GroupControlManager._nCurConnectDrone-1].Devices[ i ].Rssi - 65536 ).ToString();
					
					string _strBookMark = PlayerPrefs.GetString( "BookMark" );
					// The bookmark counts as a match when the device name starts with it. The
					// Substring call takes as many characters as the stored bookmark has, or the whole
					// name when that is shorter.
					string _strNameStart = _RobotConnector[_GroupControlManager._nCurConnectDrone-1].Devices[i].DeviceName.Substring( 0, Math.Min( _strBookMark.Length, _RobotConnector[_GroupControlManager._nCurConnectDrone-1].Devices[i].DeviceName.Length ) );
					if( _strBookMark == _strNameStart ) _sprBookMark[ i ].enabled = true;
					else _sprBookMark[ i ].enabled = false;
				}
			}
			
			// Discovery ends once results are shown, so BleDiscovery is no longer called below.
			_bIsDiscovery = false;
			_goBtnDiscovery.SetActive( true );
			_goDiscoveryRotor.SetActive( false );
		}
		
		// Keeps calling BleDiscovery each frame while discovery is on and no results have arrived.
		if( _bIsDiscovery )
		{
			_RobotConnector[_GroupControlManager._nCurConnectDrone-1].BleDiscovery();
		}
	}
	
	
	// 딜레이 버튼
	void Update_Delay_Minus()
	{	
		// GetKeyDown changes the delay once per press, while GetKey lights the button sprite for
		// as long as the key is held.
		if( Input.GetKeyDown(KeyCode.Minus) ||
			Input.GetKeyDown (KeyCode.KeypadMinus) ) Delay_Minus();
		
		if( Input.GetKey(KeyCode.Minus) ||
			Input.GetKey (KeyCode.KeypadMinus) ) _sprDelayBtn_M.enabled = true;
		else _sprDelayBtn_M.enabled = false;
	}
	
	void Update_Delay_Plus()
	{
		if( Input.GetKeyDown (KeyCode.Equals) ||
			Input.GetKeyDown (KeyCode.KeypadPlus) ) Delay_Plus();
		
		if( Input.GetKey (KeyCode.Equals) ||
			Input.GetKey (KeyCode.KeypadPlus) ) _sprDelayBtn_P.enabled = true;
		else _sprDelayBtn_P.enabled = false;
	}
	
	
	// 드론 편차 버튼
	void Update_OffsetX_Minus()
	{	
		if( Input.GetKeyDown(KeyCode.J) ) OffsetX_Minus();
		
		if( Input.GetKey(KeyCode.J) ) _sprOffsetBtn_XM.enabled = true;
		else _sprOffsetBtn_XM.enabled = false;
	}
	
	void Update_OffsetX_Plus()
	{
		if( Input.GetKeyDown (KeyCode.L) ) OffsetX_Plus();
		
		if( Input.GetKey (KeyCode.L) ) _sprOffsetBtn_XP.enabled = true;
		else _sprOffsetBtn_XP.enabled = false;
	}
	
	
	void Update_OffsetY_Minus()
	{	
		if( Input.GetKeyDown(KeyCode.I) ) OffsetY_Minus();
		
		if( Input.GetKey(KeyCode.I) ) _sprOffsetBtn_YM.enabled = true;
		else _sprOffsetBtn_YM.enabled = false;
	}
	
	void Update_OffsetY_Plus()
	{
		if( Input.GetKeyDown (KeyCode.K) ) OffsetY_Plus();
		
		if( Input.GetKey (KeyCode.K) ) _sprOffsetBtn_YP.enabled = true;
		else _sprOffsetBtn_YP.enabled = false;
	}
	
	
	void Update_OffsetRoll_Minus()
	{	
		if( Input.GetKeyDown(KeyCode.U) ) OffsetRoll_Minus();
		
		if( Input.GetKey(KeyCode.U) ) _sprOffsetBtn_RollM.enabled = true;
		else _sprOffsetBtn_RollM.enabled = false;
	}
	
	void Update_OffsetRoll_Plus()
	{
		if( Input.GetKeyDown (KeyCode.O) ) OffsetRoll_Plus();
		
		if( Input.GetKey (KeyCode.O) ) _sprOffsetBtn_RollP.enabled = true;
		else _sprOffsetBtn_RollP.enabled = false;
	}
	
	
	void Update_OffsetZ_Minus()
	{	
		if( Input.GetKeyDown(KeyCode.P) ) OffsetZ_Minus();
		
		if( Input.GetKey(KeyCode.P) ) _sprOffsetBtn_ZM.enabled = true;
		else _sprOffsetBtn_ZM.enabled = false;
	}
	
	void Update_OffsetZ_Plus()
	{
		if( Input.GetKeyDown (KeyCode.Semicolon) ) OffsetZ_Plus();
		
		if( Input.GetKey (KeyCode.Semicolon) ) _sprOffsetBtn_ZP.enabled = true;
		else _sprOffsetBtn_ZP.enabled = false;
	}
	
	
	// 키보드 - 왼쪽 컨트롤
	void Update_Key_W()
	{
		// A direction is on when its key or its on-screen button is held; the key sprite lights
		// only for the keyboard.
		if( Input.GetKey( KeyCode.W ) )
		{
			_bIsW = true;
			_sprLeftBtn_W.enabled = true;
		}
		else
		{
			if( !_bIsW_Click ) _bIsW = false;
			else _bIsW = true;
			_sprLeftBtn_W.enabled = false;
		}
	}
	
	
	void Update_Key_S()
	{
		if( Input.GetKey( KeyCode.S ) )
		{
			_bIsS = true;
			_sprLeftBtn_S.enabled = true;
		}
		else
		{
			if( !_bIsS_Click ) _bIsS = false;
			else _bIsS = true;
			_sprLeftBtn_S.enabled = false;
		}
	}
	
	
	void Update_Key_A()
	{
		if( Input.GetKey( KeyCode.A ) )
		{
			_bIsA = true;
			_sprLeftBtn_A.enabled = true;
		}
		else
		{
			if( !_bIsA_Click ) _bIsA = false;
			else _bIsA = true;
			_sprLeftBtn_A.enabled = false;
		}
	}
	
	
	void Update_Key_D()
	{
		if( Input.GetKey( KeyCode.D ) )
		{
			_bIsD = true;
			_sprLeftBtn_D.enabled = true;
		}
		else
		{
			if( !_bIsD_Click ) _bIsD = false;
			else _bIsD = true;
			_sprLeftBtn_D.enabled = false;
		}
	}
	
	
	// 키보드 - 오른쪽 컨트롤
	void Update_Key_Up()
	{
		if( Input.GetKey( KeyCode.UpArrow ) )
		{
			_bIsUp = true;
			_sprRightBtn_Up.enabled = true;
		}
		else
		{
			if( !_bIsUp_Click ) _bIsUp = false;
			else _bIsUp = true;
			_sprRightBtn_Up.enabled = false;
		}
	}
	
	
	void Update_Key_Down()
	{
		if( Input.GetKey( KeyCode.DownArrow ) )
		{
			_bIsDown = true;
			_sprRightBtn_Down.enabled = true;
		}
		else
		{
			if( !_bIsDown_Click ) _bIsDown = false;
			else _bIsDown = true;
			_sprRightBtn_Down.enabled = false;
		}
	}
	
	
	void Update_Key_Left()
	{
		if( Input.GetKey( KeyCode.LeftArrow ) )
		{
			_bIsLeft = true;
			_sprRightBtn_Left.enabled = true;
		}
		else
		{
			if( !_bIsLeft_Click ) _bIsLeft = false;
			else _bIsLeft = true;
			_sprRightBtn_Left.enabled = false;
		}
	}
	
	
	void Update_Key_Right()
	{
		if( Input.GetKey( KeyCode.RightArrow ) )
		{
			_bIsRight = true;
			_sprRightBtn_Right.enabled = true;
		}
		else
		{
			if( !_bIsRight_Click ) _bIsRight = false;
			else _bIsRight = true;
			_sprRightBtn_Right.enabled = false;
		}
	}
	
	
	// Left Box
	void Update_Coltrol_L()
	{
		// With both or neither key held, the value eases back to 0. Example at _nDelay 1: 1000
		// units per second reaches the default limit of 50 in 0.05 s; at _nDelay 10 it takes 0.5
		// s.
		if( _bIsA && !_bIsD )
		{
			if( _nDelay == 0 ) _fControl_L_X = -_nLim_L_X;
			else _fControl_L_X -= Time.deltaTime * (11-_nDelay) * 100;
		}
		else if( !_bIsA && _bIsD )
		{
			if( _nDelay == 0 ) _fControl_L_X = _nLim_L_X;
			else _fControl_L_X += Time.deltaTime * (11-_nDelay) * 100;
		}
		else if( _bIsA == _bIsD && _fControl_L_X != 0 )
		{
			if( _nDelay == 0 ) _fControl_L_X = 0;
			else
			{
				// Shrinks the magnitude and keeps the sign; a step past zero leaves the value at
				// exactly 0.
				float _fTmp = Mathf.Abs(_fControl_L_X);
				if( _fTmp>0 ) _fTmp -= Time.deltaTime * (11-_nDelay) * 100;
				if( _fTmp<0 ) _fControl_L_X = 0;
				else
				{
					if( _fControl_L_X > 0 ) _fControl_L_X = _fTmp;
					else _fControl_L_X = -_fTmp;
				}
			}
		}
		
		if( _bIsW && !_bIsS )
		{
			if( _nDelay == 0 ) _fControl_L_Y = _nLim_L_Y;
			else _fControl_L_Y += Time.deltaTime * (11-_nDelay) * 100;
		}
		else if( !_bIsW && _bIsS )
		{
			if( _nDelay == 0 ) _fControl_L_Y = -_nLim_L_Y;
			else _fControl_L_Y -= Time.deltaTime * (11-_nDelay) * 100;
		}
		else if( _bIsW == _bIsS && _fControl_L_Y != 0 )
		{
			if( _nDelay == 0 ) _fControl_L_Y = 0;
			else
			{
				float _fTmp = Mathf.Abs(_fControl_L_Y);
				if( _fTmp>0 ) _fTmp -= Time.deltaTime * (11-_nDelay) * 100;
				if( _fTmp<0 ) _fControl_L_Y = 0;
				else
				{
					if( _fControl_L_Y > 0 ) _fControl_L_Y = _fTmp;
					else _fControl_L_Y = -_fTmp;
				}
			}
		}
		
		
		// Clamps to the current limits, which also pulls values in when a limit has just been
		// reduced.
		if( _fControl_L_X > _nLim_L_X ) _fControl_L_X = _nLim_L_X;
		else if( _fControl_L_X < -_nLim_L_X ) _fControl_L_X = -_nLim_L_X;
		
		if( _fControl_L_Y > _nLim_L_Y ) _fControl_L_Y = _nLim_L_Y;
		else if( _fControl_L_Y < -_nLim_L_Y ) _fControl_L_Y = -_nLim_L_Y;
		
		// 왼쪽
		_trValuePoint_L.localPosition = new Vector3( _fControl_L_X, _fControl_L_Y, -30 );
		// Labels show the doubled value that Send_Control sends, so the default limit reads as
		// plus or minus 100.
		_lblValueLX.text = (Mathf.Round(_fControl_L_X * 2)).ToString();
		_lblValueLY.text = (Mathf.Round(_fControl_L_Y * 2)).ToString();
	}
	
	
	// Right Box
	void Update_Coltrol_R()
	{
		// Same logic as the left box, driven by the arrow keys and the right limits.
		if( _bIsLeft && !_bIsRight )
		{
			if( _nDelay == 0 ) _fControl_R_X = -_nLim_R_X;
			else _fControl_R_X -= Time.deltaTime * (11-_nDelay) * 100;
		}
		else if( !_bIsLeft && _bIsRight )
		{
			if( _nDelay == 0 ) _fControl_R_X = _nLim_R_X;
			else _fControl_R_X += Time.deltaTime * (11-_nDelay) * 100;
		}
		else if( _bIsLeft == _bIsRight && _fControl_R_X != 0 )
		{
			if( _nDelay == 0 ) _fControl_R_X = 0;
			else
			{
				float _fTmp = Mathf.Abs(_fControl_R_X);
				if( _fTmp > 0 ) _fTmp -= Time.deltaTime * (11-_nDelay) * 100;
				if( _fTmp < 0 ) _fControl_R_X = 0;
				else
				{
					if( _fControl_R_X > 0 ) _fControl_R_X = _fTmp;
					else _fControl_R_X = -_fTmp;
				}
			}
		}
		
		if( _bIsUp && !_bIsDown )
		{
			if( _nDelay == 0 ) _fControl_R_Y = _nLim_R_Y;
			else _fControl_R_Y += Time.deltaTime * (11-_nDelay) * 100;
		}
		else if( !_bIsUp && _bIsDown )
		{
			if( _nDelay == 0 ) _fControl_R_Y = -_nLim_R_Y;
			else _fControl_R_Y -= Time.deltaTime * (11-_nDelay) * 100;
		}
		else if( _bIsUp == _bIsDown && _fControl_R_Y != 0 )
		{
			if( _nDelay == 0 ) _fControl_R_Y = 0;
			else
			{
				float _fTmp = Mathf.Abs(_fControl_R_Y);
				if( _fTmp > 0 ) _fTmp -= Time.deltaTime * (11-_nDelay) * 100;
				if( _fTmp < 0 ) _fControl_R_Y = 0;
				else
				{
					if( _fControl_R_Y > 0 ) _fControl_R_Y = _fTmp;
					else _fControl_R_Y = -_fTmp;
				}
			}
		}
		
		if( _fControl_R_X > _nLim_R_X ) _fControl_R_X = _nLim_R_X;
		else if( _fControl_R_X < -_nLim_R_X ) _fControl_R_X = -_nLim_R_X;
		
		if( _fControl_R_Y > _nLim_R_Y ) _fControl_R_Y = _nLim_R_Y;
		else if( _fControl_R_Y < -_nLim_R_Y ) _fControl_R_Y = -_nLim_R_Y;
		
		// 오른쪽
		_trValuePoint_R.localPosition = new Vector3( _fControl_R_X, _fControl_R_Y, -30 );
		_lblValueRX.text = (Mathf.Round(_fControl_R_X * 2)).ToString();
		_lblValueRY.text = (Mathf.Round(_fControl_R_Y * 2)).ToString();
	}
	
	
	void Update_Key_Shift()
	{
		// Reset yaw fires once per press of either Shift key.
		if( Input.GetKeyDown(KeyCode.LeftShift)
			|| Input.GetKeyDown(KeyCode.RightShift) ) ResetYaw();
		if( Input.GetKey(KeyCode.LeftShift)
			|| Input.GetKey(KeyCode.RightShift) ) _sprShiftBtn.enabled = true;
		else _sprShiftBtn.enabled = false;
	}
	
	
	void Update_Key_Space()
	{
		// Space lands on the first press; a second press during the landing hold becomes a stop in
		// Send_Control.
		if( Input.GetKeyDown(KeyCode.Space) ) Landing();
		if( Input.GetKey(KeyCode.Space) ) _sprSpaceBtn.enabled = true;
		else _sprSpaceBtn.enabled = false;
	}
	
	
	void Update_Key_WS()
	{
		// Holding W and S together sets the D1 down flag, and A with D sets the D1 up flag; these
		// are not blocked by Ctrl.
		if( Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.S) )
			_bIsDn_D1 = true;
		else _bIsDn_D1 = false;
	}
	
	
	void Update_Key_AD()
	{
		if( Input.GetKey(KeyCode.A) && Input.GetKey(KeyCode.D) )
			_bIsUp_D1 = true;
		else _bIsUp_D1 = false;
	}
	
	
	void Update_Key_UD()
	{
		// Up and Down together set the D2 down flag, and Left with Right set the D2 up flag.
		if( Input.GetKey(KeyCode.UpArrow) && Input.GetKey(KeyCode.DownArrow) )
			_bIsDn_D2 = true;
		else _bIsDn_D2 = false;
	}
	
	
	void Update_Key_LR()
	{
		if( Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.RightArrow) )
			_bIsUp_D2 = true;
		else _bIsUp_D2 = false;
	}
	
	
	// 편차조정 드론모형
	public void Update_OffsetUI_Drone()
	{
		// At rest (no shift, no roll, scale 1) nothing moves. _fOffsetZ starts at 0, so at launch
		// the model grows to full size over about one second.
		if( _fOffsetX     == 0 &&
			_fOffsetY     == 0 &&
			_fOffsetRoll  == 0 &&
			_fOffsetZ     == 1 ) return;
		
		// X and Y ease back at 50 units per second, so a kick of 25 settles in 0.5 s; a step past
		// zero sets the value to exactly 0.
		float _fAbs = Mathf.Abs(_fOffsetX);
		if( _fAbs>0 ) _fAbs -= Time.deltaTime * 25 * 2;
		if( _fAbs<0 ) _fOffsetX = 0;
		else
		{
			if( _fOffsetX > 0 ) _fOffsetX = _fAbs;
			else _fOffsetX = -_fAbs;
		}
		
		_fAbs = Mathf.Abs(_fOffsetY);
		if( _fAbs>0 ) _fAbs -= Time.deltaTime * 25 * 2;
		if( _fAbs<0 ) _fOffsetY = 0;
		else
		{
			if( _fOffsetY > 0 ) _fOffsetY = _fAbs;
			else _fOffsetY = -_fAbs;
		}
		
		_fAbs = Mathf.Abs(_fOffsetRoll);
		// Roll eases back at 90 degrees per second, so 45 settles in 0.5 s.
		if( _fAbs>0 ) _fAbs -= Time.deltaTime * 45 * 2;
		if( _fAbs<0 ) _fOffsetRoll = 0;
		else
		{
			if( _fOffsetRoll > 0 ) _fOffsetRoll = _fAbs;
			else _fOffsetRoll = -_fAbs;
		}
		
		// Scale moves toward 1 at 1 per second and snaps to 1 within 0.01, so 1.5 or 0.5 settles
		// in about 0.5 s.
		if( _fOffsetZ > 1 ) _fOffsetZ -= Time.deltaTime * 1f;
		else if( _fOffsetZ < 1 ) _fOffsetZ += Time.deltaTime * 1f;
		if( _fOffsetZ < 1.01f && _fOffsetZ > 0.99f ) _fOffsetZ = 1;
		
		// Y is negated, so a positive _fOffsetY moves the model down.
		_trOffsetDron.localPosition = new Vector3( _fOffsetX, -_fOffsetY, 0 );
		_trOffsetDron.localEulerAngles = new Vector3( 0, 0, _fOffsetRoll );
		_trOffsetDron.localScale = new Vector3( _fOffsetZ, _fOffsetZ, 1 );
	}
	
	
	void Update_REC_Time()
	{
		// Measures the time since the last recorded cell; every recorded event sets it back to 0,
		// and it stays 0 while not recording.
		if( _ProgramManager._bIsREC )
		{
			_ProgramManager._fREC_Time += Time.deltaTime;
		}
		else _ProgramManager._fREC_Time = 0.0f;
	}
	
	
	void Update_CheckKey()
	{
		// Records only while recording and only on a change, storing true on press and false on
		// release.
		if( !_ProgramManager._bIsREC ) return;
		
		// The move stored for each key follows the current mode, matching the labels set by
		// Change_ControlMode_A to D.
		if( _bIsW_Old != _bIsW )
		{
			_bIsW_Old = _bIsW;
			
			switch( _eControlMode )
			{
				case EMode.A: _ProgramManager.Set_CellData( EMove.FORWARD, _bIsW ); break;
				case EMode.B: _ProgramManager.Set_CellData( EMove.UP,   _bIsW ); break;
				case EMode.C: _ProgramManager.Set_CellData( EMove.FORWARD, _bIsW ); break;
				case EMode.D: _ProgramManager.Set_CellData( EMove.UP,   _bIsW ); break;
			}
			_ProgramManager._fREC_Time = 0.0f;
		}
		if( _bIsS_Old != _bIsS )
		{
			_bIsS_Old = _bIsS;
			
			switch( _eControlMode )
			{
				case EMode.A: _ProgramManager.Set_CellData( EMove.BACKWARD, _bIsS ); break;
				case EMode.B: _ProgramManager.Set_CellData( EMove.DOWN, _bIsS ); break;
				case EMode.C: _ProgramManager.Set_CellData( EMove.BACKWARD, _bIsS ); break;
				case EMode.D: _ProgramManager.Set_CellData( EMove.DOWN, _bIsS ); break;
			}
			_ProgramManager._fREC_Time = 0.0f;
		}
		if( _bIsA_Old != _bIsA )
		{
			_bIsA_Old = _bIsA;
			
			switch( _eControlMode )
			{
				case EMode.A: _ProgramManager.Set_CellData( EMove.LEFT_TURN, _bIsA ); break;
				case EMode.B: _ProgramManager.Set_CellData( EMove.LEFT_TURN, _bIsA ); break;
				case EMode.C: _ProgramManager.Set_CellData( EMove.LEFT, _bIsA ); break;
				case EMode.D: _ProgramManager.Set_CellData( EMove.LEFT, _bIsA ); break;
			}
			_ProgramManager._fREC_Time = 0.0f;
		}
		if( _bIsD_Old != _bIsD )
		{
			_bIsD_Old = _bIsD;
			
			switch( _eControlMode )
			{
				case EMode.A: _ProgramManager.Set_CellData( EMove.RIGHT_TURN, _bIsD ); break;
				case EMode.B: _ProgramManager.Set_CellData( EMove.RIGHT_TURN, _bIsD ); break;
				case EMode.C: _ProgramManager.Set_CellData( EMove.RIGHT, _bIsD ); break;
				case EMode.D: _ProgramManager.Set_CellData( EMove.RIGHT, _bIsD ); break;
			}
			_ProgramManager._fREC_Time = 0.0f;
		}
		
		
		
		// Arrow keys use the other half of each mode's layout.
		if( _bIsUp_Old != _bIsUp )
		{
			_bIsUp_Old = _bIsUp;
			
			switch( _eControlMode )
			{
				case EMode.A: _ProgramManager.Set_CellData( EMove.UP, _bIsUp ); break;
				case EMode.B: _ProgramManager.Set_CellData( EMove.FORWARD,   _bIsUp ); break;
				case EMode.C: _ProgramManager.Set_CellData( EMove.UP, _bIsUp ); break;
				case EMode.D: _ProgramManager.Set_CellData( EMove.FORWARD,   _bIsUp ); break;
			}
			_ProgramManager._fREC_Time = 0.0f;
		}
		if( _bIsDown_Old != _bIsDown )
		{
			_bIsDown_Old = _bIsDown;
			
			switch( _eControlMode )
			{
				case EMode.A: _ProgramManager.Set_CellData( EMove.DOWN, _bIsDown ); break;
				case EMode.B: _ProgramManager.Set_CellData( EMove.BACKWARD, _bIsDown ); break;
				case EMode.C: _ProgramManager.Set_CellData( EMove.DOWN, _bIsDown ); break;
				case EMode.D: _ProgramManager.Set_CellData( EMove.BACKWARD, _bIsDown ); break;
			}
			_ProgramManager._fREC_Time = 0.0f;
		}
		if( _bIsLeft_Old != _bIsLeft )
		{
			_bIsLeft_Old = _bIsLeft;
			
			switch( _eControlMode )
			{
				case EMode.A: _ProgramManager.Set_CellData( EMove.LEFT, _bIsLeft ); break;
				case EMode.B: _ProgramManager.Set_CellData( EMove.LEFT, _bIsLeft ); break;
				case EMode.C: _ProgramManager.Set_CellData( EMove.LEFT_TURN, _bIsLeft ); break;
				case EMode.D: _ProgramManager.Set_CellData( EMove.LEFT_TURN, _bIsLeft ); break;
			}
			_ProgramManager._fREC_Time = 0.0f;
		}
		if( _bIsRight_Old != _bIsRight )
		{
			_bIsRight_Old = _bIsRight;
			
			switch( _eControlMode )
			{
				case EMode.A: _ProgramManager.Set_CellData( EMove.RIGHT, _bIsRight ); break;
				case EMode.B: _ProgramManager.Set_CellData( EMove.RIGHT, _bIsRight ); break;
				case EMode.C: _ProgramManager.Set_CellData( EMove.RIGHT_TURN, _bIsRight ); break;
				case EMode.D: _ProgramManager.Set_CellData( EMove.RIGHT_TURN, _bIsRight ); break;
			}
			_ProgramManager._fREC_Time = 0.0f;
		}
	}
	
	
	public void Update_EditPower()
	{
		if( this._bIsEditPower_L )
		{
			// Width follows the horizontal mouse distance from the box; for example box x 200 and
			// mouse x 230 give 30, so the area is 60 wide. Results are clamped to 10..50.
			_nLim_L_X = (int)Mathf.Abs( this._trKeyLeftBox.localPosition.x - Input.mousePosition.x );
			if( _nLim_L_X < 10 ) _nLim_L_X = 10;
			else if( _nLim_L_X > 50 ) _nLim_L_X = 50;
			this._UISprPowerArea_L.width  = _nLim_L_X*2;
			
			// Height uses 600 plus the box y minus the mouse y; for example box y -420 and mouse y
			// 150 give 30, a 60-high area.
			_nLim_L_Y = (int)Mathf.Abs( 600 + this._trKeyLeftBox.localPosition.y - Input.mousePosition.y );
			if( _nLim_L_Y < 10 ) _nLim_L_Y = 10;
			else if( _nLim_L_Y > 50 ) _nLim_L_Y = 50;
			this._UISprPowerArea_L.height = _nLim_L_Y*2;
		}
		else if( this._bIsEditPower_R )
		{
			_nLim_R_X = (int)Mathf.Abs( this._trKeyRightBox.localPosition.x - Input.mousePosition.x );
			if( _nLim_R_X < 10 ) _nLim_R_X = 10;
			else if( _nLim_R_X > 50 ) _nLim_R_X = 50;
			this._UISprPowerArea_R.width  = _nLim_R_X*2;
			
			_nLim_R_Y = (int)Mathf.Abs( 600 + this._trKeyRightBox.localPosition.y - Input.mousePosition.y );
			if( _nLim_R_Y < 10 ) _nLim_R_Y = 10;
			else if( _nLim_R_Y > 50 ) _nLim_R_Y = 50;
			this._UISprPowerArea_R.height = _nLim_R_Y*2;
		}
	}
	
	
	public void Update_EditPowerKey()
	{
		// Works only while Ctrl is held, when Update skips the direction keys; each press steps a
		// limit by 5 within 10..50.
		if( !Input.GetKey( KeyCode.LeftControl )
			&& !Input.GetKey( KeyCode.RightControl ) ) return;

		if( Input.GetKeyDown( KeyCode.D ) )
		{
			_nLim_L_X += 5;
			if( _nLim_L_X > 50 ) _nLim_L_X = 50;
			this._UISprPowerArea_L.width  = _nLim_L_X*2;
		}
		
		if( Input.GetKeyDown( KeyCode.A ) )
		{
			_nLim_L_X -= 5;
			if( _nLim_L_X < 10 ) _nLim_L_X = 10;
			this._UISprPowerArea_L.width  = _nLim_L_X*2;
		}
		
		if( Input.GetKeyDown( KeyCode.W ) )
		{
			_nLim_L_Y += 5;
			if( _nLim_L_Y > 50 ) _nLim_L_Y = 50;
			this._UISprPowerArea_L.height = _nLim_L_Y*2;
		}
		
		if( Input.GetKeyDown( KeyCode.S ) )
		{
			_nLim_L_Y -= 5;
			if( _nLim_L_Y < 10 ) _nLim_L_Y = 10;
			this._UISprPowerArea_L.height = _nLim_L_Y*2;
		}
		
		// 오른쪽
		if( Input.GetKeyDown( KeyCode.RightArrow ) )
		{
			_nLim_R_X += 5;
			if( _nLim_R_X > 50 ) _nLim_R_X = 50;
			this._UISprPowerArea_R.width  = _nLim_R_X*2;
		}
		
		if( Input.GetKeyDown( KeyCode.LeftArrow ) )
		{
			_nLim_R_X -= 5;
			if( _nLim_R_X < 10 ) _nLim_R_X = 10;
			this._UISprPowerArea_R.width  = _nLim_R_X*2;
		}
		
		if( Input.GetKeyDown( KeyCode.UpArrow ) )
		{
			_nLim_R_Y += 5;
			if( _nLim_R_Y > 50 ) _nLim_R_Y = 50;
			this._UISprPowerArea_R.height = _nLim_R_Y*2;
		}
		
		if( Input.GetKeyDown( KeyCode.DownArrow ) )
		{
			_nLim_R_Y -= 5;
			if( _nLim_R_Y < 10 ) _nLim_R_Y = 10;
			this._UISprPowerArea_R.height = _nLim_R_Y*2;
		}
	}
	
	
	public void Send_Control( byte p_Event )
	{
		// Nothing is sent before the UI is centered. Events 161 and 177 start holds that replace
		// later events on the following sends, and 224 or 225 set the CoDrone mode on all ten
		// slots.
		if( !_bIsSetUI ) return;
		
		// 착륙버튼
		if( _bIsLanding && p_Event == 161 )
		{
			// A landing request during the landing hold becomes a stop: Stop is called on every
			// slot, landing and reset yaw are cleared, and the stop hold begins.
			_bIsStop = true;
			_nCurLandingCount = 0;
			_bIsLanding = false;
			_nCurResetYawCount = 0;
			_bIsResetYaw = false;
			for( int i=0; i<10; i++ )
			{
				_RobotConnector[i].Stop();
			}
		}
		
		if( p_Event == 161 && !_bIsStop )
		{
			// A landing request outside a stop starts the landing hold, calls Landing on every
			// slot and cancels any reset-yaw hold.
			_bIsLanding = true;
			_nCurResetYawCount = 0;
			_bIsResetYaw = false;
			for( int i=0; i<10; i++ )
			{
				_RobotConnector[i].Landing();
			}
		}
		
		// 착륙 유지
		if( _bIsLanding )
		{
			// The call that starts a hold also counts as its first send.
			p_Event = 161;
			if( _nCurLandingCount <= _nLandingCount ) _nCurLandingCount++;
			if( _nCurLandingCount > _nLandingCount )
			{
				_nCurLandingCount = 0;
				_bIsLanding = false;
			}
		}
		
		// 정지 유지
		if( _bIsStop )
		{
			p_Event = 161;
			if( _nCurStopCount <= _nStopCount ) _nCurStopCount++;
			if( _nCurStopCount > _nStopCount )
			{
				_nCurStopCount = 0;
				_bIsStop = false;
			}
		}
		
		// 리셋버튼
		if( p_Event == 177 ) _bIsResetYaw = true;
		// Checked after the landing and stop holds, so a reset-yaw hold overrides event 161 on the
		// same send.
		if( _bIsResetYaw )
		{
			p_Event = 177;
			if( _nCurResetYawCount <= _nResetYawCount ) _nCurResetYawCount++;
			if( _nCurResetYawCount > _nResetYawCount )
			{
				_nCurResetYawCount = 0;
				_bIsResetYaw = false;
			}
		}
		
		// CoDron Mode Change
		if( p_Event == 224 || p_Event == 225 )
		{
			// Applied to all ten slots regardless of type or connection.
			for( int i=0; i<10; i++ )
			{
				if( _nCurChangeCoD_Mode == 1 ) _RobotConnector[i].SetPetroneMode( 16 );
				else if( _nCurChangeCoD_Mode == 2 ) _RobotConnector[i].SetPetroneMode( 32 );
			}
		}
		
		
		/**************************************
		 * 
		 * 그룹제어 여부에 따른 명령 전송
		 * 
		 **************************************/
		
		float _fLeftControlX  = 0;
		float _fLeftControlY  = 0;
		float _fRightControlX = 0;
		float _fRightControlY = 0;
		
		// Maps the physical sticks to the four values sent, by mode. For example, in Mode A with W
		// held at _nDelay 0, _fControl_L_Y is 50 and the second value sent is 100.
		switch( this._eControlMode )
		{
			case EMode.A: _fLeftControlX = _fControl_R_Y; _fLeftControlY = _fControl_L_Y; _fRightControlX = _fControl_R_X; _fRightControlY = _fControl_L_X; break;
			case EMode.B: _fLeftControlX = _fControl_L_Y; _fLeftControlY = _fControl_R_Y; _fRightControlX = _fControl_R_X; _fRightControlY = _fControl_L_X; break;
			case EMode.C: _fLeftControlX = _fControl_R_Y; _fLeftControlY = _fControl_L_Y; _fRightControlX = _fControl_L_X; _fRightControlY = _fControl_R_X; break;
			case EMode.D: _fLeftControlX = _fControl_L_Y; _fLeftControlY = _fControl_R_Y; _fRightControlX = _fControl_L_X; _fRightControlY = _fControl_R_X; break;
		}
		
		// d2d
		int _nResult1  = 0;

		int _nLeftVal  = 0;
		int _nRightVal = 0;

		int _nLT_Key   = 0;
		int _nRT_Key   = 0;
		
		// Twin inputs for slot 0: the key combination and the on-screen button each give plus or
		// minus 50, and their sum is kept within -100..100; LT gives -50 and RT gives +50.
		if( _bIsUp_D1 ) _nLeftVal = 50; else if( _bIsDn_D1 ) _nLeftVal = -50; else _nLeftVal = 0;

		if( _bIsUp_D1_Click ) _nRightVal = 50; else if( _bIsDn_D1_Click ) _nRightVal = -50; else _nRightVal = 0;

		if( _bIsLT_D1_Click ) _nLT_Key = -50;
		else if( _bIsRT_D1_Click ) _nLT_Key = 50; else _nLT_Key = 0;
		
		_nResult1 = _nLeftVal + _nRightVal;
		if( _nResult1 > 100 ) _nResult1 = 100;
		else if( _nResult1 < -100 ) _nResult1 = -100;
		
		if( _bIsUp_D2 ) _nLeftVal = 50; else if( _bIsDn_D2 ) _nLeftVal = -50; else _nLeftVal = 0;

		if( _bIsUp_D2_Click ) _nRightVal = 50; else if( _bIsDn_D2_Click ) _nRightVal = -50; else _nRightVal = 0;

		if( _bIsLT_D2_Click ) _nRT_Key = -50;
		else if( _bIsRT_D2_Click ) _nRT_Key = 50; else _nRT_Key = 0;
		
		int _nResult2 = _nLeftVal + _nRightVal;
		if( _nResult2 > 100 ) _nResult2 = 100;
		else if( _nResult2 < -100 ) _nResult2 = -100;
		
		
		// Single mode drives slot 0 only; group mode drives every slot marked in use; twin mode
		// drives slots 0 and 1 with separate inputs.
		if( !_GroupControlManager._bIsGroupControl && !_GroupControlManager._bIsTwinControl )
		{
			switch( this._eCurDroneType[ 0 ] )
			{
				// CoDrone writes go out only once ConnectOk is 1 and carry no event code; serial
				// writes carry it.
				case EDroneType.DRONE_FIGHTER: this._RobotConnector[0].SerialWrite( (int)Mathf.Round(_fRightControlX * 2), (int)Mathf.Round(_fLeftControlY * 2), (int)Mathf.Round(_fLeftControlX * 2), (int)Mathf.Round(_fRightControlY * 2), p_Event ); break;
				case EDroneType.CODRONE      : if( this._RobotConnector[ 0 ].ConnectOk == 1 ) this._RobotConnector[ 0 ].SerialWriteBle( (int)Mathf.Round( _fRightControlX*2 ), (int)Mathf.Round( _fLeftControlY*2 ), (int)Mathf.Round( _fLeftControlX*2 ), (int)Mathf.Round( _fRightControlY*2 ) ); break;
			}
		}
		
		// Group Control
		else if( _GroupControlManager._bIsGroupControl )
		{
			// Every used slot gets the same values, each by its own type's write.
			for( int i=0; i<10; i++ )
			{
				if( this._GroupControlManager._bIsUseDrone[ i ] )
				{
					switch( this._eCurDroneType[ i ] )
					{
						case EDroneType.DRONE_FIGHTER: this._RobotConnector[ i ].SerialWrite( (int)Mathf.Round(_fRightControlX*2), (int)Mathf.Round(_fLeftControlY*2), (int)Mathf.Round(_fLeftControlX*2), (int)Mathf.Round(_fRightControlY*2), p_Event ); break;
						case EDroneType.CODRONE      : if( this._RobotConnector[ i ].ConnectOk == 1 ) this._RobotConnector[ i ].SerialWriteBle( (int)Mathf.Round( _fRightControlX*2 ), (int)Mathf.Round( _fLeftControlY*2 ), (int)Mathf.Round( _fLeftControlX*2 ), (int)Mathf.Round( _fRightControlY*2 ) ); break;
					}
				}
			}
		}
		
		// Twin Control
		else if( _GroupControlManager._bIsTwinControl )
		{
			switch( this._eCurDroneType[ 0 ] )
			{
				// Slot 0 takes the left stick plus the D1 inputs and slot 1 takes the right stick
				// plus the D2 inputs, each doubled, without the mode mapping.
				case EDroneType.DRONE_FIGHTER: this._RobotConnector[0].SerialWrite( (int)Mathf.Round(_fControl_L_X*2), (int)Mathf.Round(_fControl_L_Y*2), _nLT_Key*2, _nResult1*2, p_Event ); break;
				case EDroneType.CODRONE      : if( this._RobotConnector[ 0 ].ConnectOk == 1 ) this._RobotConnector[ 0 ].SerialWriteBle( (int)Mathf.Round(_fControl_L_X*2), (int)Mathf.Round(_fControl_L_Y*2), _nLT_Key*2, _nResult1*2 ); break;
			}
			switch( this._eCurDroneType[ 1 ] )
			{
				case EDroneType.DRONE_FIGHTER: this._RobotConnector[1].SerialWrite( (int)Mathf.Round(_fControl_R_X*2), (int)Mathf.Round(_fControl_R_Y*2), _nRT_Key*2, _nResult2*2, p_Event ); break;
				case EDroneType.CODRONE      : if( this._RobotConnector[ 1 ].ConnectOk == 1 ) this._RobotConnector[ 1 ].SerialWriteBle( (int)Mathf.Round(_fControl_R_X*2), (int)Mathf.Round(_fControl_R_Y*2), _nRT_Key*2, _nResult2*2 ); break;
			}
		}
	}
	
	
	void OnApplicationQuit()
	{
		// Closes each slot by its type on exit: BLE first for CoDrone, then the serial link.
		for( int i=0; i<10; i++ )
		{
			if( this._eCurDroneType[ i ] == EDroneType.DRONE_FIGHTER ) _RobotConnector[i].Disconnect();
			else if( this._eCurDroneType[ i ] == EDroneType.CODRONE )
			{
				_RobotConnector[i].BleDisconnect();
				_RobotConnector[i].Disconnect();
			}
		}
	}
	
	
	private void OnConnected( object sender, EventArgs e )
	{
	}
	
	private void OnConnectionFailed( object sender, EventArgs e )
	{
	}
	
	private void OnDisconnected( object sender, EventArgs e )
	{
		// Refreshes the port list 0.2 s after a connector reports a disconnect.
		Invoke( "Search_Ports", 0.2f );
	}
	
	private void OnSearchCompleted( object sender, EventArgs e )
	{
		// With no ports a single empty item is added and selected. Connect_Port then reads an
		// empty name and does nothing.
		_UIPortList.items.Clear();
		if( _RobotConnector[0].portNames.Count > 0 )
		{
			for( int i=0; i<_RobotConnector[0].portNames.Count; i++ )
			{
				_UIPortList.items.Add( _RobotConnector[0].portNames[i] );
			}
			_UIPortList.value = _UIPortList.items[0];
		}
		else if( _RobotConnector[0].portNames.Count == 0 )
		{
			_UIPortList.items.Add( "" );
			_UIPortList.value = _UIPortList.items[0];
		}
		
		// Connect_Port stays blocked for 0.1 s more after the list is filled.
		Invoke( "Clear_ProhibitionTime", 0.1f );
	}
}
