/*
 * Spins its object each frame about the chosen local axis at _Speed degrees per second; zero stops
 * it and a negative value reverses the spin.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{

	public EAxis Axis = EAxis.Y;
	public float _Speed = 500f;

	
	// Update is called once per frame
	void Update ()
	{
		
		switch (Axis)
		{
		case EAxis.X:
			
			transform.Rotate(Time.deltaTime * _Speed, 0, 0);
			
			break;
			
		case EAxis.Y:
			
			transform.Rotate(0, Time.deltaTime * _Speed, 0);
			
			break;
			
		case EAxis.Z:
			
			transform.Rotate(0, 0, Time.deltaTime * _Speed);
			
			break;
		}
	}
	
}
