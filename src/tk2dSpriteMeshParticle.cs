using UnityEngine;

/// <summary>
/// tk2d Sprite Mesh Particle
/// </summary>
[RequireComponent( typeof(MeshFilter) )]
public class tk2dSpriteMeshParticle : MonoBehaviour
{
#region VARIABLES
	// base sprite
    public GameObject _gameObject = null;
	
	// mesh
	Mesh _mesh;

	// vertices
	public Vector3[] _vertices = null;
	
	// uv
	public Vector2[] _uvs = null;
#endregion
	
#region MONOBEHAVIOUR
	// Initialize
    void Awake()
    {
        if( null == _gameObject )
        {
            // Without an assigned source, the parent object is used; no parent throws here.
            _gameObject = transform.parent.gameObject;
        }
    }

	// Use this for initialization
	void Start ()
	{
		BuildMesh();
	}

	void OnDestroy()
	{
		Destroy(_mesh);
	}
#endregion
	
#region BUILD MESH
	public void BuildMesh()
	{
		// The source object must have a MeshFilter; its vertices and UVs are copied into public
		// arrays for later editing. The mesh built last time goes first.
		Destroy(_mesh);
		_mesh = _gameObject.GetComponent<MeshFilter>().mesh;
		
		_vertices = new Vector3[_mesh.vertices.Length];
		_mesh.vertices.CopyTo( _vertices, 0 );
		
		_uvs = new Vector2[_mesh.uv.Length];
		_mesh.uv.CopyTo( _uvs, 0 );
		
		Mesh mesh = new Mesh();
		mesh.vertices = _vertices;
		mesh.uv = _uvs;
		mesh.colors = _mesh.colors;
		mesh.triangles = _mesh.triangles;
		
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();

		// Assigns a separate mesh so edits to this object's arrays do not change the source
		// sprite's mesh.
		gameObject.GetComponent<MeshFilter>().mesh = mesh;
		_mesh = mesh;
	}
#endregion
}
