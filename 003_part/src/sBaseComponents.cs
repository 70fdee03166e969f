using UnityEngine;

public class sBaseComponents : MonoBehaviour
{
  #region CONSTANTS
  private const string m_kResourcesMesh = "sGUI/Meshes/";
  private const string m_kResourcesMaterial = "sGUI/Materials/";
  private const string m_kAssetResourcesMaterial = "Assets/Resources/sGUI/Materials/";
  private const string m_kAssetResourcesMesh = "Assets/Resources/sGUI/Meshes/";
  [HideInInspector]
  public const string m_ksGUICameraTag = "GUICamera";
  #endregion
  #region ENUMS
  public enum eResizeIfRatio
  {
    NEVER,
    SMALLER,
    BIGGER,
    ALWAYS,
  }

  public enum eTypeResolution
  {
    NOTYPE,
    IPHONE4OR4S,
    IPHONE3GS,
    IPHONE5,
    IPAD1OR2ORMINI,
    IPAD3OR4
  }
  #endregion
  #region VARIABLES
  //----------------//
  [HideInInspector]
  public float m_fOriginalScreenWidth = 640f;
  [HideInInspector]
  public float m_fOriginalScreenHeight = 960f;
  //Original resolution of the device where the game is designed.
  //m_fOriginalScreenHeight/m_fOriginalScreenWidth = m_fOriginalAspectRatio. If the new dimensions have
  //a ratio bigger than m_fOriginalAspectRatio, then the height will be adapted accordingly depending
  //of if m_bKeepProportions is true or false.
  
  //----------------//
  [HideInInspector]
  public bool m_bAdaptBoxCollider = true;
  //If have a box collider and want to be adapt to match with the new size of the mesh. In other case
  //Keep the original size.
  //----------------//
  //If the SO has a ScaleByPercent script, determine if is necessary update its position to
  //avoid possible errors depending on the new scale.
  //----------------//
  [HideInInspector]
  public bool m_bScaleByPercent;
  [HideInInspector]
  public float m_fScalePercentX;
  [HideInInspector]
  public float m_fScalePercentY;
  
  //------------------//
  [HideInInspector]
  public NativeResolution m_oNativeRes = new NativeResolution();
  public Vector3[] m_aVertsDraw;

	/// <summary>
	/// Automatically updates the position and orientation of the component when true
	/// </summary>
	[HideInInspector]
	public bool m_bForceInspectorUpdate;

	/// <summary>
	/// Whether force update when no changes
	/// </summary>
	[HideInInspector]
	public bool m_bForceUpdate;

	[HideInInspector]
	public Vector3 cachedScale;
	public Vector3 cachedPosition;
	[HideInInspector]
	public Quaternion cachedRotation;

	/// <summary>
	/// Cached aspect ratio to detect changes
	/// </summary>
	public float cachedAspectRatio;

	// cachedWorld space vertices
	public Vector3[] m_avViewportVerts;
	[HideInInspector]
	public Vector3[] m_avWorldVertices;

	//-------------------//
	[HideInInspector]
	public bool m_bResized; //True when the module has been resized.
	[HideInInspector]
	public bool m_bScaleYPosition; //True does a new position of the SObject.
  #endregion
	//-------------------------------//
  #region PROPERTIES
	
	/// <summary>
	/// Property that facilitates the access to the sGUIRoot
	/// </summary>
	public sGUIRoot sRoot
	{
		get
		{
			if(m_sRoot == null)
			{	
				m_sRoot = (sGUIRoot) GameObject.Find("SGUI_Root").GetComponent("sGUIRoot");
			}
			return m_sRoot;
		}
	}
		
  /// <summary>
  /// Property that facilitates the access to the base texture
  /// </summary>
  public Texture BaseTexture
  {
    get
    {
      if(mo_BaseTexture == null)
      {	
        mo_BaseTexture = (Texture) Resources.Load("sGUI/Textures/Txt_sGUI",typeof(Texture));
        if(null == mo_BaseTexture)
        {
          Debug.LogWarning("Not found default texture in resources!!!");
        }
        else 
        {
          if (mb_UpdateMaterialInBaseTexture)
            UpdateMaterial();
        }
      }
      return mo_BaseTexture;
    }
    set
    {
      if(mo_BaseTexture != value)
      {
        mo_BaseTexture = value;
        
        if (mb_UpdateMaterialInBaseTexture) 
          UpdateMaterial(); //assigned new texture
      }
    }
  }

