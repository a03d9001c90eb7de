// Stand-in for a drone on the serial link: a DRONE_FIGHTER on its cable ("fighter"), or the BLE link
// dongle with the CODRONEs named on its command line ("dongle NAME=RSSI ..."). It speaks
// RobotConnector's frames on standard input and output, logs every frame it gets on standard error,
// and reports what it works out from what it was sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public static class Drone
{
	static readonly Dictionary<byte, string> s_Names = new Dictionary<byte, string>
	{
		{ RobotConnector.CONTROL, "control roll pitch throttle yaw event" },
		{ RobotConnector.CONTROL_BLE, "control roll pitch throttle yaw" },
		{ RobotConnector.DISCOVER, "discover" },
		{ RobotConnector.LINK, "link index" },
		{ RobotConnector.UNLINK, "unlink" },
		{ RobotConnector.TRIM, "trim roll pitch yaw throttle" },
		{ RobotConnector.LED, "led mode r g b interval mode2 r2 g2 b2 interval2" },
		{ RobotConnector.MODE, "mode mode" },
		{ RobotConnector.LANDING, "landing" },
		{ RobotConnector.STOP, "stop" },
	};

	static Stream s_Out;
	static string[] s_Devices;
	static int s_nBattery, s_nMissile = 10, s_nFlight, s_nTeam = 192, s_nFrames;
	static int s_nMode = 16, s_nAltitude, s_nYaw;
	static int[] s_Trim = new int[4];

	public static void Main(string[] p_Args)
	{
		bool _bIsFighter = p_Args[0] == "fighter";
		s_Devices = p_Args.Skip(1).Take(6).ToArray();
		s_nBattery = _bIsFighter ? 200 : 100;
		Stream _in = Console.OpenStandardInput();
		s_Out = Console.OpenStandardOutput();
		List<byte> _buffer = new List<byte>();
		byte[] _read = new byte[1024];
		int _n;
		byte _type;
		byte[] _payload;
		while ((_n = _in.Read(_read, 0, _read.Length)) > 0)
		{
			_buffer.AddRange(_read.Take(_n));
			while (RobotConnector.Unpack(_buffer, out _type, out _payload))
			{
				int[] _values = Enumerable.Range(0, _payload.Length / 4).Select(i => RobotConnector.Value(_payload, i)).ToArray();
				string[] _names = (s_Names.ContainsKey(_type) ? s_Names[_type] : "unknown").Split(' ');
				Console.Error.WriteLine(_names[0] + string.Concat(_values.Select((v, i) => " " + (i + 1 < _names.Length ? _names[i + 1] : "?") + "=" + v)));
				if (_type == RobotConnector.LANDING || _type == RobotConnector.STOP) s_nFlight = 0;
				if (_bIsFighter) Fighter(_type, _values);
				else Dongle(_type, _values);
			}
		}
	}

	static void Send(byte p_Type, string p_Text, params int[] p_Values)
	{
		byte[] _frame = RobotConnector.Pack(p_Type, p_Text, p_Values);
		s_Out.Write(_frame, 0, _frame.Length);
		s_Out.Flush();
	}

	/// <summary>Flight starts when the throttle goes up; the battery runs down while flying.</summary>
	static void Fly(int p_Throttle, int p_Event)
	{
		if (p_Throttle > 0) s_nFlight = 1;
		if (p_Event == 161) s_nFlight = 0;
		if (s_nFlight == 1 && ++s_nFrames % 50 == 0 && s_nBattery > 0) s_nBattery--;
	}

	static void Fighter(byte p_Type, int[] p_Values)
	{
		if (p_Type != RobotConnector.CONTROL) return;
		Fly(p_Values[2], p_Values[4]);
		if (p_Values[4] == 16 && s_nMissile > 0) s_nMissile--;
		if (p_Values[4] == 192 || p_Values[4] == 193) s_nTeam = p_Values[4];
		Send(RobotConnector.FIGHTER_STATE, "", s_nBattery, 6, s_nMissile, s_nFlight, s_nTeam);
	}

	static void Dongle(byte p_Type, int[] p_Values)
	{
		switch (p_Type)
		{
		case RobotConnector.DISCOVER:
			for (int i = 0; i < s_Devices.Length; i++)
			{
				string[] _device = s_Devices[i].Split('=');
				Send(RobotConnector.DEVICE, _device[0], i, (ushort)int.Parse(_device[1]));
			}
			Send(RobotConnector.SCAN_DONE, "");
			break;
		case RobotConnector.LINK:
			Send(RobotConnector.LINKED, "");
			break;
		case RobotConnector.TRIM:
			s_Trim = p_Values;
			Send(RobotConnector.TRIM_SET, "", p_Values);
			break;
		case RobotConnector.MODE:
			s_nMode = p_Values[0];
			break;
		case RobotConnector.CONTROL_BLE:
			Report(p_Values[0] + s_Trim[0] / 10, p_Values[1] + s_Trim[1] / 10, p_Values[2] + s_Trim[3] / 10, p_Values[3] + s_Trim[2] / 10);
			break;
		}
	}

	/// <summary>State and sensors from the trimmed control: motors mix throttle and yaw (in drive mode
	/// they follow pitch), flow and accel follow the stick, altitude lowers the pressure.</summary>
	static void Report(int p_Roll, int p_Pitch, int p_Throttle, int p_Yaw)
	{
		Fly(p_Throttle, 0);
		s_nAltitude = s_nFlight == 1 ? Math.Max(0, s_nAltitude + p_Throttle / 10) : 0;
		s_nYaw = (s_nYaw + p_Yaw / 10) % 360;
		List<int> _values = new List<int> { s_nBattery, s_nMode };
		for (int i = 0; i < 4; i++)
		{
			int _nPower = s_nMode == 32 ? p_Pitch * 10 : s_nFlight * (1000 + p_Throttle * 5 + (i % 2 == 0 ? p_Yaw : -p_Yaw) * 2);
			_values.Add(Math.Max(0, _nPower));
			_values.Add(Math.Max(0, -_nPower));
		}
		_values.AddRange(new[] { p_Roll * 100, p_Pitch * 100, p_Roll * 20, p_Pitch * 20, p_Throttle * 20, p_Roll / 4, p_Pitch / 4, s_nYaw, p_Roll * 100, p_Pitch * 100, p_Yaw * 100, 101325 - s_nAltitude, 2500 });
		Send(RobotConnector.STATE, "", _values.ToArray());
	}
}
