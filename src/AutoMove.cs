using UnityEngine;

public class AutoMove : MonoBehaviour
{
	public Vector3 _v3Destination;
	public float _fMoveTime = 0.5f;

	private float _fSpeed;
	private bool _bIsMove;

	/// <summary>
	/// Slides the local position to _v3Destination at a steady speed, arriving after _fMoveTime.
	/// </summary>
	public void StartMove()
	{
		_fSpeed = Vector3.Distance(transform.localPosition, _v3Destination) / _fMoveTime;
		_bIsMove = true;
	}

	// Update is called once per frame
	void Update ()
	{
		if (!_bIsMove)
		{
			return;
		}

		transform.localPosition = Vector3.MoveTowards(transform.localPosition, _v3Destination, Time.deltaTime * _fSpeed);

		if (Vector3.Distance(transform.localPosition, _v3Destination) == 0)
		{
			_bIsMove = false;
		}
	}
}
