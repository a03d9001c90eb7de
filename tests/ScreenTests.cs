// What needs no drone: start-up, stick modes, delay, sticks, stick range, trim and game keys,
// group panel.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests the scene with no drone attached. It covers start-up layout, the stick-mode cycle with its
/// key labels, the delay setting, stick movement and ramping, and stick limits edited by keys,
/// buttons and mouse. It also covers trim and game-key feedback and the group panel's slot and mode
/// controls. Each test starts from a new scene built by Sim.
/// </summary>
public class ScreenTests : SceneTests
{
	[Fact]
	public void StartUp_ModeB_DelayZero_PanelsOut_LogoFadesIn_DeviceManagerHidden()
	{
		// Start-up gives a 1024 × 600 screen, mode B, delay 0, the control panel out at x -780 and
		// the logo fading in.
		Assert.Equal(1024, Screen.width);
		Assert.Equal(600, Screen.height);
		Assert.Equal("Mode B", Main._lblControlModeText.text);
		Assert.Equal("0", Main._lblDelay.text);
		Assert.Equal(-780f, Main._autoMoveControl.transform.localPosition.x);
		Assert.Equal(80f, Main._autoMoveTopBtns.transform.localPosition.y);
		float _fAlpha = Main._autoAlphaLogo._spr.alpha;
		_sim.Seconds(0.1f);
		Assert.True(Main._autoAlphaLogo._spr.alpha > _fAlpha);
		Assert.Equal(50f, Main._BtnDeviceManager.transform.localPosition.y);
	}

	[Fact]
	public void ChangeControlMode_CyclesBCDA_WithKeyLabels()
	{
		// From mode B the cycle runs C, D, A, B. Left-up reads Forward where left Y is pitch (C,
		// A) and Up where it is throttle (D, B). Right-left reads as a turn where right X is yaw
		// (C, D).
		string[] _modes = { "Mode C", "Mode D", "Mode A", "Mode B" };
		string[] _leftUp = { "Forward", "Up", "Forward", "Up" };
		string[] _rightLeft = { "Left\nTurn", "Left\nTurn", "Left", "Left" };
		for (int i = 0; i < 4; i++)
		{
			Main.Change_ControlMode();
			Assert.Equal(_modes[i], Main._lblControlModeText.text);
			Assert.Equal(_leftUp[i], Main._lblKeyName_LU.text);
			Assert.Equal(_rightLeft[i], Main._lblKeyName_RL.text);
		}
	}

	[Fact]
	public void Delay_KeysAndButtons_StayWithin0To10()
	{
		// Delay stays within 0 to 10: minus at 0 does nothing, eleven plus taps stop at 10, and
		// the plus button at 10 keeps 10.
		_sim.Tap(KeyCode.Minus);
		Assert.Equal("0", Main._lblDelay.text);
		for (int i = 0; i < 11; i++) _sim.Tap(KeyCode.Equals);
		Assert.Equal("10", Main._lblDelay.text);
		Main.Delay_Plus();
		Assert.Equal(10, Main._nDelay);
		Main.Delay_Minus();
		Assert.Equal("9", Main._lblDelay.text);
	}

	[Fact]
	public void Sticks_KeysAndButtons_MoveToLimit_LabelsDoubled()
	{
		// Keys move a stick to its limit, 50 by default, and the labels show twice the value, so
		// 50 reads 100.
		_sim.Key(KeyCode.W, true);
		_sim.Key(KeyCode.LeftArrow, true);
		_sim.Frames(1);
		Assert.Equal(50f, Main._fControl_L_Y);
		Assert.Equal(-50f, Main._fControl_R_X);
		Assert.Equal("100", Main._lblValueLY.text);
		Assert.Equal("-100", Main._lblValueRX.text);
		Assert.True(Main._sprLeftBtn_W.enabled);
		_sim.Key(KeyCode.W, false);
		_sim.Key(KeyCode.LeftArrow, false);
		// Buttons move the sticks like keys do, but the button's sprite stays unlit.
		Main.PressKey_Down();
		Main.PressKey_D();
		_sim.Frames(1);
		Assert.Equal(0f, Main._fControl_L_Y);
		Assert.Equal(-50f, Main._fControl_R_Y);
		Assert.Equal(50f, Main._fControl_L_X);
		Assert.False(Main._sprRightBtn_Down.enabled);
		Main.ReleaseKey_Down();
		Main.ReleaseKey_D();
		_sim.Frames(1);
		Assert.Equal(0f, Main._fControl_R_Y);
	}

