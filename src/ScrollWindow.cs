using UnityEngine;

/// <summary>
/// Drags itself, and so the content under it, along one axis with the pointer. On release it
/// snaps to a page and sends "OnMsgScrollEnd" with its GameObject to its controller; marginLock then
/// says the pointer moved less than margin, i.e. the release was a tap.
/// </summary>
public class ScrollWindow : MonoBehaviour
{
	public GameObject	controller		= null;
	public bool			vertical		= false;
	public float		pageSize		= 100f;
	public float		margin			= 4f;
	public bool			marginLock		= false;
	
	private Vector3		_place;
	private Vector3		_pressPosition;
	private Vector3		_startPosition;
	private bool		_drag			= false;
	
	void Awake()
	{
		_place = transform.localPosition;
	}
	
	void Update()
	{
		// A window scaled to nothing is not shown and takes no pointer.
		if( transform.lossyScale == Vector3.zero ) { return; }
		
		Vector3 pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if( Input.GetMouseButtonDown(0) ) {
			_drag = true;
			_pressPosition = pointer;
			_startPosition = transform.localPosition;
		}
		if( !_drag ) { return; }
		
		float moved = Along(pointer - _pressPosition);
		transform.localPosition = _startPosition + Axis() * moved;
		if( !Input.GetMouseButtonUp(0) ) { return; }
		
		_drag = false;
		marginLock = Mathf.Abs(moved) < margin;
		transform.localPosition = _place + Axis() * (GetScrollIndex() * pageSize);
		if( null != controller ) {
			controller.SendMessage("OnMsgScrollEnd", gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// The page it stands on; dragging forward (left, or down) gives negative pages.
	/// </summary>
	public int GetScrollIndex()
	{
		return (int)Mathf.Round(Along(transform.localPosition - _place) / pageSize);
	}
	
	Vector3 Axis()
	{
		return vertical ? Vector3.up : Vector3.right;
	}
	
	float Along(Vector3 v)
	{
		return vertical ? v.y : v.x;
	}
}
