/*
 * Mirrors telemetry from a RobotConnector onto NGUI widgets every frame: optical flow moves a
 * marker, motor values set labels and rotor spin directions, accelerometer bars scale, angle and
 * gyro dials turn, and pressure labels print. Trim labels are filled only when Show_TrimUI_CoDron
 * is called. The LED sliders send a colour through ChangeLED, which runs 0.1 s after a release; a
 * new press cancels a send that is still pending.
 */
using UnityEngine;

public class CoDronSensorManager : MonoBehaviour {

	public main _main;
	public RobotConnector _RobotConnector0;
	
	public UILabel _lblTrim_Roll;
	public UILabel _lblTrim_Pitch;
	public UILabel _lblTrim_Yaw;
	public UILabel _lblTrim_Throttle;
	
	public UISlider _slRed;
	public UISlider _slGreen;
	public UISlider _slBlue;
	
	public UILabel _lblMotorFL;
	public UILabel _lblMotorFR;
	public UILabel _lblMotorBL;
	public UILabel _lblMotorBR;
	
	public UILabel _lblRotationFL;
	public UILabel _lblRotationFR;
	public UILabel _lblRotationBL;
	public UILabel _lblRotationBR;
	
	public AutoRotate _rotRotorFL;
	public AutoRotate _rotRotorFR;
	public AutoRotate _rotRotorBL;
	public AutoRotate _rotRotorBR;
	
	public Transform _trImageFlow;

	public Transform _trAccX;
	public Transform _trAccY;
	public Transform _trAccZ;
	
	public Transform _trAngX;
	public Transform _trAngY;
	public Transform _trAngZ;

	public Transform _trGyrX;
	public Transform _trGyrY;
	public Transform _trGyrZ;
	
	public UILabel _lblTemperature;
	public UILabel _lblPressure;
	
	
	// Use this for initialization
	void Start () {

	}
	
	#region Senser / Trim - Onoff
	
	public void Show_TrimUI_CoDron()
	{
		_lblTrim_Roll.text = _RobotConnector0.TrimRoll.ToString();
		_lblTrim_Pitch.text = _RobotConnector0.TrimPitch.ToString();
		_lblTrim_Yaw.text = _RobotConnector0.TrimYaw.ToString();
		_lblTrim_Throttle.text = _RobotConnector0.TrimThrottle.ToString();
		
	}
	
	public void ChangeLED()
	{
		// The same colour goes in both argument groups; each slider value in 0..1 is scaled to
		// 0..255 and floored, so 0.5 gives 127 and 1 gives 255.
		_RobotConnector0.SetLedAll(17, (int)Mathf.Floor(_slRed.value * 255), (int)Mathf.Floor(_slGreen.value * 255), (int)Mathf.Floor(_slBlue.value * 255), 255,65, (int)Mathf.Floor(_slRed.value * 255), (int)Mathf.Floor(_slGreen.value * 255), (int)Mathf.Floor(_slBlue.value * 255), 255);
	}
	
	public void PressLED()
	{
		// Drops a ChangeLED still scheduled by an earlier release, so that pending send does not
		// fire while the slider is held again.
		CancelInvoke("ChangeLED");
	}
	
	public void ReleaseLED()
	{
		// The sliders are read when the delayed call runs, so the colour sent is their value 0.1 s
		// after release.
		Invoke("ChangeLED", 0.1f);
	}
	
	#endregion //Senser / Trim - Onoff
	
	// Update is called once per frame
	void Update () {
		// Each helper reads straight from _RobotConnector0 on every frame and caches nothing
		// between frames.
		Update_ShowImageFlow();
		Update_ShowMotorSensor();
		Update_ShowMeasurement();
		Update_ShowPressure();
	}
	
	#region Senser / Update
	
	void Update_ShowImageFlow()
	{
		// Flow is scaled by 0.005, rounded, then clamped to plus or minus 40 local units; a FlowX
		// of -3000 gives -15, and 10000 gives 50, which is clamped to 40.
		int flowx =(int)Mathf.Round(_RobotConnector0.FlowX*0.005f);
		int flowy =(int)Mathf.Round(_RobotConnector0.FlowY*0.005f);
		if(flowx > 40) flowx=40;
		else if(flowx < -40) flowx=-40;
		if(flowy > 40) flowy=40;
		else if(flowy < -40) flowy=-40;
		_trImageFlow.localPosition = new Vector3(flowx, flowy,0);
		
	}
	
