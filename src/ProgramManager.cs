using UnityEngine;

public class ProgramManager : MonoBehaviour
{
	public main _main;

	public bool _bIsREC;
	public float _fREC_Time;
	public bool _bIsPlay;

	// A fixed set of cells; a program fills them in order.
	public Each_Cell[] _scrCells = new Each_Cell[20];
	public int _nCellCount;
	public Each_Cell _scrSelectCell;
	private int _nPlayCell;

	public GameObject _goCellEdit;
	public UILabel _lblTimeBox;

	// Use this for initialization
	void Start ()
	{
		_goCellEdit.SetActive(false);
		foreach (Each_Cell cur in _scrCells)
		{
			cur.gameObject.SetActive(false);
		}
	}

	#region Program - Record

	public void Toggle_REC()
	{
		_bIsREC = !_bIsREC;
		_main._goBtn_Play.SetActive(!_bIsREC);

		if (!_bIsREC)
		{
			return;
		}

		// A new recording starts an empty program. Cleared cells hold no move, so their first
		// SetMoveArrow sets it rather than toggling.
		Close_CellEdit();
		foreach (Each_Cell cur in _scrCells)
		{
			cur._eCurMove = EMove.NONE;
			cur.gameObject.SetActive(false);
		}
		_nCellCount = 0;
	}

	/// <summary>
	/// Adds a cell with the move, press or release, and the time since the previous cell in
	/// hundredths. Once every cell is filled, further moves are not recorded.
	/// </summary>
	public void Set_CellData(EMove p_Move, bool p_On)
	{
		if (_nCellCount >= _scrCells.Length)
		{
			return;
		}

		Each_Cell _cell = _scrCells[_nCellCount];
		_nCellCount++;
		_cell.gameObject.SetActive(true);
		_cell.Set_Number(_nCellCount);
		_cell.Set_Time((int)Mathf.Round(_fREC_Time * 100));
		_cell.SetMoveArrow(p_Move);
		_cell.Set_OnOff(p_On);
	}

	#endregion // Program - Record

	#region Program - Edit

	public void DeselectCurCell()
	{
		if (_scrSelectCell != null)
		{
			_scrSelectCell.DeselectMark();
		}
		_scrSelectCell = null;
	}

	/// <summary>
	/// Applies the time typed into the time box, in hundredths, to the selected cell.
	/// </summary>
	public void Apply_Time()
	{
		int _nTime;
		if (int.TryParse(_lblTimeBox.text, out _nTime))
		{
			_scrSelectCell.Set_Time(_nTime);
		}
	}

	public void Select_Move(EMove p_Move)
	{
		_scrSelectCell.SetMoveArrow(p_Move);
	}

	public void Close_CellEdit()
	{
		_goCellEdit.SetActive(false);
		DeselectCurCell();
	}

	#endregion // Program - Edit

	#region Program - Play

	public void Play_Program()
	{
		_bIsPlay = true;
		_main._goBtn_Record.SetActive(false);
		_nPlayCell = 0;
		Play_Next();
	}

	void Play_Next()
	{
		if (_nPlayCell >= _nCellCount)
		{
			Finish_ProgramPlay();
			return;
		}
		Invoke("Play_Cell", _scrCells[_nPlayCell]._nTime * 0.01f);
	}

	void Play_Cell()
	{
		Each_Cell _cell = _scrCells[_nPlayCell];
		_nPlayCell++;

		switch (_cell._eCurMove)
		{
		case EMove.RESET_YAW:
			_main.ResetYaw();
			break;

		case EMove.LANDING:
			_main.ProgramLanding();
			break;

		default:
			_main.SendMessage((_cell._bIsOn ? "PressKey_" : "ReleaseKey_") + Get_KeyName(_cell._eCurMove));
			break;
		}

		Play_Next();
	}

	/// <summary>
	/// The key that gives the move in the current stick mode, the reverse of main.Update_CheckKey.
	/// </summary>
	public string Get_KeyName(EMove p_Move)
	{
		bool _bIsModeAC = _main._eControlMode == EMode.A || _main._eControlMode == EMode.C;
		bool _bIsModeAB = _main._eControlMode == EMode.A || _main._eControlMode == EMode.B;

		switch (p_Move)
		{
		case EMove.FORWARD: return _bIsModeAC ? "W" : "Up";
		case EMove.BACKWARD: return _bIsModeAC ? "S" : "Down";
		case EMove.UP: return _bIsModeAC ? "Up" : "W";
		case EMove.DOWN: return _bIsModeAC ? "Down" : "S";
		case EMove.LEFT_TURN: return _bIsModeAB ? "A" : "Left";
		case EMove.RIGHT_TURN: return _bIsModeAB ? "D" : "Right";
		case EMove.LEFT: return _bIsModeAB ? "Left" : "A";
		case EMove.RIGHT: return _bIsModeAB ? "Right" : "D";
		}
		return "";
	}

	/// <summary>
	/// Ends play at the program's end or on landing, and releases every key that play holds.
	/// </summary>
	public void Finish_ProgramPlay()
	{
		if (!_bIsPlay)
		{
			return;
		}

		_bIsPlay = false;
		CancelInvoke("Play_Cell");
		_main._goBtn_Record.SetActive(true);

		foreach (string cur in new string[] { "W", "S", "A", "D", "Up", "Down", "Left", "Right" })
		{
			_main.SendMessage("ReleaseKey_" + cur);
		}
	}

	#endregion // Program - Play
}
