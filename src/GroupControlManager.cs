using UnityEngine;

public class GroupControlManager : MonoBehaviour
{
	public main _main;

	public bool _bIsGroupControl;
	public bool _bIsTwinControl;

	// The slot that Connect_Port and Disconnect_Port act on, 1-based.
	public int _nCurConnectDrone = 1;

	public bool[] _bIsUseDrone = new bool[10];
	public UISprite[] _sprUseDrone = new UISprite[10];
	public UISprite[] _sprLinlMark = new UISprite[10];
	public UISprite[] _sprLinlMark2 = new UISprite[2];
	public GameObject[] _goUseBox = new GameObject[10];
	public UILabel[] _UILblPortName = new UILabel[10];
	public UILabel[] _UILblPortNameTwin = new UILabel[2];
	public Transform[] _trUseDroneBattery = new Transform[10];
	public Transform[] _trUseDroneBatteryTwin = new Transform[2];
	public UISprite[] _UISprBatteryTwinEF = new UISprite[2];

	#region Group - Onoff

	/// <summary>
	/// Chooses the slot to connect, 1 to 10. Its Connect or Disconnect button is shown.
	/// </summary>
	public void Select_ConnectDrone(int p_Num)
	{
		_nCurConnectDrone = p_Num;
		_main.ToggleConnectingBtn( !_main._bIsConnecting[ p_Num-1 ] );
	}

	/// <summary>
	/// Adds a slot, 1 to 10, to group control or takes it out.
	/// </summary>
	public void Toggle_UseDrone(int p_Num)
	{
		_bIsUseDrone[ p_Num-1 ] = !_bIsUseDrone[ p_Num-1 ];
		_sprUseDrone[ p_Num-1 ].enabled = _bIsUseDrone[ p_Num-1 ];
	}

	public void Toggle_GroupControl()
	{
		_bIsGroupControl = !_bIsGroupControl;
	}

	public void Toggle_TwinControl()
	{
		_bIsTwinControl = !_bIsTwinControl;

		if (_bIsTwinControl)
		{
			_main.Change_ControlMode_Twin();
		}
		else
		{
			_main.Return_ControlMode();
		}
	}

	#endregion // Group - Onoff
}
