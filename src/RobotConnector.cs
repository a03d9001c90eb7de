using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Joins the program to one drone over a serial port: a DRONE_FIGHTER on its cable, or CODRONEs
/// through the BLE link dongle. A frame is 0x0A 0x55, type, payload length, payload, checksum (the
/// low byte of the sum of type, length and payload). A payload is 32-bit little-endian values, then
/// text where a frame names a drone.
/// </summary>
public class RobotConnector : MonoBehaviour
{
	public class DeviceInfo
	{
		public int DeviceNumber = 255;
		public string DeviceName = "";
		public int Rssi;
	}

	public class StateInfo
	{
		public int battery;
		public int modePetrone;
	}

	public class MotorInfo
	{
		public int forward;
		public int reverse;
	}

	#region Frame types

	// To the drone
	public const byte CONTROL = 0x10;
	public const byte CONTROL_BLE = 0x11;
	public const byte DISCOVER = 0x20;
	public const byte LINK = 0x21;
	public const byte UNLINK = 0x22;
	public const byte TRIM = 0x30;
	public const byte LED = 0x31;
	public const byte MODE = 0x32;
	public const byte LANDING = 0x33;
	public const byte STOP = 0x34;

	// From the drone
	public const byte FIGHTER_STATE = 0x80;
	public const byte DEVICE = 0x81;
	public const byte SCAN_DONE = 0x82;
	public const byte LINKED = 0x83;
	public const byte TRIM_SET = 0x84;
	public const byte STATE = 0x85;

	#endregion // Frame types

	public string portName = "";
	public int baudrate = 57600;
	public List<string> portNames = new List<string>();
	public EDroneType _eCurDroneType = EDroneType.NONE;

	public event EventHandler OnConnected;
	public event EventHandler OnConnectionFailed;
	public event EventHandler OnDisconnected;
	public event EventHandler OnSearchCompleted;

	// DRONE_FIGHTER reports. Until the first one they match what GameManager shows at start.
	public int _nBattery;
	public int _nEnergy = 6;
	public int _nMissile = 10;
	public int _nFlightStatus = 1;
	public int _nTeam;

	// CODRONE link
	public int Scanning;
	public int ScanStop;
	public int ConnectOk;
	public int TrimSet;
	public DeviceInfo[] Devices = Enumerable.Range(0, 6).Select(i => new DeviceInfo()).ToArray();
	public short TrimRoll;
	public short TrimPitch;
	public short TrimYaw;
	public short TrimThrottle;

	// CODRONE reports
	public StateInfo State = new StateInfo();
	public MotorInfo[] Motor = Enumerable.Range(0, 4).Select(i => new MotorInfo()).ToArray();
	public int FlowX, FlowY;
	public int AccX, AccY, AccZ;
	public int AngleRoll, AnglePitch, AngleYaw;
	public int GyroRoll, GyroPitch, GyroYaw;
	public int Pressure, PressureTemperature;

	private SerialPort _port;
	private List<byte> _lstReceived = new List<byte>();

	#region Port

	public void PortSearch()
	{
		portNames = SerialPort.GetPortNames().OrderBy(p => p).ToList();
		if (OnSearchCompleted != null) OnSearchCompleted(this, EventArgs.Empty);
	}

	public void Connect()
	{
		try
		{
			_port = new SerialPort(portName, baudrate);
			_port.Open();
		}
		catch (Exception)
		{
			_port = null;
			if (OnConnectionFailed != null) OnConnectionFailed(this, EventArgs.Empty);
			return;
		}
		_lstReceived.Clear();
		if (OnConnected != null) OnConnected(this, EventArgs.Empty);
	}

	public void Disconnect()
	{
		if (_port == null) return;
		_port.Close();
		_port = null;
		ConnectOk = 0;
		if (OnDisconnected != null) OnDisconnected(this, EventArgs.Empty);
	}

	#endregion // Port

	#region Frames

	public static byte[] Pack(byte p_Type, string p_Text, params int[] p_Values)
	{
		List<byte> _frame = new List<byte> { 0x0A, 0x55, p_Type, 0 };
		foreach (int cur in p_Values) _frame.AddRange(BitConverter.GetBytes(cur));
		_frame.AddRange(Encoding.ASCII.GetBytes(p_Text));
		_frame[3] = (byte)(_frame.Count - 4);
		_frame.Add((byte)_frame.Skip(2).Sum(b => b));
		return _frame.ToArray();
	}

	/// <summary>
	/// Takes the first whole frame off the front of p_Buffer. Bytes before a start, and a start whose
	/// checksum fails (a bad or cut-short frame), are dropped; a frame not yet whole waits.
	/// </summary>
	public static bool Unpack(List<byte> p_Buffer, out byte p_Type, out byte[] p_Payload)
	{
		while (p_Buffer.Count >= 5)
		{
			int _nLength = p_Buffer[3];
			if (p_Buffer[0] != 0x0A || p_Buffer[1] != 0x55) p_Buffer.RemoveAt(0);
			else if (p_Buffer.Count < _nLength + 5) break;
			else if ((byte)p_Buffer.Skip(2).Take(_nLength + 2).Sum(b => b) != p_Buffer[_nLength + 4]) p_Buffer.RemoveAt(0);
			else
			{
				p_Type = p_Buffer[2];
				p_Payload = p_Buffer.GetRange(4, _nLength).ToArray();
				p_Buffer.RemoveRange(0, _nLength + 5);
				return true;
			}
		}
		p_Type = 0;
		p_Payload = null;
		return false;
	}