	/// <summary>
	/// Property that facilitates the access to the virtual GUI Camera
	/// </summary>
	public GameObject GUICamera
	{
		get
		{
			if(m_oGUICamera == null)
			{	
				m_oGUICamera = GameObject.FindWithTag(m_ksGUICameraTag);
			}
			return m_oGUICamera;
		}
	}

  /// <summary>
  /// Property that facilitates the access to the Material
  /// </summary>
  public new Material material
  {
    get
    {
      //If we are playing the game we can use update the material's texture in order to still using
      //the original material, that way from the inspector always can be seen the original version of it.
      //In case we are not playingif the material is not updated checks it, if make any change applies new
      //changes and finally set the material to its own component.
      if(Application.isPlaying==true) return renderer.material;

      if(m_oMaterial == null)
      {	
        LoadMaterial();	
      }
      else if (m_oMaterial.name != gameObject.name)
      {
        LoadMaterial();
      }
      CheckMaterial();
      return m_oMaterial;
    }
    set
    {
      if(m_oMaterial != value && value!=null)
      {
        m_oMaterial = value;
        CheckMaterial();
      }
    }
  }

  /// <summary>
  /// Property that facilitates the access to the Mesh
  /// </summary>
  public new Mesh mesh
  {
    get
    {
      //Same as material, if I'm playing, get directly from the mesh filter without the use of my set/get.
      if(Application.isPlaying==true)
      {
        MeshFilter oMeshFilter = gameObject.GetComponent<MeshFilter>();
        return oMeshFilter.mesh;
      } 
      if(m_oMesh == null)
      {			
        LoadMesh();	
      }
      else if (m_oMesh.name != gameObject.name)
      {
        LoadMesh();
      }
      m_oMesh.RecalculateNormals();
      CheckMesh();
      return m_oMesh;
    }
    set
    {
      if(m_oMesh != value && value!=null)
      {
        m_oMesh = value;
        CheckMesh();
      }
    }
  }
  #endregion
	//-------------------------------//
  #region MEMBERS

  //Texture objects
  [SerializeField, HideInInspector]
  sGUIRoot m_sRoot = null;
  [SerializeField]
  Texture mo_BaseTexture = null;
  //Init texture
  [HideInInspector]
  protected Texture mo_InitTexture = null;
  [SerializeField, HideInInspector]
  GameObject m_oGUICamera = null;

  /// <summary>
  /// The material.
  /// </summary>
  [SerializeField, HideInInspector]
  Material m_oMaterial;
  [SerializeField, HideInInspector]
  Mesh m_oMesh;
  
  // Mesh shared
  [HideInInspector]
  public Vector3[] m_aVertices;
  [HideInInspector]
  public int[] m_aTriangles;
  [HideInInspector]
  public Vector2[] m_aUvs;
  [HideInInspector]
  public Vector3[] m_aNormals;

  // Diference of width and height bounding box, if size of mesh changes, we must recalucate box too
  [HideInInspector]
  public bool m_bDiffInitialized;
  [HideInInspector]
  public Vector3 m_v3DiffBox;
  
  // This bool determines if will resize your module
  public eResizeIfRatio m_eResizeIfNewRatioIs = eResizeIfRatio.NEVER;  
  [HideInInspector]
  public bool m_bKeepProportions;

  // This bool permit to change the texture of your material during the execution
  [HideInInspector]
  protected bool mb_UpdateMaterialInBaseTexture = true;

  #endregion
  //-------------------------------//
  #region METHODS - WORK
	