	[Fact]
	public void Sticks_WithDelay_RampAndReturn()
	{
		// At delay 10 a stick moves about 100 units a second: 25 after 0.25 s, the full 50 by 0.75
		// s, and back the same way.
		for (int i = 0; i < 10; i++) Main.Delay_Plus();
		_sim.Key(KeyCode.UpArrow, true);
		_sim.Seconds(0.25f);
		Assert.InRange(Main._fControl_R_Y, 24f, 26f);
		_sim.Seconds(0.5f);
		Assert.Equal(50f, Main._fControl_R_Y);
		_sim.Key(KeyCode.UpArrow, false);
		_sim.Seconds(0.25f);
		Assert.InRange(Main._fControl_R_Y, 24f, 26f);
		_sim.Seconds(0.5f);
		Assert.Equal(0f, Main._fControl_R_Y);
	}

	[Fact]
	public void CtrlHeld_KeysEditRangeInsteadOfFlying()
	{
		// With Ctrl held, stick keys change limits by 5 instead of moving sticks. S lowers left Y
		// to 45, with an area height of 90, twice the limit. Left lowers right X to 45, and Up
		// cannot raise right Y past 50.
		_sim.Key(KeyCode.LeftControl, true);
		_sim.Tap(KeyCode.S);
		_sim.Tap(KeyCode.LeftArrow);
		Assert.Equal(0f, Main._fControl_L_Y);
		Assert.Equal(45, Main._nLim_L_Y);
		Assert.Equal(90, Main._UISprPowerArea_L.height);
		Assert.Equal(45, Main._nLim_R_X);
		_sim.Tap(KeyCode.UpArrow);
		Assert.Equal(50, Main._nLim_R_Y);
	}

	[Fact]
	public void StickRange_SelectAxis_ReduceExpandWithin10To50_ResetInAxis()
	{
		// Select_Axis cycles through four axes and then Axis, where Reduce reads Reset L.
		string[] _labels = { "Left X", "Left Y", "Right X", "Right Y", "Axis" };
		foreach (string cur in _labels)
		{
			Main.Select_Axis();
			Assert.Equal(cur, Main._UIlbl_Axis.text);
		}
		Assert.Equal("Reset L", Main._UILbl_Reduce.text);
		Main.Select_Axis();
		// Nine reduces from 50 would reach 5, but the limit stops at 10 with width 20. The A key
		// then moves left X only to -10, and Expand adds 5.
		for (int i = 0; i < 9; i++) Main.Power_Reduce();
		Assert.Equal(10, Main._nLim_L_X);
		Assert.Equal(20, Main._UISprPowerArea_L.width);
		_sim.Key(KeyCode.A, true);
		_sim.Frames(1);
		Assert.Equal(-10f, Main._fControl_L_X);
		Main.Power_Expand();
		Assert.Equal(15, Main._nLim_L_X);
		// Four steps from Left X land on Axis, where Reduce resets left X to 50.
		for (int i = 0; i < 4; i++) Main.Select_Axis();
		Main.Power_Reduce();
		Assert.Equal(50, Main._nLim_L_X);
		Assert.Equal(100, Main._UISprPowerArea_L.width);
	}