	public static int Value(byte[] p_Payload, int p_Index)
	{
		return BitConverter.ToInt32(p_Payload, p_Index * 4);
	}

	void Send(byte p_Type, params int[] p_Values)
	{
		if (_port == null) return;
		byte[] _frame = Pack(p_Type, "", p_Values);
		_port.Write(_frame, 0, _frame.Length);
	}

	#endregion // Frames

	#region Send

	public void SerialWrite(int p_Roll, int p_Pitch, int p_Throttle, int p_Yaw, byte p_Event)
	{
		Send(CONTROL, p_Roll, p_Pitch, p_Throttle, p_Yaw, p_Event);
	}

	public void SerialWriteBle(int p_Roll, int p_Pitch, int p_Throttle, int p_Yaw)
	{
		Send(CONTROL_BLE, p_Roll, p_Pitch, p_Throttle, p_Yaw);
	}

	/// <summary>
	/// One request per scan: Scanning stays 1 until the dongle reports the scan done.
	/// </summary>
	public void BleDiscovery()
	{
		Scanning = 1;
		ScanStop = 0;
		foreach (DeviceInfo cur in Devices) cur.DeviceNumber = 255;
		Send(DISCOVER);
	}

	public void BleConnect(int p_Index)
	{
		ConnectOk = 0;
		TrimSet = 0;
		Send(LINK, p_Index);
	}

	public void BleDisconnect()
	{
		ConnectOk = 0;
		Send(UNLINK);
	}

	public void SetTrim()
	{
		TrimSet = 0;
		Send(TRIM, TrimRoll, TrimPitch, TrimYaw, TrimThrottle);
	}

	public void SetLedAll(int p_Mode, int p_R, int p_G, int p_B, int p_Interval, int p_Mode2, int p_R2, int p_G2, int p_B2, int p_Interval2)
	{
		Send(LED, p_Mode, p_R, p_G, p_B, p_Interval, p_Mode2, p_R2, p_G2, p_B2, p_Interval2);
	}

	public void SetPetroneMode(int p_Mode)
	{
		Send(MODE, p_Mode);
	}

	public void Landing()
	{
		Send(LANDING);
	}

	public void Stop()
	{
		Send(STOP);
	}

	#endregion // Send

	#region Update

	// Update is called once per frame
	void Update ()
	{
		if (_port == null) return;

		byte[] _read = new byte[_port.BytesToRead];
		_port.Read(_read, 0, _read.Length);
		_lstReceived.AddRange(_read);

		byte _type;
		byte[] _payload;
		while (Unpack(_lstReceived, out _type, out _payload))
		{
			Receive(_type, _payload);
		}
	}

	void Receive(byte p_Type, byte[] p_Payload)
	{
		switch (p_Type)
		{
		case FIGHTER_STATE:
			_nBattery = Value(p_Payload, 0);
			_nEnergy = Value(p_Payload, 1);
			_nMissile = Value(p_Payload, 2);
			_nFlightStatus = Value(p_Payload, 3);
			// The fighter reports its team as 192 red or 193 blue.
			_nTeam = Value(p_Payload, 4) - 192;
			break;

		case DEVICE:
			DeviceInfo _device = Devices[Value(p_Payload, 0)];
			_device.DeviceNumber = Value(p_Payload, 0);
			_device.Rssi = Value(p_Payload, 1);
			_device.DeviceName = Encoding.ASCII.GetString(p_Payload, 8, p_Payload.Length - 8);
			break;

		case SCAN_DONE:
			Scanning = 0;
			ScanStop = 1;
			break;

		case LINKED:
			ConnectOk = 1;
			break;

		case TRIM_SET:
			TrimSet = 1;
			break;

		case STATE:
			State.battery = Value(p_Payload, 0);
			State.modePetrone = Value(p_Payload, 1);
			for (int i=0; i<4; i++)
			{
				Motor[i].forward = Value(p_Payload, 2 + i*2);
				Motor[i].reverse = Value(p_Payload, 3 + i*2);
			}
			FlowX = Value(p_Payload, 10);
			FlowY = Value(p_Payload, 11);
			AccX = Value(p_Payload, 12);
			AccY = Value(p_Payload, 13);
			AccZ = Value(p_Payload, 14);
			AngleRoll = Value(p_Payload, 15);
			AnglePitch = Value(p_Payload, 16);
			AngleYaw = Value(p_Payload, 17);
			GyroRoll = Value(p_Payload, 18);
			GyroPitch = Value(p_Payload, 19);
			GyroYaw = Value(p_Payload, 20);
			Pressure = Value(p_Payload, 21);
			PressureTemperature = Value(p_Payload, 22);
			break;
		}
	}

	#endregion // Update
}
