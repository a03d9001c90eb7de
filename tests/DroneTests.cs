// What talks to drones, each with a drone stand-in on a pty, and the rules it rests on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DroneTests : SceneTests
{
	/// <summary>
	/// The connector at slot index 0, the one Sim.Connect and Sim.Link use when no slot is given,
	/// as the baud-rate check after a default connect shows.
	/// </summary>
	RobotConnector Slot0 { get { return Main._RobotConnector[0]; } }

	[Fact]
	public void Fighter_Connect_PanelsIn_ControlEvery60ms_Disconnect_ClearsAndSearches()
	{
		DronePty _drone = _sim.Connect("fighter", "Rokit Drone");
		// A Rokit Drone type sets 57600 baud, while the CoDrone test below expects 115200, so
		// Change_Baudrate follows the chosen drone type.
		Assert.Equal(57600, Slot0.baudrate);
		Assert.True(Main._GroupControlManager._sprLinlMark[0].enabled);
		Assert.Equal(_drone.Path, Main._GroupControlManager._UILblPortName[0].text);
		Assert.True(Main._goGameUIBox.activeSelf);
		Assert.True(Main._BtnDisconnect.activeSelf);
		// 0.6 s lets the control panel slide in from its start-up x of -780 to 0.
		_sim.Seconds(0.6f);
		Assert.Equal(0f, Main._autoMoveControl.transform.localPosition.x);
		_sim.Key(KeyCode.W, true);
		_sim.Seconds(1.2f);
		_sim.Key(KeyCode.W, false);
		Assert.True(_sim.Until(() => _drone.Count("throttle=100") > 0 && _drone.Log.Last().Contains("throttle=0")));
		// Holding W for 1.2 s is 72 frames. If a send waits for 60 ms of game time, each send
		// needs four 16.7 ms frames, since three make only 50 ms. That gives about 18 sends, and
		// the range allows one either way.
		Assert.InRange(_drone.Count("throttle=100"), 17, 19);

		bool _bClosed = false;
		// The flag is read with no frame run in between, so OnDisconnected must be raised inside
		// Disconnect_Port itself.
		Slot0.OnDisconnected += (s, e) => _bClosed = true;
		Main.Disconnect_Port();
		Assert.True(_bClosed);
		// The list is emptied here so the NotEmpty check at the end can only pass if the list is
		// filled again after the disconnect.
		Main._UIPortList.items.Clear();
		Assert.False(Main._GroupControlManager._sprLinlMark[0].enabled);
		Assert.False(Main._GroupControlManager._goUseBox[0].activeSelf);
		Assert.Equal("_", Main._GroupControlManager._UILblPortNameTwin[0].text);
		Assert.True(Main._BtnConnect.activeSelf);
		// A pitch key pressed after disconnecting must reach no drone, and the control panel
		// slides back out to -780.
		_sim.Key(KeyCode.UpArrow, true);
		_sim.Seconds(0.6f);
		_drone.Settle();
		Assert.Equal(0, _drone.Count("pitch=100"));
		Assert.Equal(-780f, Main._autoMoveControl.transform.localPosition.x);
		// The port search refills the list and selects its first entry.
		Assert.NotEmpty(Main._UIPortList.items);
		Assert.Equal(Main._UIPortList.items[0], Main._UIPortList.value);
	}

	[Fact]
	public void EmptyPort_DoesNothing_MissingPort_RaisesConnectionFailed()
	{
		// 0.2 s matches the wait Sim.Connect uses before connecting, so start-up has settled.
		_sim.Seconds(0.2f);
		// An empty port name must neither start connecting nor show the disconnect button.
		Main._UIPortList.value = "";
		Main.Connect_Port();
		Assert.False(Main._bIsConnecting[0]);
		Assert.False(Main._BtnDisconnect.activeSelf);

		bool _bFailed = false;
		// The handler is attached before Connect and the flag is checked straight after, so the
		// failure is raised within Connect.
		Slot0.OnConnectionFailed += (s, e) => _bFailed = true;
		Slot0.portName = "/tmp/no-such-port";
		Slot0.Connect();
		Assert.True(_bFailed);
		// Writing on the failed connector has no assertion, so the test fails only if it throws.
		Slot0.SerialWrite(0, 0, 0, 0, 0);
	}

	[Fact]
	public void StickModes_OrderRollPitchThrottleYaw_InEveryMode()
	{
		DronePty _drone = _sim.Connect("fighter", "Rokit Drone");
		// Distinct limits make each axis recognisable in the log, because values go out doubled:
		// left X 20, left Y 40, right X 60, right Y 80.
		Main._nLim_L_X = 10;
		Main._nLim_L_Y = 20;
		Main._nLim_R_X = 30;
		Main._nLim_R_Y = 40;
		foreach (KeyCode cur in new[] { KeyCode.D, KeyCode.W, KeyCode.RightArrow, KeyCode.UpArrow }) _sim.Key(cur, true);
		// Mode B, the start mode, sends roll from right X, pitch from right Y, throttle from left
		// Y and yaw from left X. The cycle then reaches C, which swaps both pairs; D, which swaps
		// only roll with yaw; and A, which swaps only pitch with throttle.
		string[] _expected =
		{
			"roll=60 pitch=80 throttle=40 yaw=20",
			"roll=20 pitch=40 throttle=80 yaw=60",
			"roll=20 pitch=80 throttle=40 yaw=60",
			"roll=60 pitch=40 throttle=80 yaw=20",
		};
		foreach (string cur in _expected)
		{
			// Only the latest frame is checked, so frames sent before the mode change cannot
			// satisfy the next row.
			Assert.True(_sim.Until(() => _drone.Log.Length > 0 && _drone.Log.Last().Contains(cur)), cur);
			Main.Change_ControlMode();
		}
	}

	[Fact]
	public void CoDrone_Discovery_Bookmark_LinkAfter2s_TrimLoadedByName_ThenControl()
	{
		// Trim is stored per drone under T_R, T_P, T_Y and T_T plus the drone's name, and the
		// bookmark names the second device.
		PlayerPrefs.SetString("BookMark", "PETRONE_2");
		PlayerPrefs.SetInt("T_RPETRONE_2", 30);
		PlayerPrefs.SetInt("T_PPETRONE_2", -20);
		PlayerPrefs.SetInt("T_YPETRONE_2", 0);
		PlayerPrefs.SetInt("T_TPETRONE_2", 10);
		DronePty _drone = _sim.Connect("dongle PETRONE_1=-60 PETRONE_2=-72 PET=-80", "CoDrone");
		Assert.Equal(115200, Slot0.baudrate);
		Assert.True(Main._goBLESelectSet.activeSelf);
		// The third button appearing means every reported device has arrived; the fourth stays
		// hidden because there are only three.
		Assert.True(_sim.Until(() => Main._goBLE_Button[2].activeSelf));
		Assert.True(_sim.Until(() => _drone.Count("discover") == 1));
		// The list shows the reported name PETRONE_1 as CODRONE_1, while the bookmark keeps the
		// reported form.
		Assert.Equal("CODRONE_1", Main._lblBLE_Name[0].text);
		Assert.Equal("-60", Main._lblBLE_Distance[0].text);
		// Only the second row carries the bookmark mark, matching the stored PETRONE_2.
		Assert.False(Main._sprBookMark[0].enabled);
		Assert.True(Main._sprBookMark[1].enabled);
		Assert.False(Main._sprBookMark[2].enabled);
		Assert.False(Main._goBLE_Button[3].activeSelf);
		Assert.True(Main._goBtnDiscovery.activeSelf);

		Main.ConnectBLE2();
		// Linking waits about 2 s after the button press, so nothing may be sent at 1.9 s.
		_sim.Seconds(1.9f);
		Assert.Equal(0, _drone.Count("link"));
		Assert.True(_sim.Until(() => Slot0.TrimSet == 1));
		Assert.True(_sim.Until(() => _drone.Count("link index=1") == 1));
		Assert.True(_sim.Until(() => _drone.Count("trim roll=30 pitch=-20 yaw=0 throttle=10") == 1));
		Assert.Equal("30", Main._CoDronSensorManager._lblTrim_Roll.text);
		Assert.Equal("CODRONE_2", Main._lblSelectedBLE_Name.text);
		Assert.Equal("PETRONE_2", PlayerPrefs.GetString("BookMark"));
		// A dongle gets control in the four-value BLE frame, which has no event field, so no
		// logged line may contain event.
		Assert.True(_sim.Until(() => _drone.Count("control roll=0 pitch=0 throttle=0 yaw=0") > 0));
		Assert.Equal(0, _drone.Count("event"));
	}

	[Fact]
	public void Disconnect_CancelsPendingLinkFromEveryButton()
	{
		// Six devices fill every button, so ConnectBLE6 is the last one.
		DronePty _drone = _sim.Connect("dongle A=-60 B=-61 C=-62 D=-63 E=-64 F=-65", "CoDrone");
		Assert.True(_sim.Until(() => Main._goBLE_Button[5].activeSelf));
		Main.ConnectBLE6();
		Main.Disconnect_Port();
		_sim.Seconds(2.5f);
		Assert.Equal("", Main._TrimManager[0]._strBLE_Name);
		Assert.Equal(0, _drone.Count("link index"));
	}

	[Fact]
	public void Landing_161For11Frames_SecondPressStops_ResetYaw_177For21Frames()
	{
		DronePty _drone = _sim.Connect("fighter", "Rokit Drone");
		// A tap of Space starts landing, sent as event 161. After the extra wait and a settle, the
		// count must be exactly 11, not merely at least 11.
		_sim.Tap(KeyCode.Space);
		_sim.Seconds(1f);
		Assert.True(_sim.Until(() => _drone.Count("event=161") >= 11));
		_sim.Seconds(0.3f);
		_drone.Settle();
		Assert.Equal(11, _drone.Count("event=161"));

		// Left Shift starts the reset-yaw sequence, event 177 for 21 frames. The battery effect
		// starts at alpha 0.8 and has faded to 0 by the end.
		_sim.Tap(KeyCode.LeftShift);
		Assert.Equal(0.8f, _sim.Get<GameManager>()._UISprBatteryEF.alpha, 3);
		_sim.Seconds(0.15f);
		Assert.True(_sim.Get<GameManager>()._UISprBatteryEF.alpha < 0.8f);
		_sim.Seconds(1.5f);
		Assert.True(_sim.Until(() => _drone.Count("event=177") >= 21));
		_sim.Seconds(0.3f);
		_drone.Settle();
		Assert.Equal(21, _drone.Count("event=177"));
		Assert.True(_sim.Get<GameManager>()._UISprBatteryEF.alpha <= 0);

		Main.Landing();
		_sim.Seconds(0.1f);
		Main.Landing();
		Assert.True(_sim.Until(() => _drone.Count("stop") == 1));
		Assert.True(Main._bIsStop);
		Assert.False(Main._bIsLanding);
	}

	[Fact]
	public void Fighter_TrimEvents_BeginnerExpert_Battery()
	{
		DronePty _drone = _sim.Connect("fighter", "Rokit Drone");
		// Nine calls but eight expected codes. In order they give 133, 134, 129, 130, 131, 132,
		// then 208 and 209 for beginner and expert, so one of the nine adds no non-zero event.
		Main.OffsetX_Minus();
		Main.OffsetX_Plus();
		Main.OffsetY_Minus();
		Main.OffsetY_Plus();
		Main.OffsetRoll_Plus();
		Main.OffsetRoll_Minus();
		Main.OffsetZ_Minus();
		Main.Set_Beginner();
		Main.Set_Expert();
		int[] _events = { 133, 134, 129, 130, 131, 132, 208, 209 };
		Assert.True(_sim.Until(() => _drone.Count("event=209") == 1));
		// The last field of each fighter control line is its event; zeros are dropped before
		// comparing.
		Assert.Equal(_events, _drone.Log.Select(l => int.Parse(l.Split('=').Last())).Where(e => e != 0).ToArray());
		// Trim buttons on a fighter only send events, and the connector's roll trim stays 0.
		Assert.Equal(0, Slot0.TrimRoll);
		Assert.True(_sim.Until(() => Main._GameManager._trBatteryBar.localScale.x == 1f));
		Assert.Equal(1f, Main._GroupControlManager._trUseDroneBattery[0].localScale.y);
		Assert.Equal(1f, Main._GroupControlManager._trUseDroneBatteryTwin[0].localScale.x);
		// Setting the battery directly to 150 of 200 gives 0.75 on the next frame.
		Slot0._nBattery = 150;
		_sim.Frames(1);
		Assert.Equal(0.75f, Main._trBatteryBarCoD.localScale.x);
	}

	[Fact]
	public void Game_FireItems_MissilesEnergyFlightTeam_FollowDrone()
	{
		DronePty _drone = _sim.Connect("fighter", "Rokit Drone");
		GameManager _game = _sim.Get<GameManager>();
		Assert.True(_sim.Until(() => !_game._bIsFlying));
		Assert.False(_game._sprEnergy[0].enabled);
		_sim.Key(KeyCode.W, true);
		Assert.True(_sim.Until(() => _game._bIsFlying));
		Assert.True(_game._sprEnergy[5].enabled);
		// Return then 3 picks game item 3: its panel lights instead of item 0's, one missile
		// sprite goes out, and event 19 is sent once.
		_sim.Tap(KeyCode.Return);
		_sim.Tap(KeyCode.Alpha3);
		Assert.InRange(_game._scrGameItem._spr.alpha, 0.9f, 1f);
		Assert.True(_game._UISprGameUI[3].enabled);
		Assert.False(_game._UISprGameUI[0].enabled);
		Assert.True(_sim.Until(() => !_game._sprMissile[9].enabled));
		Assert.True(_game._sprMissile[8].enabled);
		Assert.True(_sim.Until(() => _drone.Count("event=19") == 1));

		_game.ChangeTeam();
		Assert.True(_sim.Until(() => !_game._bIsRedTeam));
		Assert.Equal("Team\nBlue", _game._lblTeamColorText.text);
		Assert.Equal("Img_Bar_Blue", _game._sprTeamColor.spriteName);
		_sim.Seconds(2.5f);
		Assert.True(Main._texBG_Blue.color.a >= 1);
		_game.ChangeTeam();
		Assert.True(_sim.Until(() => _game._bIsRedTeam));
		Assert.Equal("Team\nRed", _game._lblTeamColorText.text);
	}

	[Fact]
	public void CoDrone_TrimBy10Within500_SentAndSaved1sLater_ResetTrim()
	{
		// Sim.Link links PETRONE_1, which has no stored trim, so all trims start at 0.
		DronePty _drone = _sim.Link();
		// Each L adds 10 to roll trim, up to 500: 52 taps would make 520, held at 500. Nothing is
		// stored yet.
		for (int i = 0; i < 52; i++) _sim.Tap(KeyCode.L);
		Assert.Equal(500, Slot0.TrimRoll);
		Assert.Equal("500", Main._CoDronSensorManager._lblTrim_Roll.text);
		Assert.False(PlayerPrefs.HasKey("T_RPETRONE_1"));
		// P adds 10 to throttle trim. 1.1 s later the trim is saved under the drone's name and
		// sent once with all four values.
		_sim.Tap(KeyCode.P);
		Assert.Equal(10, Slot0.TrimThrottle);
		_sim.Seconds(1.1f);
		Assert.Equal(500, PlayerPrefs.GetInt("T_RPETRONE_1"));
		Assert.True(_sim.Until(() => _drone.Count("trim roll=500 pitch=0 yaw=0 throttle=10") == 1));
		Assert.True(_sim.Until(() => Slot0.TrimSet == 1));
		// Reset shows 0 at once but saves it only after the same delay.
		Main.ResetTrim();
		Assert.Equal("0", Main._CoDronSensorManager._lblTrim_Roll.text);
		_sim.Seconds(1.1f);
		Assert.Equal(0, PlayerPrefs.GetInt("T_RPETRONE_1"));

		// Loading a name with nothing stored gives a throttle trim of 0.
		Main._TrimManager[0].LoadTrim("PETRONE_9");
		Assert.Equal(0, Slot0.TrimThrottle);
	}

	[Fact]
	public void CoDrone_FlightDrive_SensorPanel_Led()
	{
		DronePty _drone = _sim.Link();
		CoDronSensorManager _sensor = _sim.Get<CoDronSensorManager>();
		Assert.True(_sim.Until(() => Main._sprMpde_Flight.enabled));
		Assert.Equal("25.00", _sensor._lblTemperature.text);
		Assert.Equal(1f, Main._trBatteryBarCoD.localScale.x);
		_sim.Key(KeyCode.W, true);
		_sim.Key(KeyCode.UpArrow, true);
		Assert.True(_sim.Until(() => _sensor._lblRotationFL.text == "CW"));
		Assert.Equal("CCW", _sensor._lblRotationFR.text);
		Assert.Equal(-200f, _sensor._rotRotorFL._Speed);
		Assert.Equal(40f, _sensor._trImageFlow.localPosition.y);
		Assert.Equal(0.5f, _sensor._trAccY.localScale.x);
		Assert.Equal(-25f, _sensor._trAngX.localEulerAngles.z);
		Assert.True(_sim.Until(() => _sensor._lblPressure.text != "1013.25"));

		// Set_RC switches to drive, sent as mode 32, and Set_Absolute switches back to flight.
		Main.Set_RC();
		Assert.True(_sim.Until(() => Main._sprMpde_Drive.enabled));
		Assert.False(Main._sprMpde_Flight.enabled);
		Assert.True(_sim.Until(() => _drone.Count("mode mode=32") == 1));
		Main.Set_Absolute();
		Assert.True(_sim.Until(() => Main._sprMpde_Flight.enabled));

		// Two LED edits 0.05 s apart yield a single LED frame that carries both. Green 1 gives
		// 255, and red 0.5 gives 127.5, which arrives as 127.
		_sensor.PressLED();
		_sensor._slGreen.value = 1f;
		_sensor.ReleaseLED();
		_sim.Seconds(0.05f);
		_sensor.PressLED();
		_sensor._slRed.value = 0.5f;
		_sensor.ReleaseLED();
		_sim.Seconds(0.15f);
		Assert.True(_sim.Until(() => _drone.Count("led") == 1));
		Assert.True(_sim.Until(() => _drone.Count("led mode=17 r=127 g=255 b=0 interval=255 mode2=65 r2=127 g2=255") == 1));
	}

	[Fact]
	public void GroupControl_SendsToUsedSlots_TwinSendsEachSlotItsStick()
	{
		DronePty _first = _sim.Connect("fighter", "Rokit Drone");
		DronePty _second = _sim.Connect("fighter", "Rokit Drone", 2);
		DronePty _third = _sim.Connect("fighter", "Rokit Drone", 3);
		GroupControlManager _group = _sim.Get<GroupControlManager>();
		// Slots 1 and 3 are marked used. With group control on, throttle reaches those two, and
		// the unused second drone gets no control frame.
		_group.Toggle_UseDrone(1);
		_group.Toggle_UseDrone(3);
		_group.Toggle_GroupControl();
		_sim.Key(KeyCode.W, true);
		Assert.True(_sim.Until(() => _first.Count("throttle=100") > 0 && _third.Count("throttle=100") > 0));
		Assert.Equal(0, _second.Count("control"));

		_sim.Key(KeyCode.W, false);
		_group.Toggle_GroupControl();
		// With twin control, the right stick's Up reaches the second drone as pitch while the
		// first drone gets none.
		_group.Toggle_TwinControl();
		_sim.Key(KeyCode.UpArrow, true);
		Assert.True(_sim.Until(() => _second.Count("roll=0 pitch=100") > 0));
		Assert.Equal(0, _first.Count("pitch=100"));
	}

	[Fact]
	public void Quit_DisconnectsEveryDrone_CoDroneUnlinkedFirst()
	{
		// The dongle sits on slot 1 and a fighter on slot 2, which is current after connecting, so
		// drive mode goes to the fighter.
		DronePty _dongle = _sim.Link();
		DronePty _fighter = _sim.Connect("fighter", "Rokit Drone", 2);
		Main.Set_RC();
		Assert.True(_sim.Until(() => _fighter.Count("mode mode=32") == 1));
		// After Quit, the dongle's last frame is an unlink, and a later mode change reaches
		// neither drone, so every connection has been closed.
		PlayerLoop.Quit();
		Main.Set_Absolute();
		Assert.True(_sim.Until(() => _dongle.Log.Last() == "unlink"));
		_fighter.Settle();
		_dongle.Settle();
		Assert.Equal(0, _fighter.Count("mode mode=16") + _dongle.Count("mode mode=16"));
	}

	[Fact]
	public void Frames_BadChecksumOrCutShort_AreIgnored()
	{
		// Two frames carry 7 and 9; the second has its last byte changed so it no longer checks.
		byte[] _good = RobotConnector.Pack(RobotConnector.LINKED, "", 7);
		byte[] _bad = RobotConnector.Pack(RobotConnector.LINKED, "", 9);
		_bad[_bad.Length - 1]++;
		// Stray bytes, the broken frame and a six-byte cut of the good frame all come before the
		// good frame. Unpack must skip them all, return the 7 and leave the buffer empty.
		List<byte> _buffer = new List<byte> { 1, 2 };
		_buffer.AddRange(_bad);
		_buffer.AddRange(_good.Take(6));
		_buffer.AddRange(_good);
		byte _type;
		byte[] _payload;
		Assert.True(RobotConnector.Unpack(_buffer, out _type, out _payload));
		Assert.Equal(RobotConnector.LINKED, _type);
		Assert.Equal(7, RobotConnector.Value(_payload, 0));
		Assert.Empty(_buffer);
		// A lone cut frame is not discarded: Unpack gives false and keeps all six bytes to wait
		// for more data.
		_buffer.AddRange(_good.Take(6));
		Assert.False(RobotConnector.Unpack(_buffer, out _type, out _payload));
		Assert.Equal(6, _buffer.Count);
	}
}