	[Fact]
	public void StickRange_MouseEdit_FollowsDistanceWithin10To50()
	{
		// During a right-box edit, the mouse sets the limits each frame. x 330 is 30 right of the
		// box and gives 30; x 900 gives the cap of 50, and y reaches the floor of 10. After
		// End_PowerEdit_R the mouse changes nothing.
		Main._trKeyRightBox.localPosition = new Vector3(300, -450, 0);
		Main.Start_PowerEdit_R();
		Input.mousePosition = new Vector3(330, 130, 0);
		_sim.Frames(1);
		Assert.Equal(30, Main._nLim_R_X);
		Assert.Equal(20, Main._nLim_R_Y);
		Assert.Equal(60, Main._UISprPowerArea_R.width);
		Input.mousePosition = new Vector3(900, 148, 0);
		_sim.Frames(1);
		Assert.Equal(50, Main._nLim_R_X);
		Assert.Equal(10, Main._nLim_R_Y);
		Main.End_PowerEdit_R();
		Input.mousePosition = new Vector3(330, 130, 0);
		_sim.Frames(1);
		Assert.Equal(50, Main._nLim_R_X);
	}

	[Fact]
	public void TrimKeys_MoveOffsetDroneThatSettles_GameKeysLight()
	{
		// J shifts the trim drone left, to about -24.5 in one frame, and the game keys light. O
		// tilts it past -40 degrees, and a second later everything is back at rest.
		_sim.Key(KeyCode.J, true);
		_sim.Key(KeyCode.Alpha1, true);
		_sim.Key(KeyCode.Backspace, true);
		_sim.Frames(1);
		Assert.True(Main._sprOffsetBtn_XM.enabled);
		Assert.True(_sim.Get<GameManager>()._spr1Btn.enabled);
		Assert.True(_sim.Get<GameManager>()._sprBackSpace.enabled);
		Assert.InRange(Main._trOffsetDron.localPosition.x, -25f, -24f);
		_sim.Key(KeyCode.J, false);
		_sim.Key(KeyCode.Alpha1, false);
		_sim.Key(KeyCode.Backspace, false);
		_sim.Tap(KeyCode.O);
		Assert.True(Main._trOffsetDron.localEulerAngles.z < -40);
		_sim.Seconds(1f);
		Assert.False(_sim.Get<GameManager>()._spr1Btn.enabled);
		Assert.Equal(0f, Main._trOffsetDron.localPosition.x);
		Assert.Equal(0f, Main._trOffsetDron.localEulerAngles.z);
	}

	[Fact]
	public void GroupPanel_SlotChoice_UseToggle_GroupAndTwin()
	{
		GroupControlManager _group = _sim.Get<GroupControlManager>();
		// Slot 3, marked as connecting, shows Disconnect; slot 2, not connecting, shows Connect.
		Main._bIsConnecting[2] = true;
		_group.Select_ConnectDrone(3);
		Assert.Equal(3, _group._nCurConnectDrone);
		Assert.True(Main._BtnDisconnect.activeSelf);
		Assert.False(Main._BtnConnect.activeSelf);
		_group.Select_ConnectDrone(2);
		Assert.True(Main._BtnConnect.activeSelf);
		// Use toggles on and off for the chosen slot.
		_group.Toggle_UseDrone(3);
		Assert.True(_group._bIsUseDrone[2]);
		Assert.True(_group._sprUseDrone[2].enabled);
		_group.Toggle_UseDrone(3);
		Assert.False(_group._sprUseDrone[2].enabled);
		_group.Toggle_GroupControl();
		Assert.True(_group._bIsGroupControl);
		// Twin control shows Mode T and keeps it through a mode change. Turning twin control off
		// shows the mode the cycle had reached, C, with its labels.
		Main.Change_ControlMode();
		_group.Toggle_TwinControl();
		Assert.Equal("Mode T", Main._lblControlModeText.text);
		Main.Change_ControlMode();
		Assert.Equal("Mode T", Main._lblControlModeText.text);
		_group.Toggle_TwinControl();
		Assert.Equal("Mode C", Main._lblControlModeText.text);
		Assert.Equal("Left\nTurn", Main._lblKeyName_RL.text);
	}
}