	/// <summary>
	/// Updates all vertices to viewport and check proportions if its necessary.
	/// </summary>
	protected virtual void ViewportToLocalAdaptedToScreenSize()
	{	
		if(m_bKeepProportions == false)
		{
			if(m_avViewportVerts!=null && m_aVertices!=null)
			{	
				//Create an empty array, because its the array we will chage without remembering
				//the coordenates before the cuestion of the aspect ratio adaptation
	
				m_aVertsDraw = new Vector3[m_aVertices.Length];
			
				// Here, I have viewport coordinates for four vertices in cachedViewportVerts array.
				// Now, unproject to get new vertices for GUIObject.
				// Z coordinate for the new vertices is the z coordinate of the vertices in world space.
				// They must be in local space, so, transform from world to local space.
				for (int i = 0; i < m_aVertices.Length && i < m_avViewportVerts.Length; i++)
				{
					// Depth is taken from the current world vertex so the unprojected point stays
					// on the same plane in front of the GUI camera.
					float z = GUICamera.camera.WorldToScreenPoint(transform.TransformPoint(m_aVertices[i])).z;
					// Stored viewport coordinates (0..1) are scaled by the current screen size,
					// e.g. x 0.5 on a 1136 wide screen gives 568 pixels.
					Vector3 v = new Vector3(m_avViewportVerts[i].x * Screen.width, m_avViewportVerts[i].y * Screen.height, z);
					m_aVertsDraw[i] = transform.InverseTransformPoint(GUICamera.camera.ScreenToWorldPoint(v));
				}
	
				// Get the transform position
				Vector3 newPos = Vector3.zero;
				
				// The position cached by UpdateVertices is restored before re-centring, so
				// repeated resizes start from the same place instead of drifting.
				newPos.x = (float)cachedPosition.x;
				newPos.y = (float)cachedPosition.y;
				newPos.z = (float)cachedPosition.z;
				
				
				transform.position = newPos;
				
				// Get center of the new vertices.
				UpdatePivot(Vector3.zero, m_aVertsDraw);
	
				// Just update mesh - notice that we are copying m_v3VertsDraw array
				UpdateMeshForDraw(m_aVertsDraw);
	
				//Correcion para "dejar bien las posiciones en local" (las cuentas de arriba no son exactas)
				Vector3 localPos = transform.localPosition;
				// The camera round trip leaves small float errors; rounding to 6 decimals keeps
				// local positions stable.
				localPos.x = MathUtils.Roundf(localPos.x, 6);
				localPos.y = MathUtils.Roundf(localPos.y, 6);
				localPos.z = MathUtils.Roundf(localPos.z, 6);
				
				transform.localPosition = localPos;
			}
		}
		else
		{
			// This path assumes m_aVertices is not null, unlike the branch above, which checks for
			// it.
			if(m_aVertices.Length > 0)
			{
				KeepProportions();
			}
		}
	}

  /// <summary>
  /// Method for calculate the m_aVertDraw as the way is NOT necessary update the aspect ratio relation.
  /// </summary>
  protected virtual void KeepProportions()
  {
    /*
    * Initial vertex array will be considered as original (design time) resolution and aspect ratio.
    * 
    * If aspect ratio of the screen is different than the design time aspect ratio,
    * we could keep proportions and adjust the y-axis/width.
    */
    m_aVertsDraw = new Vector3[m_aVertices.Length];

    // calculate new vertices
    for (var i = 0; i < m_aVertices.Length; i++)
    {
      m_aVertsDraw[i].x = m_aVertices[i].x;
      m_aVertsDraw[i].y = m_aVertices[i].y;
      m_aVertsDraw[i].z = m_aVertices[i].z;

      // If aspect ratio screen changed from the original device, then
      // adjust the x-axis or y-axis, according to whether we want to keep
      // the x or y some proportions
      m_aVertsDraw[i].x *= Camera.mainCamera.aspect / cachedAspectRatio;     // we used the width for calculation    
    }

    // object width is known, so, we need to calculate the height
    // calculate aspect ratio to keep proportions
    float width = Mathf.Abs(m_aVertices[0].x) * 2f;
    // Assumes a quad centred on the origin, so vertex 0's absolute coordinates are half the size;
    // zero width here gives a division by zero below.
    float height = Mathf.Abs(m_aVertices[0].y) * 2f;
    float widthObj = Mathf.Abs(m_aVertsDraw[0].x) * 2f;

    float aspRatio = height / width;
    // Height follows the new width at the mesh's original ratio, e.g. a 100 x 50 quad squeezed to
    // width 84 becomes 84 x 42.
    float newHeight = widthObj * aspRatio;

    //Assign the new heights, this way we keep the aspectRatio of mesh.
    for (var i = 0; i < m_aVertices.Length; i++)
    {
      // Each vertex goes to the top or bottom edge by sign, which again relies on a centred quad;
      // a vertex at y 0 goes to the bottom.
      if (m_aVertsDraw[i].y > 0)
        m_aVertsDraw[i].y = newHeight / 2;
      else
        m_aVertsDraw[i].y = -newHeight / 2;

    }
    
    // Track the diference of the position
    Vector3 v3LastV3 = transform.TransformPoint(m_aVertices[0]) - transform.TransformPoint(m_aVertsDraw[0]);

    // Get the transform position
    Vector3 newPos = Vector3.zero;

    
    
    // We use the width for the calculus, so we need a "ratio" between the widths.
    float rat = widthObj / width;

    // Get the new position
    newPos.x = cachedPosition.x;
    newPos.y = cachedPosition.y;
    newPos.z = cachedPosition.z;
    // X deppends on the ration width-widthObject 
    newPos.x *= rat;

    //If we have to scale our Y position, also scale it.
    if (m_bScaleYPosition)
    {
      // Y scales by new over old height only when asked, otherwise the element keeps its vertical
      // position.
      float y_percent = newHeight / height;
      newPos.y *= y_percent;
    }
    transform.position = newPos;

    
    // Get center of the new vertices.
    UpdatePivot(Vector3.zero, m_aVertsDraw);

    // Just update mesh - notice that we are copying m_v3VertsDraw array
    UpdateMeshForDraw(m_aVertsDraw);

    //Correcion para "dejar bien las posiciones en local" (las cuentas de arriba no son exactas)
    Vector3 localPos = transform.localPosition;
    localPos.x = MathUtils.Roundf(localPos.x, 6);
    localPos.y = MathUtils.Roundf(localPos.y, 6);
    localPos.z = MathUtils.Roundf(localPos.z, 6);

    transform.localPosition = localPos;
  }
  
