/*
 * Fades a sprite's alpha each frame while a fade is playing: ShowIMG raises it until it passes
 * 0.5, while HideIMG and FlashIcon lower it until it drops below zero.
 */
using UnityEngine;

public class AutoAlpha : MonoBehaviour
{
	public UISprite _spr;

	private float _fAlpha;
	private bool _bIsPlay;

	public float _fSpeed = 2f;

	// Update is called once per frame
	void Update ()
	{
		if (!_bIsPlay)
		{
			return;
		}
		if (_spr == null)
		{
			return;
		}
		// Only the exact 0.5 set by ShowIMG fades upward; the 1 from FlashIcon and the 0 from
		// HideIMG both fade down.
		if (_fAlpha == 0.5f)
		{
			_spr.alpha += Time.deltaTime * _fSpeed;
			
			if (_spr.alpha > _fAlpha)
			{
				_bIsPlay = false;
			}
		}
		else
		{
			_spr.alpha -= Time.deltaTime * _fSpeed;
			
			if (_spr.alpha < 0)
			{
				_bIsPlay = false;
			}
		}
	}
	
	public void ShowIMG()
	{
		_fAlpha = 0.5f;
		_bIsPlay = true;
	}
	
	public void FlashIcon()
	{
		_fAlpha = 1f;
		_spr.alpha = 1f;
		_bIsPlay = true;
	}
	
	public void HideIMG()
	{
		_fAlpha = 0f;
		_bIsPlay = true;
	}
}
