/*
 * Shows one cell of a program list as a UI item with a step number, a duration, one movement arrow
 * with its name, and a Press/Release on-off state. Choosing the movement the cell already has
 * toggles that state and does not redraw the arrow. Selecting a cell asks the ProgramManager to
 * clear its current selection, then stores this cell as the selection. When the manager is not
 * recording, selection also opens the edit panel with the cell's time.
 */
using UnityEngine;

public class Each_Cell : MonoBehaviour {

	public ProgramManager _ProgramManager;
	public UIDragDropItem _UIDragDropItem;	
	
	public UISprite _sprCell;
	public UISprite _sprSelectMark;
	
	public int _nNumber;
	public UILabel _lblNumber;
	
	public int _nTime;
	public UILabel _lblTime;
	
	public BoxCollider _colCell;
	
	public EMove _eCurMove;
	public UISprite _sprArrow_U;
	public UISprite _sprArrow_D;
	public UISprite _sprArrow_L;
	public UISprite _sprArrow_R;
	public UISprite _sprArrow_F;
	public UISprite _sprArrow_B;
	public UISprite _sprArrow_LT;
	public UISprite _sprArrow_RT;
	public UISprite _sprArrow_RY;
	public UISprite _sprArrow_LD;
	public UILabel _lblMoveName;
	public GameObject _goGrpOnOffSet;
	public UISprite _sprOn;
	public bool _bIsOn = true;
	public UILabel _lblOnOff;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void Set_Number(int p_Number)
	{
		_nNumber = p_Number;
		_lblNumber.text = p_Number.ToString();
		// The number also sets the sprite depth, so higher-numbered cells draw above lower ones.
		_sprCell.depth = p_Number;
	}
	
	public void Set_Time(int p_Time)
	{
		_nTime = p_Time;
		// Time is stored in hundredths and shown with two decimals, so 150 displays as 1.50.
		_lblTime.text = string.Format("{0:f2}", p_Time*0.01f);
	}
	
	public void SetMoveArrow(EMove p_Move)
	{
		// Choosing the movement already shown only flips the on-off state; the arrows and the name
		// stay as they are.
		if (_eCurMove == p_Move)
		{
			Set_OnOffToggle();
			return;
		}
		
		// A newly chosen movement always starts in the on state.
		Set_OnOff(true);
		_eCurMove = p_Move;
		
		_sprArrow_U.enabled = false;
		_sprArrow_D.enabled = false;
		_sprArrow_L.enabled = false;
		_sprArrow_R.enabled = false;
		_sprArrow_F.enabled = false;
		_sprArrow_B.enabled = false;
		_sprArrow_LT.enabled = false;
		_sprArrow_RT.enabled = false;
		_sprArrow_RY.enabled = false;
		_sprArrow_LD.enabled = false;
		// The on-off group is shown by default; only RESET_YAW and LANDING hide it again below.
		_goGrpOnOffSet.SetActive(true);
		
		switch (p_Move)
		{
		case EMove.UP:
			_sprArrow_U.enabled = true;
			_lblMoveName.text = "Up";
			break;
			
		case EMove.DOWN:
			_sprArrow_D.enabled = true;
			_lblMoveName.text = "Down";
			break;
			
		case EMove.LEFT:
			_sprArrow_L.enabled = true;
			_lblMoveName.text = "Left";
			break;
			
		case EMove.RIGHT:
			_sprArrow_R.enabled = true;
			_lblMoveName.text = "Right";
			break;
			
		case EMove.FORWARD:
			_sprArrow_F.enabled = true;
			_lblMoveName.text = "Forward";
			break;
			
		case EMove.BACKWARD:
			_sprArrow_B.enabled = true;
			_lblMoveName.text = "Backward";
			break;
			
		case EMove.LEFT_TURN:
			_sprArrow_LT.enabled = true;
			_lblMoveName.text = "Left\nTurn";
			break;
			
		case EMove.RIGHT_TURN:
			_sprArrow_RT.enabled = true;
			_lblMoveName.text = "Right\nTurn";
			break;
			
		case EMove.RESET_YAW:
			_sprArrow_RY.enabled = true;
			_lblMoveName.text = "Reset Yaw /\nSeneor Update";
			_goGrpOnOffSet.SetActive(false);
			break;
			
		case EMove.LANDING:
			_sprArrow_LD.enabled = true;
			_lblMoveName.text = "Landing";
			_goGrpOnOffSet.SetActive(false);
			break;
			
		// Any other value falls back to the Up arrow and name, while _eCurMove keeps the value
		// passed in.
		default:
			_sprArrow_U.enabled = true;
			_lblMoveName.text = "Up";
			break;
			
		}
	}
	
	public void Set_OnOffToggle()
	{
		_bIsOn = !_bIsOn;
		_sprOn.enabled = _bIsOn;
		
		if (_bIsOn)
		{
			_lblOnOff.text = "Press";
		}
		else
		{
			_lblOnOff.text = "Release";
		}
		
	}
	
	public void Set_OnOff(bool p_On)
	{
		_bIsOn = p_On;
		_sprOn.enabled = p_On;
		
		if (_bIsOn)
		{
			_lblOnOff.text = "Press";
		}
		else
		{
			_lblOnOff.text = "Release";
		}
		
	}
	
	public void Visible_OnOffGrp()
	{
		_goGrpOnOffSet.SetActive(true);
	}
	
	public void Invisible_OnOffGrp()
	{
		_goGrpOnOffSet.SetActive(false);
	}
	
	public void SelectMark()
	{
		
		if (_ProgramManager != null)
		{
			// The manager clears its current selection before this cell marks itself as selected.
			_ProgramManager.DeselectCurCell();
		}
		
		_sprSelectMark.enabled = true;
		_ProgramManager._scrSelectCell = this;
		
		// The edit panel opens only when the manager is not recording, and it shows the raw stored
		// time in hundredths, not the formatted label.
		if (!_ProgramManager._bIsREC)
		{
			_ProgramManager._goCellEdit.SetActive(true);
			_ProgramManager._lblTimeBox.text = _nTime.ToString();
		}
		
		
	}
	
	public void DeselectMark()
	{
		_sprSelectMark.enabled = false;
	}
	
}