  /// <summary>
  /// Calculates triangles for the mesh.
  /// </summary>
  protected virtual void CalculateTriangles()
  {
    int numVertices = m_aVertices.Length;
    // Triangles are only rebuilt for whole quads with one UV per vertex, under the 65000 vertex
    // limit of a 16-bit mesh index; otherwise the old m_aTriangles stays as it is.
    if(numVertices > 0 && 
       numVertices == m_aUvs.Length && 
       //Debe tener un numero de vertices (4 en tip de planos sgui) multiplos de 4, error control si da excepcion no crear triangulos
       (numVertices % 4) == 0 && m_aVertices.Length < 65000)
    {
      // Each group of 4 vertices gives 2 triangles of 3 indices: 8 vertices give (8 >> 1) * 3 = 12
      // indices.
      int numTriangles = (numVertices >> 1) * 3;
      m_aTriangles = new int[numTriangles];
      int counter = 0;
      for (int i = 0; i < numVertices; i = i + 4)
      {
        // Order 0,3,1 and 2,3,0 splits the quad along the 0 to 3 diagonal, with the winding that
        // decides which side faces the camera.
        m_aTriangles[counter++] = i;
        m_aTriangles[counter++] = i + 3;
        m_aTriangles[counter++] = i + 1;
        
        m_aTriangles[counter++] = i + 2;
        m_aTriangles[counter++] = i + 3;
        m_aTriangles[counter++] = i;
      }
    }
  }


  /// <summary>
  /// Updates the mesh.
  /// </summary>
  protected virtual void UpdateMesh()
  {
    MeshFilter meshFilter = (MeshFilter)GetComponent("MeshFilter");
    if (meshFilter != null)
    {
      // Vertices are set before triangles so the indices always point inside the current vertex
      // array.
      mesh.vertices = m_aVertices;
      CalculateTriangles();
      mesh.triangles = m_aTriangles;
      mesh.uv = m_aUvs;
      mesh.RecalculateBounds();
      mesh.RecalculateNormals();
      m_aNormals = mesh.normals;
      CheckMesh();
    }
  }
  

