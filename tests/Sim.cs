// The scene the example builds, run frame by frame at 60 a second of game time, and a drone
// stand-in on a pty of the test's own.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Sim : IDisposable
{
	public readonly main Main;
	public readonly List<DronePty> Drones = new List<DronePty>();

	public Sim()
	{
		PlayerPrefs.path = Path.GetTempFileName();
		Main = Scene.Build();
		PlayerLoop.Awake();
		Frames(1);
	}

	public T Get<T>() { return (T)Scene.Roots[typeof(T).Name]; }

	public void Frames(int p_Count)
	{
		for (int i = 0; i < p_Count; i++)
		{
			PlayerLoop.Frame(1f / 60);
			if (Drones.Count > 0) Thread.Sleep(2);
		}
	}

	public void Seconds(float p_Seconds) { Frames((int)Math.Round(p_Seconds * 60)); }

	/// <summary>Runs frames until the condition holds, for up to 10 s of real time.</summary>
	public bool Until(Func<bool> p_Condition)
	{
		Stopwatch _clock = Stopwatch.StartNew();
		while (!p_Condition() && _clock.Elapsed.TotalSeconds < 10) Frames(1);
		return p_Condition();
	}

	public void Key(KeyCode p_Key, bool p_Down) { Input.SetKey(p_Key, p_Down); }

	public void Tap(KeyCode p_Key)
	{
		Input.SetKey(p_Key, true);
		Frames(1);
		Input.SetKey(p_Key, false);
		Frames(1);
	}

	/// <summary>Chooses the slot, the drone type and the drone's port, and connects.</summary>
	public DronePty Connect(string p_Drone, string p_Type, int p_Slot = 1)
	{
		DronePty _drone = new DronePty(p_Drone);
		Drones.Add(_drone);
		Seconds(0.2f);
		Get<GroupControlManager>().Select_ConnectDrone(p_Slot);
		Main._UIDroneList.value = p_Type;
		Main.Change_Baudrate();
		Main._UIPortList.value = _drone.Path;
		Main.Connect_Port();
		return _drone;
	}

	/// <summary>A dongle on slot 1, its first drone linked.</summary>
	public DronePty Link(string p_Drones = "PETRONE_1=-60")
	{
		DronePty _drone = Connect("dongle " + p_Drones, "CoDrone");
		Assert.True(Until(() => Main._goBLE_Button[0].activeSelf));
		Main.ConnectBLE1();
		Assert.True(Until(() => Main._RobotConnector[0].TrimSet == 1));
		return _drone;
	}

	public void Dispose()
	{
		PlayerLoop.Quit();
		foreach (KeyCode cur in Enum.GetValues<KeyCode>()) Input.SetKey(cur, false);
		foreach (DronePty cur in Drones) cur.Dispose();
	}
}

public abstract class SceneTests : IDisposable
{
	protected readonly Sim _sim = new Sim();
	protected main Main { get { return _sim.Main; } }

	public void Dispose() { _sim.Dispose(); }
}

/// <summary>The drone stand-in behind socat, on a pty; Log holds the frames it got.</summary>
public class DronePty : IDisposable
{
	public readonly string Path = "/tmp/drone-" + Guid.NewGuid().ToString("N");
	readonly Process _process;
	readonly List<string> _log = new List<string>();

	public DronePty(string p_Args)
	{
		ProcessStartInfo _start = new ProcessStartInfo("socat") { RedirectStandardError = true };
		_start.ArgumentList.Add("PTY,link=" + Path + ",raw,echo=0");
		_start.ArgumentList.Add("EXEC:dotnet " + System.IO.Path.Combine(AppContext.BaseDirectory, "Drone.dll") + " " + p_Args);
		_process = Process.Start(_start);
		_process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (_log) _log.Add(e.Data); };
		_process.BeginErrorReadLine();
		while (!File.Exists(Path)) Thread.Sleep(10);
	}

	public string[] Log { get { lock (_log) return _log.ToArray(); } }

	public int Count(string p_Text) { return Log.Count(l => l.Contains(p_Text)); }

	/// <summary>Waits, for up to 5 s, until the drone has logged nothing new for 0.3 s.</summary>
	public void Settle()
	{
		Stopwatch _clock = Stopwatch.StartNew();
		int _nLength = -1;
		while (_nLength != Log.Length && _clock.Elapsed.TotalSeconds < 5)
		{
			_nLength = Log.Length;
			Thread.Sleep(300);
		}
	}

	public void Dispose()
	{
		if (!_process.HasExited) _process.Kill(true);
		File.Delete(Path);
	}
}
