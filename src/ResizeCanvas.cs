/*
 * Scales this object's local scale so its rendered bounds match the screen seen by the
 * orthographic camera named "Main Camera". Start can resize once and then records the resulting
 * local scale, which Reset restores. Resize computes separate width and height factors and adjusts
 * them according to the ScaleMode.
 */
using UnityEngine;


public class ResizeCanvas : MonoBehaviour {

	
	Vector3 _originalScale;
	public bool		ResizeOnStart = true;
	
	
	public Vector2 Offset = new Vector2(0.015f, 0.015f);	// added to scale - control surface proportion to screen
	
	// Use this for initialization
	void Start () {
		if(ResizeOnStart)
		{
			Resize();
		}
		// Recorded after the optional resize, so Reset returns to the resized scale rather than
		// the scale set in the scene.
		_originalScale = gameObject.transform.localScale;
	}
	
	public void Resize()
	{
		Resize(ScaleMode.StretchToFill);
	}
	
	public void Resize(ScaleMode scaleMethod)
	{
    	GameObject aCam = GameObject.Find("Main Camera");
    	if (aCam == null)
    	{
    		Debug.LogError("Can't find UICamera!");
    		return;
    	}
		Camera theCamera = aCam.GetComponent<Camera>();
        // World units per screen pixel, since orthographicSize is half the view height; e.g. size
        // 5 on a 1000-pixel-high camera gives 0.01.
        float worldScreenHeight = theCamera.orthographicSize * 2f / theCamera.pixelHeight;
        
        Debug.Log("MeshFilter:" + gameObject.GetComponent<MeshFilter>().renderer.bounds.size);
        var spriteWidthStart = gameObject.GetComponent<MeshFilter>().renderer.bounds.size.x * gameObject.transform.localScale.x;
        var spriteHeightStart = gameObject.GetComponent<MeshFilter>().renderer.bounds.size.y * gameObject.transform.localScale.y;
        
        // Factor applied to the current x scale; e.g. 0.01 × 800 pixels / start width 4 gives 2.
        var widthScale = worldScreenHeight * Screen.width / spriteWidthStart;	// same on both sides.
        var heightScale = worldScreenHeight * Screen.height / spriteHeightStart;	
        
        switch (scaleMethod) 
        {
		case ScaleMode.ScaleAndCrop:
       		// ScaleAndCrop raises the smaller factor to the larger, keeping proportions; once the
       		// first branch runs the factors are equal, so the second cannot fire.
       		if(widthScale > heightScale)
        	{
        	   	heightScale = widthScale;
			}
			if(heightScale > widthScale)
			{
				widthScale = heightScale;	// same for both	
			}
			break;
		case ScaleMode.ScaleToFit:
			//don't let it get smaller than base scale:
			widthScale = widthScale> 1?widthScale:1f;
			heightScale = heightScale >1? heightScale:1f;
			break;
		case ScaleMode.StretchToFill:
			break;
			
		default:
			break;
		}
        
        // The factors multiply the current local scale, so calling Resize twice compounds; Offset
        // is added after scaling.
        gameObject.transform.localScale = new Vector3(((widthScale) * gameObject.transform.localScale.x) + Offset.x,
	                                              (heightScale * gameObject.transform.localScale.y) + Offset.y,
	                                              gameObject.transform.localScale.z);
    }
    
    public void Reset()
    {
    	gameObject.transform.localScale = _originalScale;
    }
}