	void Update_ShowMotorSensor()
	{
		// Each label shows forward plus reverse for its motor; index 3 feeds the back-left widgets
		// and index 2 the back-right ones.
		_lblMotorFL.text = (_RobotConnector0.Motor[0].forward + _RobotConnector0.Motor[0].reverse).ToString();
		_lblMotorFR.text = (_RobotConnector0.Motor[1].forward + _RobotConnector0.Motor[1].reverse).ToString();
		_lblMotorBL.text = (_RobotConnector0.Motor[3].forward + _RobotConnector0.Motor[3].reverse).ToString();
		_lblMotorBR.text = (_RobotConnector0.Motor[2].forward + _RobotConnector0.Motor[2].reverse).ToString();

		// The larger of forward and reverse picks the direction. When forward wins, FL and BR show
		// CW at speed -200, while FR and BL show CCW at 200. When the two are equal, the rotor
		// stops and the label shows a dash.
		if(_RobotConnector0.Motor[0].forward > _RobotConnector0.Motor[0].reverse)
		{
			_lblRotationFL.text = "CW";
			_rotRotorFL._Speed = -200;
		}
		else if(_RobotConnector0.Motor[0].forward < _RobotConnector0.Motor[0].reverse)
		{
			_lblRotationFL.text = "CCW";
			_rotRotorFL._Speed = 200;
		}
		else if(_RobotConnector0.Motor[0].forward == _RobotConnector0.Motor[0].reverse)
		{
			_lblRotationFL.text = "-";
			_rotRotorFL._Speed = 0;
		}

		if(_RobotConnector0.Motor[1].forward > _RobotConnector0.Motor[1].reverse)
		{
			_lblRotationFR.text = "CCW";
			_rotRotorFR._Speed = 200;
		}
		else if(_RobotConnector0.Motor[1].forward < _RobotConnector0.Motor[1].reverse)
		{
			_lblRotationFR.text = "CW";
			_rotRotorFR._Speed = -200;
		}
		else if(_RobotConnector0.Motor[1].forward == _RobotConnector0.Motor[1].reverse)
		{
			_lblRotationFR.text = "-";
			_rotRotorFR._Speed = 0;
		}

		if(_RobotConnector0.Motor[3].forward > _RobotConnector0.Motor[3].reverse)
		{
			_lblRotationBL.text = "CCW";
			_rotRotorBL._Speed = 200;
		}
		else if(_RobotConnector0.Motor[3].forward < _RobotConnector0.Motor[3].reverse)
		{
			_lblRotationBL.text = "CW";
			_rotRotorBL._Speed = -200;
		}
		else if(_RobotConnector0.Motor[3].forward == _RobotConnector0.Motor[3].reverse)
		{
			_lblRotationBL.text = "-";
			_rotRotorBL._Speed = 0;
		}

		if(_RobotConnector0.Motor[2].forward > _RobotConnector0.Motor[2].reverse)
		{
			_lblRotationBR.text = "CW";
			_rotRotorBR._Speed = -200;
		}
		else if(_RobotConnector0.Motor[2].forward < _RobotConnector0.Motor[2].reverse)
		{
			_lblRotationBR.text = "CCW";
			_rotRotorBR._Speed = 200;
		}
		else if(_RobotConnector0.Motor[2].forward == _RobotConnector0.Motor[2].reverse)
		{
			_lblRotationBR.text = "-";
			_rotRotorBR._Speed = 0;
		}
	}

	void Update_ShowMeasurement()
	{
		// Acceleration is scaled by 0.00025 and clamped to plus or minus 0.5 before it becomes
		// each bar's X scale; 1000 gives 0.25, 4000 gives 1.0 clamped to 0.5, and a negative value
		// mirrors the bar.
		float accx = _RobotConnector0.AccX*0.00025f;
		float accy = _RobotConnector0.AccY*0.00025f;
		float accz = _RobotConnector0.AccZ*0.00025f;
		if(accx>0.5f) accx=0.5f;
		else if(accx< -0.5f) accx= -0.5f;
		if(accy>0.5f) accy=0.5f;
		else if(accy< -0.5f) accy= -0.5f;
		if(accz>0.5f) accz=0.5f;
		else if(accz< -0.5f) accz= -0.5f;
		_trAccX.localScale = new Vector3(accx,1,1);
		_trAccY.localScale = new Vector3(accy,1,1);
		_trAccZ.localScale = new Vector3(accz,1,1);
		
		// Each angle is negated and applied as a Z rotation in degrees; pitch drives the X dial
		// and roll the Y dial.
		_trAngX.localEulerAngles = new Vector3(0,0,-_RobotConnector0.AnglePitch);
		_trAngY.localEulerAngles = new Vector3(0,0,-_RobotConnector0.AngleRoll);		
		_trAngZ.localEulerAngles = new Vector3(0,0,-_RobotConnector0.AngleYaw);

		// Dividing by -182.044 both scales and negates the gyro value, so 18204.4 turns the dial
		// to -100 degrees.
		_trGyrX.localEulerAngles = new Vector3(0,0,_RobotConnector0.GyroPitch/-182.044f);
		_trGyrY.localEulerAngles = new Vector3(0,0,_RobotConnector0.GyroRoll/-182.044f);		
		_trGyrZ.localEulerAngles = new Vector3(0,0,_RobotConnector0.GyroYaw/-182.044f);
	}
	
	void Update_ShowPressure()
	{
		// Both readings are divided by 100 and shown with two decimals, so 2534 displays as 25.34.
		_lblTemperature.text = string.Format("{0:f2}", _RobotConnector0.PressureTemperature*0.01f);
		_lblPressure.text = string.Format("{0:f2}", _RobotConnector0.Pressure*0.01f);
	}
	
	#endregion // Senser / Update
}
