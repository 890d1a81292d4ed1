/*
 * Fades every tk2d sprite and text mesh under this object by scaling its alpha over time. A FadeIn
 * or FadeOut call is ignored while another fade runs. Otherwise it restores the previously saved
 * colours, saves the children's current colours, and lets Update apply the alpha each frame until
 * the fade ends. Pure white children get (1,1,1,alpha). Other colours keep their RGB and have
 * their saved alpha multiplied.
 */
using UnityEngine;
using System.Collections.Generic;

public class tk2dChildFadeInOut : MonoBehaviour 
{	
	private enum eDirection
	{
		eFadeNone,
		eFadeIn,
		eFadeOut,
	}

	eDirection _dir = eDirection.eFadeNone;
	float _duration;
	float _time;

	List<tk2dBaseSprite> _listSprite = new List<tk2dBaseSprite>();
	List<Color> _listSpriteColor = new List<Color>();

	List<tk2dTextMesh> _listText = new List<tk2dTextMesh>();
	List<Color> _listTextColor = new List<Color>();
	
	public void FadeIn( float duration, float delay )
	{
		if( _dir != eDirection.eFadeNone )
		{
			return;
		}

		RestoreList();
		_dir = eDirection.eFadeIn;
		// _time marks when the fade starts, so until the delay passes, alpha clamps to 0 for a
		// fade-in and 1 for a fade-out.
		_time = Time.time + delay;
		_duration = duration;
		BuildList();
		// Applied at once, so the children take their starting alpha on the same frame.
		Update();
	}
	
	public void FadeOut( float duration, float delay )
	{
		if( _dir != eDirection.eFadeNone )
		{
			return;
		}

		RestoreList();
		_dir = eDirection.eFadeOut;
		_time = Time.time + delay;
		_duration = duration;
		BuildList();
		Update();
	}

	public void BuildList()
	{
		_listSprite.Clear();
		_listSpriteColor.Clear();

		_listText.Clear();
		_listTextColor.Clear();

		// Nothing is saved while no fade is active, so calling RestoreList afterwards changes
		// nothing.
		if( _dir != eDirection.eFadeNone )
		{
			tk2dBaseSprite[] listSprite = gameObject.GetComponentsInChildren<tk2dBaseSprite>();
			_listSprite.AddRange( listSprite );
			for( int i = 0; i < _listSprite.Count; ++i )
			{
				_listSpriteColor.Add( _listSprite[i].color );
			}
			
			tk2dTextMesh[] listText = gameObject.GetComponentsInChildren<tk2dTextMesh>();
			_listText.AddRange( listText );
			for( int i = 0; i < _listText.Count; ++i )
			{
				_listTextColor.Add( _listText[i].color );
			}
		}
	}

	public void RestoreList()
	{
		for( int i = 0; i < _listSprite.Count; ++i )
		{
			_listSprite[i].color = _listSpriteColor[i];
		}

		for( int i = 0; i < _listText.Count; ++i )
		{
			_listText[i].color = _listTextColor[i];
			_listText[i].Commit();
		}
	}

	void Update()
	{
		if( _dir == eDirection.eFadeNone )
		{
			return;
		}
	
		float alpha = 1;

		if( _dir == eDirection.eFadeIn )
		{
			// For example, with a duration of 0.8 and 0.4 s past the start, alpha is 0.5. At 1 or
			// more the fade ends at full alpha.
			alpha = (Time.time - _time)/_duration;
			if( alpha >= 1.0f )
			{
				_dir = eDirection.eFadeNone;
				alpha = 1;
			}
			else if( alpha < 0 )
			{
				alpha = 0;
			}
		}
		else if( _dir == eDirection.eFadeOut )
		{
			alpha = 1.0f - (Time.time - _time)/_duration;
			if( alpha < 0.0f )
			{
				_dir = eDirection.eFadeNone;
				alpha = 0;
			}
			else if( alpha >= 1.0f )
			{
				alpha = 1.0f;
			}
		}

		Color color = new Color(1,1,1,alpha);
		for( int i=0; i<_listSprite.Count; ++i )
		{
			if( _listSpriteColor[i] == Color.white )
			{
				_listSprite[i].color = color;
			}
			else
			{
				Color temp = _listSpriteColor[i];
				temp.a = temp.a * alpha;
				_listSprite[i].color = temp;
			}
		}

		for( int i=0; i<_listText.Count; ++i )
		{
			if( _listTextColor[i] == Color.white )
			{
				_listText[i].color = color;
			}
			else
			{
				Color temp = _listTextColor[i];
				temp.a = temp.a * alpha;
				_listText[i].color = temp;
			}
			_listText[i].Commit();
		}
	}
}
