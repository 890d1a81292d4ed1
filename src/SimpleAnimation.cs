using UnityEngine;

/// <summary>
/// Slides a control between its place and its place plus offset: Play brings it in, Reverse moves
/// it out, each after a delay and over a time.
/// </summary>
public class SimpleAnimation : MonoBehaviour
{
	public Vector3 offset = Vector3.zero;
	
	private Vector3 _place;
	private Vector3 _from;
	private Vector3 _to;
	private float _start;
	private float _time;
	private bool _moving = false;
	
	void Awake()
	{
		_place = transform.localPosition;
	}
	
	public void Play(float delay, float time)
	{
		MoveTo(_place, delay, time);
	}
	
	public void Reverse(float delay, float time)
	{
		MoveTo(_place + offset, delay, time);
	}
	
	void MoveTo(Vector3 to, float delay, float time)
	{
		_from = transform.localPosition;
		_to = to;
		_start = Time.time + delay;
		_time = time;
		_moving = true;
	}
	
	void Update()
	{
		if( !_moving || Time.time < _start ) { return; }
		
		float t = _time <= 0 ? 1f : (Time.time - _start) / _time;
		if( t >= 1f ) {
			t = 1f;
			_moving = false;
		}
		transform.localPosition = _from + (_to - _from) * t;
	}
}
