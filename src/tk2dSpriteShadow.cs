/*
 * Creates a child shadow sprite in Awake by copying this object's tk2dSprite, which must exist,
 * and tints it with _shadowColor. Update moves the shadow to this object's world position plus
 * _shadowDirection each frame. Changing the direction takes effect on the next frame, but changing
 * the colour after Awake does not recolour the shadow.
 */
using UnityEngine;

public class tk2dSpriteShadow : MonoBehaviour
{
	// shadow
    private GameObject _shadow = null; 
	
	// shadow direction
    public Vector3 _shadowDirection = new Vector3( 0.2f, -0.2f, 0.2f );
	
	// shadow color
	public Color _shadowColor = new Color( 0.0f, 0.0f, 0.0f, 0.375f );
	
	// shadow direction setter / getter
	public Vector3 shadowDirection
	{
		get{ return _shadowDirection; }
		set{ _shadowDirection = value; }
	}
	
	// shadow color setter / getter
	public Color shadowColor
	{
		get{ return _shadowColor; }
		set{ _shadowColor = value; }
	}

    void Awake()
    {
        _shadow = new GameObject(this.gameObject.name + "_shadow");
        _shadow.transform.parent = this.gameObject.transform;        
        _shadow.transform.position = this.gameObject.transform.position + _shadowDirection;
        _shadow.transform.localScale = Vector3.one;
        _shadow.transform.localEulerAngles = Vector3.zero;
        // Adds components by type name, and the tk2dSprite added here is the one read back just
        // below.
        _shadow.AddComponent( "MeshFilter" );
        _shadow.AddComponent( "MeshRenderer" );
        _shadow.AddComponent( "tk2dSprite" );

        tk2dSprite original = gameObject.GetComponent<tk2dSprite>();
        tk2dSprite shadow = _shadow.GetComponent<tk2dSprite>();
        // Copies the sprite settings first, then overrides only the colour with the shadow colour.
        original.CopyTo(shadow);
        shadow.color = _shadowColor;
    }

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        _shadow.transform.position = this.gameObject.transform.position + _shadowDirection;
    }
}