  /// <summary>
  /// Updates the mesh with the aspect ratio.
  /// </summary>
  protected virtual void UpdateMeshForDraw(Vector3[] aVerts)
	{
		MeshFilter meshFilter = (MeshFilter) GetComponent("MeshFilter");
		if (meshFilter != null)
		{
			CalculateTriangles();
			// Triangles are rebuilt first, then the drawn vertices replace the mesh vertices while
			// m_aVertices stays unchanged as the design-time source.
			mesh.vertices = aVerts;
			mesh.triangles = m_aTriangles;
			mesh.uv = m_aUvs;
			// Normals computed in UpdateMesh are reused rather than recomputed for the adapted
			// vertices.
			mesh.normals = m_aNormals;
			mesh.RecalculateBounds();
			CheckMesh();
		}
	}
  #endregion
	//-------------------------------//¡
  #region MEMBERS - LIFECYCLE


	/// <summary>
	/// Start this instance.
	/// </summary>
	/// <remarks>
	/// Don't forget call base.Start if you overwrite this method.
	/// </remarks>
  public virtual void Start ()
  {  
    if(Application.isPlaying)
    {
      //If "always resize" or actual aspect ratio of the device is SMALLER than the aspect ratio of the origianl device
      // OR is BIGGER
      if(m_eResizeIfNewRatioIs == eResizeIfRatio.ALWAYS || 
          (m_eResizeIfNewRatioIs == eResizeIfRatio.SMALLER && Camera.mainCamera.aspect < cachedAspectRatio)
              || (m_eResizeIfNewRatioIs == eResizeIfRatio.BIGGER && Camera.mainCamera.aspect > cachedAspectRatio))
      {
       Resize();
      }
      if( renderer )
      {
        //This method control the texture in the material when isPlaying().
        if(material.mainTexture != BaseTexture) UpdateMaterial();
        mo_InitTexture = BaseTexture;
      }
    }
  }

	/// <summary>
	/// Resize this instance and all vertices
	/// </summary>
	/// <remarks>
	/// Don't forget call base.Resize if you overwrite this method.
	/// </remarks>
  protected virtual void Resize()
  {
    ViewportToLocalAdaptedToScreenSize();
  }
	
	/// <summary>
	/// Updates the component vars and drawing if is necessary.
	/// </summary>
	/// <remarks>
	/// Don't forget call base.Update if you overwrite this method.
	/// </remarks>
	protected virtual void Update ()
	{
	}
	
  /// <summary>
  /// Updates the component vars and drawing before the copy of a game object No prefab.
  /// </summary>
  /// <remarks>
  /// Don't forget call base.UpdateComponeentVars if you overwrite this method.
  /// </remarks>
  public virtual void UpdateForOndemandCopy()
  {
    //sObtenemos un "original" para que si ciertas propiedades de nuestra clase no quieren ser
    //actualizadas sea por que mantienen los valores de la copia del gameObject que estamos duplicando.
    ForceComponentVarsInspectorUpdate();
    // Inspector update runs first because it copies m_aVertsDraw into m_aVertices and caches
    // transform and aspect; the plain update only clears its flag.
    ForceComponentVarsUpdate();
  }
  #endregion
	//-------------------------------//
  #region METHODS - GETTERS/SETTERS
  
  /// <summary>
  /// Allow change the any used init texture at runtime instant
  /// </summary>
  public void UpdateInitTexture()
  {
    mo_InitTexture = BaseTexture;
  }
  
  /// <summary>
  /// Updates the texture material of the sGUIObject
  /// </summary>
  protected virtual void UpdateMaterial()
  {
    if( renderer )
    {
      material.mainTexture = BaseTexture;
      CheckMaterial();
    } 
  }
  #endregion
	//-------------------------------//
  #region METHODS - PRIVATES
  
  void LocalToWorld(Vector3[] av3Local)
  {
    m_avWorldVertices = new Vector3[av3Local.Length];
    for (int i = 0; i < m_avWorldVertices.Length; i++)
    {
      m_avWorldVertices[i] = transform.TransformPoint(av3Local[i]);
    }
  }
    
  /// <summary>
  /// Expects the sGUI quad order: 0 and 1 across the top, 0 and 2 down the left; z of the centre is
  /// always 0.
  /// </summary>
  Vector3 CalculateCenter(Vector3[] av3Verts)
  {
    Vector3 centro = Vector3.zero;
    centro.x = (av3Verts[0].x + av3Verts[1].x) / 2;
    centro.y = (av3Verts[0].y + av3Verts[2].y) / 2;
    return centro;
  }
  
