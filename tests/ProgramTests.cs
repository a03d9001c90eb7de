// Flight programs: record, edit, play, the move-to-key mapping in every stick mode.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests the flight-program recorder. Key changes during recording become numbered, timed cells,
/// and cells can be edited one at a time. Playback drives the sticks after each cell's delay, and
/// recorded moves map back to keys in every stick mode. Record wraps a flight between a start and a
/// stop of recording.
/// </summary>
public class ProgramTests : SceneTests
{
	ProgramManager Program { get { return _sim.Get<ProgramManager>(); } }

	void Record(Action p_Flight)
	{
		Program.Toggle_REC();
		p_Flight();
		Program.Toggle_REC();
	}

	[Fact]
	public void Record_KeyChangesResetYawLanding_BecomeNumberedTimedCells()
	{
		Program.Toggle_REC();
		Assert.False(Main._goBtn_Play.activeSelf);
		// W held for 1 + 89 = 90 frames is 1.5 s, shown on its release cell as 1.50.
		_sim.Key(KeyCode.W, true);
		_sim.Frames(1);
		_sim.Frames(89);
		_sim.Key(KeyCode.W, false);
		_sim.Frames(1);
		// Right Shift and Space record reset-yaw and landing. A landing cell has no press or
		// release group, and cells past the count are hidden.
		_sim.Tap(KeyCode.RightShift);
		_sim.Tap(KeyCode.Space);
		Program.Toggle_REC();
		Assert.True(Main._goBtn_Play.activeSelf);

		Assert.Equal(4, Program._nCellCount);
		Each_Cell[] _cells = Program._scrCells;
		Assert.Equal(new[] { EMove.UP, EMove.UP, EMove.RESET_YAW, EMove.LANDING }, new[] { _cells[0]._eCurMove, _cells[1]._eCurMove, _cells[2]._eCurMove, _cells[3]._eCurMove });
		Assert.Equal("Press", _cells[0]._lblOnOff.text);
		Assert.Equal("Release", _cells[1]._lblOnOff.text);
		Assert.Equal("2", _cells[1]._lblNumber.text);
		Assert.Equal("1.50", _cells[1]._lblTime.text);
		Assert.Equal("Landing", _cells[3]._lblMoveName.text);
		Assert.False(_cells[3]._goGrpOnOffSet.activeSelf);
		Assert.True(_cells[3].gameObject.activeSelf);
		Assert.False(_cells[4].gameObject.activeSelf);

		// Recording again starts from an empty list.
		Record(() => Program.Set_CellData(EMove.UP, true));
		Assert.Equal(1, Program._nCellCount);
		Assert.Equal("Press", _cells[0]._lblOnOff.text);
		Assert.False(_cells[1].gameObject.activeSelf);
	}

	[Fact]
	public void Edit_SelectOneCell_TypedTime_MoveSetThenToggled_Close()
	{
		Record(() => { Program.Set_CellData(EMove.UP, true); Program.Set_CellData(EMove.UP, false); });
		Each_Cell[] _cells = Program._scrCells;
		_cells[1].SelectMark();
		// Times count in hundredths of a second: 150 shows as 150 in the box, and a typed 75
		// becomes 0.75.
		_cells[1].Set_Time(150);
		// Selecting another cell clears the earlier mark, so only one cell is selected at a time.
		_cells[0].SelectMark();
		Assert.False(_cells[1]._sprSelectMark.enabled);
		Assert.True(_cells[0]._sprSelectMark.enabled);
		Assert.True(Program._goCellEdit.activeSelf);
		_cells[1].SelectMark();
		Assert.Equal("150", Program._lblTimeBox.text);
		Program._lblTimeBox.text = "75";
		Program.Apply_Time();
		Assert.Equal("0.75", _cells[1]._lblTime.text);
		// Choosing a move sets it pressed; choosing the same move again toggles it to released.
		Program.Select_Move(EMove.LEFT_TURN);
		Assert.Equal("Left\nTurn", _cells[1]._lblMoveName.text);
		Assert.Equal("Press", _cells[1]._lblOnOff.text);
		Program.Select_Move(EMove.LEFT_TURN);
		Assert.Equal("Release", _cells[1]._lblOnOff.text);
		Program.Close_CellEdit();
		Assert.False(Program._goCellEdit.activeSelf);
		Assert.False(_cells[1]._sprSelectMark.enabled);
	}

	[Fact]
	public void Play_CellsInOrderAfterTheirTimes_ResetYawLanding_EndReleasesHeldKeys()
	{
		Main._bIsSetUI = true;
		Record(() =>
		{
			// The recording time set before each cell becomes that cell's delay after the previous
			// one. Forward comes at 0.5 s, its release with reset-yaw at 1.0 s, up at 1.5 s and
			// landing at 2.0 s.
			Program._fREC_Time = 0.5f;
			Program.Set_CellData(EMove.FORWARD, true);
			Program._fREC_Time = 0.5f;
			Program.Set_CellData(EMove.FORWARD, false);
			Program._fREC_Time = 0;
			Program.Set_CellData(EMove.RESET_YAW, true);
			Program._fREC_Time = 0.5f;
			Program.Set_CellData(EMove.UP, true);
			Program._fREC_Time = 0.5f;
			Program.Set_CellData(EMove.LANDING, true);
		});
		Program.Play_Program();
		Assert.False(Main._goBtn_Record.activeSelf);
		// The checks fall on either side of each step: forward holds the right stick up in mode B,
		// and by 1.2 s it is released and yaw is reset.
		_sim.Seconds(0.45f);
		Assert.Equal(0f, Main._fControl_R_Y);
		_sim.Seconds(0.15f);
		Assert.Equal(50f, Main._fControl_R_Y);
		_sim.Seconds(0.6f);
		Assert.Equal(0f, Main._fControl_R_Y);
		Assert.True(Main._bIsResetYaw);
		_sim.Seconds(0.5f);
		Assert.Equal(50f, Main._fControl_L_Y);
		Assert.True(Program._bIsPlay);
		// At 2.2 s landing has ended play; one frame later the held sticks are released and
		// recording is offered again.
		_sim.Seconds(0.5f);
		Assert.True(Main._bIsLanding);
		Assert.False(Program._bIsPlay);
		_sim.Frames(1);
		Assert.Equal(0f, Main._fControl_L_Y);
		Assert.True(Main._goBtn_Record.activeSelf);

		// Playing again and landing at 1.6 s, while up is held, stops play and releases W.
		Program.Play_Program();
		_sim.Seconds(1.6f);
		Assert.True(Main._bIsW_Click);
		Main.Landing();
		Assert.False(Main._bIsW_Click);
		Assert.False(Program._bIsPlay);
	}

	[Fact]
	public void MoveToKey_IsTheReverseOfRecording_InEveryStickMode()
	{
		KeyCode[] _keys = { KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow };
		string[] _names = { "W", "S", "A", "D", "Up", "Down", "Left", "Right" };
		for (int m = 0; m < 4; m++)
		{
			Program.Toggle_REC();
			// Each tap records a press cell and a release cell, so cell k * 2 holds key k's press,
			// which must name the same key back in each of the four modes.
			for (int k = 0; k < 8; k++)
			{
				_sim.Tap(_keys[k]);
				Assert.Equal(_names[k], Program.Get_KeyName(Program._scrCells[k * 2]._eCurMove));
			}
			Program.Toggle_REC();
			Main.Change_ControlMode();
		}
	}
}
