/*
 * Moves and scales a GUI element once, in Awake, so that a layout built for a 3:2 landscape or 2:3
 * portrait screen keeps its anchored edge on the real camera aspect.
 */
using UnityEngine;

public class GUIProperty : MonoBehaviour
{
	[System.Serializable]public class Anchor {
		public bool		left;
		public bool 	right;
	}
	public Camera			camera;
	public bool				scale;
	public bool 			scaleHorizonal;
	public Anchor 			anchor		= new Anchor();
	private float			_aspect		= 1.5f;	// 3:2
	
	void Awake()
	{
		RecalcLayout();
	}
	
	void Start()
	{
	}
	
	private void RecalcLayout() {
		// 적용화면..
		if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight) {
			_aspect = 1.5f;	// gui landscapes..
		} else {
			_aspect = 2.0f / 3.0f;	// gui portraits..
		}
		
		// 카메라 체크--
		if (null == camera) {
			camera = Camera.main;
		}
		
		// 카메라와 화면비가 동일하면 패스..--
		if (camera.aspect == _aspect) { return; }
		
		// orientation에 따른 렌탈 처리..
		Vector3 position = transform.position;
		
		// Half-width is orthographicSize times aspect, so with size 10 and a 4:3 landscape camera,
		// left anchoring moves right by 10 × (1.5 − 1.333) ≈ 1.67 and scaling multiplies by 0.889;
		// left wins if both anchors are set.
		if( anchor.left) {
			position.x += camera.orthographicSize * (_aspect - camera.aspect);
			transform.position = position;
		} else if( anchor.right ) {
			position.x -= camera.orthographicSize * (_aspect - camera.aspect);
			transform.position = position;
		}
		
		// 지정 요소 스케일..
		if( scale ) {
			gameObject.transform.localScale *= camera.aspect / _aspect;
		}
		if( scaleHorizonal ) {
			transform.localScale = new Vector3(
				(camera.aspect / _aspect) * transform.localScale.x,
				transform.localScale.y,
				transform.localScale.z );
		}
	}
}