  protected virtual Vector3 GetBoundSizeFromVertices(Vector3[] av3Verts)
  {
    Vector3 bounds = Vector3.zero;
    // Full size is twice vertex 0's offset from a centred pivot; z stays 0.
    bounds.x = 2 * Mathf.Abs(av3Verts[0].x );
    bounds.y = 2 * Mathf.Abs(av3Verts[0].y );
    return bounds;
  }
  
  /// <summary>
  /// Updates the vertices.
  /// </summary>
  void UpdateVertices()
  {
    // Caches transform and aspect that later resizes compare against; must run before the viewport
    // vertices are rebuilt.
    cachedPosition = transform.position;
    cachedScale = transform.localScale;
    cachedRotation = transform.rotation;
    cachedAspectRatio = Camera.mainCamera.aspect;
    LocalToWorld(m_aVertices);
    UpdateViewportVertices(m_avWorldVertices);
  }

	/// <summary>
	/// Updates the vertices.
	/// </summary>
	/// <param name='av3ForDraw'>
	/// Av3 for draw.
	/// </param>
	void UpdateVertices(Vector3[] av3ForDraw)
	{      
		for( int i = 0 ; i < m_aVertices.Length && i < av3ForDraw.Length ;i++ )
		{
			m_aVertices[i].x = av3ForDraw[i].x;
			m_aVertices[i].y = av3ForDraw[i].y;
			m_aVertices[i].z = av3ForDraw[i].z;
		}
		
		UpdateVertices();
	}

	/// <summary>
	/// Updates the viewport vertices.
	/// </summary>
	/// <param name='v3WorldVertices'>
	/// V3 world vertices.
	/// </param>
	void UpdateViewportVertices(Vector3[] v3WorldVertices)
	{
		m_avViewportVerts = new Vector3[v3WorldVertices.Length];
		
		// Bounded by m_aVertices, which must not be longer than the given world array or the index
		// goes past its end.
		for (int i = 0; i < m_aVertices.Length; i++)
		{
			m_avViewportVerts[i] = GUICamera.camera.WorldToViewportPoint(v3WorldVertices[i]);
		}
	}
  
	/// <summary>
	/// Forces the component vars update (using var m_bForceUpdate does this folder automatically).
	/// </summary>
	protected virtual void ForceComponentVarsUpdate()
	{
    m_bForceUpdate = false;
	}
	
  /// <summary>
  /// Checks the material.
  /// </summary>
  void CheckMaterial()
  {
    if (Application.isPlaying == false)
    {
      // In edit mode the shared material is assigned so the inspector and scene show this object's
      // own asset.
      if (renderer.sharedMaterial == null || renderer.sharedMaterial != m_oMaterial)
      {
        renderer.sharedMaterial = m_oMaterial;
      }
    }
  }
  
  /// <summary>
  /// Loads the material.
  /// </summary>
  protected virtual void LoadMaterial()
  {
    string sName = gameObject.name;
    // Material assets are found by the GameObject name, so renaming the object loads a different
    // material.
    m_oMaterial = (Material) Resources.Load(m_kResourcesMaterial + sName, typeof(Material));
    if (null == m_oMaterial)
    {
      Debug.Log("Material null for "+sName);
      CreateMaterial();
    }
  }
  
  private void CreateMaterial()
  {
  }
  
  /// <summary>
  /// Creates a new material.
  /// </summary>
  public void CreateNewMaterial() {
    CreateMaterial();
    CheckMesh();
  }
  
  /// <summary>
  /// Update Mesh.
  /// </summary>
  protected void CheckMesh()
  {

    if (false == Application.isPlaying)
    {
      MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
      // Only changes the shared mesh when it differs, so edit mode does not keep marking the scene
      // as changed.
      if (meshFilter.sharedMesh == null || meshFilter.sharedMesh != m_oMesh)
      {
        meshFilter.sharedMesh = m_oMesh;
      }
    }
  }
  
  /// <summary>
  /// Loads the mesh.
  /// </summary>
  void LoadMesh()
  {
    string sName = gameObject.name;
    // As with materials, the mesh is loaded by GameObject name from Resources.
    m_oMesh = (Mesh) Resources.Load(m_kResourcesMesh + sName, typeof(Mesh));
    if (null == m_oMesh)
    {
      Debug.Log("Mesh nullf for "+sName);
      CreateMesh();
    }
  }
  
