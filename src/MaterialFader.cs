using UnityEngine;

/// <summary>
/// Copies materialColor to the material every frame so an animation can drive it; setting destroy
/// removes the object.
/// </summary>
public class MaterialFader : MonoBehaviour
{
	public Color materialColor;
	public Material materialInstance;
	public bool destroy;
	// Start is called before the first frame update
	void Start()
	{
		// Reading .material gives this renderer its own instance, so color changes do not affect
		// other objects.
		materialInstance = gameObject.GetComponent<MeshRenderer>().material;
	}

	// Update is called once per frame
	void Update()
    {
	    materialInstance.color = materialColor;
	    if (destroy)
	    {
		    Destroy(gameObject);
	    }
	}
}
