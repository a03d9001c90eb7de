/*
 * Loads per-device roll, pitch, yaw and throttle trims from PlayerPrefs into the connector, keyed
 * by the trimmed name, and pushes them to the device once it is connected. LoadTrim must run
 * first, since saving uses the name it stores.
 */
using System;
using UnityEngine;


public class TrimManager : MonoBehaviour
{
	public int _nConnectNumber = 0;
	public main _main;
    public RobotConnector _RobotConnector;

    public string _strBLE_Name;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void LoadTrim(string p_Name)
    {
        _strBLE_Name = p_Name;
        // Only the roll key is checked; the other three are assumed present because SaveTrim
        // writes all four together.
        if (PlayerPrefs.HasKey("T_R" + _strBLE_Name.Trim()))
        {
            _RobotConnector.TrimRoll = (short)PlayerPrefs.GetInt("T_R" + _strBLE_Name.Trim());
            _RobotConnector.TrimPitch = (short)PlayerPrefs.GetInt("T_P" + _strBLE_Name.Trim());
            _RobotConnector.TrimYaw = (short)PlayerPrefs.GetInt("T_Y" + _strBLE_Name.Trim());
            _RobotConnector.TrimThrottle = (short)PlayerPrefs.GetInt("T_T" + _strBLE_Name.Trim());
        }
        else
        {
            _RobotConnector.TrimRoll = 0;
            _RobotConnector.TrimPitch = 0;
            _RobotConnector.TrimYaw = 0;
            _RobotConnector.TrimThrottle = 0;

        }

        if (_nConnectNumber == 0)
        {
            _main._CoDronSensorManager.Show_TrimUI_CoDron();
        }

        SetTrim();

    }

    void SetTrim()
    {
        if (_RobotConnector.ConnectOk == 1)
        {
            _RobotConnector.SetTrim();
        }
        else
        {
            // Reschedules itself every 0.1 seconds until ConnectOk is 1, with no retry limit.
            Invoke("SetTrim", 0.1f);
        }
    }


    public void Set_ChangeTrims()
    {
        // Restarting the delay makes a burst of changes save once, one second after the last
        // change.
        CancelInvoke("SaveTrim");
        Invoke("SaveTrim", 1f);
    }

    public void SaveTrim()
    {
        SetTrim();
        PlayerPrefs.SetInt("T_R" + _strBLE_Name.Trim(), _RobotConnector.TrimRoll);
        PlayerPrefs.SetInt("T_P" + _strBLE_Name.Trim(), _RobotConnector.TrimPitch);
        PlayerPrefs.SetInt("T_Y" + _strBLE_Name.Trim(), _RobotConnector.TrimYaw);
        PlayerPrefs.SetInt("T_T" + _strBLE_Name.Trim(), _RobotConnector.TrimThrottle);
    }
}