  /// <summary>
  /// Creates the mesh for the gameObject
  /// </summary>
  void CreateMesh()
  {
  }
  
  /// <summary>
  /// Creates a new mesh.
  /// </summary>
  public void CreateNewMesh() {
    CreateMesh();
    CheckMesh();
  }

	/// <summary>
	/// Forces the component vars update when change an element from the designtime Unity inspector.
	/// </summary>
	protected virtual void ForceComponentVarsInspectorUpdate()
	{
		UpdateVertices(m_aVertsDraw);
		
		m_bForceInspectorUpdate = false;
	}

  	/// <summary>
  	/// Updates the pivot.
  	/// </summary>
  	/// <param name='v3NewPivot'>
  	/// V3 new pivot.
  	/// </param>
  	protected void UpdatePivot(Vector3 v3NewPivot)
  	{
    	// Calculate center of the rect
    	Vector3 centro = CalculateCenter(m_aVertices);
    
    	// Calculate amount of move for vertices
    	Vector3 dMove = centro - v3NewPivot;    
    	// aNewVertices is the same array as m_aVertices, so the loop moves the stored vertices in
    	// place.
    	Vector3[] aNewVertices = m_aVertices;
    	// The local offset is turned into world space before the move so the transform makes up
    	// for the vertex shift exactly.
    	Vector3 v3LastV3 = transform.TransformPoint(centro) - transform.TransformPoint(v3NewPivot);
    	for (int i = 0; i < aNewVertices.Length; i++)
    	{
      		aNewVertices[i] -= dMove;
    	}
		
		// Update visible mesh and vertices
		m_aVertices = aNewVertices;
		// Update position
		transform.position += v3LastV3;
		
		//Update the size of the box collider.
    	BoxCollider oBoxC = (BoxCollider) GetComponent("BoxCollider");
		// An object without a BoxCollider has no collider size to adapt or record.
		if (oBoxC != null && m_bAdaptBoxCollider==true)
        {
      		oBoxC.size = GetBoundSizeFromVertices(m_aVertices);
        }
        else if (oBoxC != null)
        {
            if (m_bDiffInitialized == false)
            {
                // When the collider keeps its size, the gap between it and the mesh bounds is
                // recorded once, the first time only.
                Vector3 _originalSize = oBoxC.size;
                Vector3 _newSize = GetBoundSizeFromVertices(m_aVertices);
                m_v3DiffBox = _originalSize - _newSize;
                m_bDiffInitialized = true;
            }
        }

	}

	/// <summary>
	/// Updates the pivot.
	/// </summary>
	/// <param name='v3NewPivot'>
	/// V3 new pivot.
	/// </param>
	protected void UpdatePivot(Vector3 v3NewPivot, Vector3[] vVertices)
	{
    	// Calculate center of the rect
    	Vector3 centro = CalculateCenter(vVertices);
    
    	// Calculate amount of move for vertices
    	Vector3 dMove = centro - v3NewPivot;    
    	// vVertices is changed in place, so the caller's array (m_aVertsDraw) holds the centred
    	// vertices afterwards.
    	Vector3[] aNewVertices = vVertices;
    	Vector3 v3LastV3 = transform.TransformPoint(centro) - transform.TransformPoint(v3NewPivot);
    	for (int i = 0; i < aNewVertices.Length; i++)
    	{
      		aNewVertices[i] -= dMove;
    	}
		
		// Update visible mesh and vertices
		vVertices = aNewVertices;
		// Update position
		transform.position += v3LastV3;
		
		//Update the size of the box collider.
      BoxCollider oBoxC = (BoxCollider)GetComponent("BoxCollider");
      if (m_bAdaptBoxCollider == true && oBoxC != null)
      {
          oBoxC.size = GetBoundSizeFromVertices(vVertices);
      }
	}

  /// <summary>
  /// if scale by percent
  /// </summary>
  protected void ScaleByPercent()
  {
	  if (m_bScaleByPercent && m_fScalePercentY != 0 && m_fScalePercentX != 0)
	  {
      //First neccesary set the rotation of transform to zero. Else, when get the screenToWorld results will be incorrect
      float _rotation_z = transform.localRotation.eulerAngles.z;
      // The z rotation is cleared for the measurement and put back afterwards, since the screen
      // corners are measured in local space.
      transform.localRotation = Quaternion.Euler(new Vector3(transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, 0));
		  // Screen corners (0,0) and (width,height) at the object's depth give the full screen
		  // size in local units.
		  Vector3 _initialPoint = transform.InverseTransformPoint(GUICamera.camera.ScreenToWorldPoint(new Vector3(0, 0, GUICamera.camera.WorldToScreenPoint(transform.position).z)));
		  Vector3 _finalPoint = transform.InverseTransformPoint(GUICamera.camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, GUICamera.camera.WorldToScreenPoint(transform.position).z)));

		  float _width =  _finalPoint.x - _initialPoint.x;
		  // Height is end minus start, like the width, so it is positive when the local y axis
		  // points up on screen.
		  float _height = _finalPoint.y - _initialPoint.y;

		  // A percent of 0.5 on a 10 unit wide screen gives a 5 unit quad, with vertices at plus
		  // and minus 2.5.
		  float _newWidth = m_fScalePercentX * _width;
		  float _newHeight = m_fScalePercentY * _height;

		  // Writes indices 0 to 3 in the order CalculateCenter expects, so m_aVertices needs at
		  // least 4 entries.
		  m_aVertices[0] = new Vector3(-_newWidth / 2f, _newHeight / 2f, 0);
		  m_aVertices[1] = new Vector3(_newWidth / 2f, _newHeight / 2f, 0);
		  m_aVertices[2] = new Vector3(-_newWidth / 2f, -_newHeight / 2f, 0);
		  m_aVertices[3] = new Vector3(_newWidth / 2f, -_newHeight / 2f, 0);
		  //Restore the rotation
      transform.localRotation = Quaternion.Euler(new Vector3(transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, _rotation_z));
      UpdatePivot(Vector3.zero);
      UpdateMesh();
      // The flag is cleared so the scaling runs once until it is set again.
      m_bScaleByPercent = false;
	  }
  }
  #endregion

  //---------------------------------------//
  #region STRUCS
  //---------------------------------------//
  public class NativeResolution
  {
    private readonly Vector2 m_v2iPhone3Gs= new Vector2(320f, 480f);
    private readonly Vector2 m_v2iPhone4or4s = new Vector2(640f, 960f);
    private readonly Vector2 m_v2iPhone5 = new Vector2(640f, 1136f);
    private readonly Vector2 m_v2iPad1or2orMini = new Vector2(768f, 1024f);
    private readonly Vector2 m_v2iPad3or4 = new Vector2(1536f, 2048f);

    private eTypeResolution m_eTypeRes;
    public Vector2 m_v2DeviceRes;
    public Vector2 m_v2TextureRes;

    public eTypeResolution eTypeRes
    {
      get { return m_eTypeRes; }
      set
      {
        switch (value)
        {
          case eTypeResolution.NOTYPE:
            {
              m_eTypeRes = value;
              m_v2DeviceRes = Vector2.zero;
              // Only NOTYPE clears m_v2TextureRes; the other cases leave it as it was.
              m_v2TextureRes = Vector2.zero;
              break;
            }
          case eTypeResolution.IPHONE4OR4S:
            {
              m_eTypeRes = value;
              m_v2DeviceRes = m_v2iPhone4or4s;
              break;
            }
          case eTypeResolution.IPHONE3GS:
            {
              m_eTypeRes = value;
              m_v2DeviceRes = m_v2iPhone3Gs;
              break;
            }
          case eTypeResolution.IPHONE5:
            {
              m_eTypeRes = value;
              m_v2DeviceRes = m_v2iPhone5;
              break;
            }
          case eTypeResolution.IPAD1OR2ORMINI:
            {
              m_eTypeRes = value;
              m_v2DeviceRes = m_v2iPad1or2orMini;
              break;
            }
          case eTypeResolution.IPAD3OR4:
            {
              m_eTypeRes = value;
              m_v2DeviceRes = m_v2iPad3or4;
              break;
            }
          default:
            {
              Debug.LogError("Add the corresponding case for the new type and set it again!");
              // Only the local parameter is reset, so an unknown value leaves the stored type and
              // resolution unchanged.
              value = m_eTypeRes;
              break;
            }
        }
      }
    }
  }
  #endregion
  //---------------------------------------//
}
