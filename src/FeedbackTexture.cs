/*
 * Shows the preview texture from MotionSkeleton each frame. It uses a UITexture when the object
 * has one, and otherwise a per-object copy of TextureMaterial on its MeshRenderer. The visual is
 * hidden whenever no texture is returned. On click, when Stretchable is set and the debug manager
 * reports the fullscreen preview, it toggles between a screen-filling transform and the saved one.
 */
using UnityEngine;

public class FeedbackTexture : MonoBehaviour
{
    public Material   TextureMaterial;
    private bool DisplayTexture = true;

    public Vector2 TextureSize = new Vector2(0.608f,0.9f);
    public Vector2 TextureOffset = new Vector2(0.005f, 0.055f);

    public bool Stretchable = true;
    public Vector2 Dimensions = new Vector2(256, 192);

    private bool fullscreen = false;
    private Vector3 prevParentScale;
    private Vector3 localScale;
    private Vector3 localPosition;
    private Material feedbackMaterial;

    void Start()
    {
        DisplayTexture = true;

        gameObject.SetActive(DisplayTexture);
        UITexture a = GetComponent<UITexture>();
        
        if (a != null)
        {
            a.uvRect = new Rect(0.004f, 0.055f, 0.609f, 0.905f);
        }

        fullscreen = false;
    }

    public void Update()
    {
        UITexture visageTexture = GetComponent<UITexture>();
        if(!MotionSkeleton.isActive())
            return;
        Texture2D newTexture = MotionSkeleton.GetPreviewTexture();
        DisplayTexture = (newTexture != null);

        // Only the visual component is hidden, so Update keeps running and can show it again.
        if (visageTexture != null)
        {
            visageTexture.mainTexture = newTexture;
            visageTexture.enabled = DisplayTexture;
        }else
        {
            MeshRenderer a = GetComponent<MeshRenderer>();
            if (a != null)
            {
                // The copy is made once, so setting the texture, scale and offset leaves the
                // TextureMaterial asset itself unchanged.
                if (feedbackMaterial == null)
                    feedbackMaterial = new Material(TextureMaterial);
                a.sharedMaterial = feedbackMaterial;
                feedbackMaterial.mainTexture = newTexture;
                feedbackMaterial.SetTextureScale("_MainTex", TextureSize);
                feedbackMaterial.SetTextureOffset("_MainTex", TextureOffset);
                a.enabled = DisplayTexture;
            }
        }
    }

    public Vector2 GetMainGameViewSize()
    {
        return new Vector2((float)Screen.width, (float)Screen.height);
    }

    void OnEnable()
    {
    }

    void OnClick()
    {
		if (!Stretchable)
			return;
		// canClick becomes true only inside the debug manager callback; otherwise the click is
		// ignored.
		bool canClick = false;
		NullSafeExtensions.NullSafe<DebugMgr>(DebugMgr.Instance, d => { canClick = d.IsFullscreenPreviewDisplayed(); });
		if (!canClick)
            return;

		if (!fullscreen)
		{
			// The parent scale and this object's scale and position are saved before being
			// overwritten, so the second click can restore them.
			prevParentScale = gameObject.transform.parent.localScale;
			localScale = transform.localScale;
			localPosition = transform.localPosition;
			
			gameObject.transform.parent.localScale = new Vector3(1,1,1);

			Vector2 mainGameView = GetMainGameViewSize();
			
			// textureVisualDiff compares the screen aspect ratio with 4:3. On a 1920x1080 screen
			// it is 1.778 / 1.333 = 1.333, which gives a scale of (1365.3, 768, 1) and an x
			// position of -682.7.
			float textureVisualDiff = ((mainGameView.x / mainGameView.y) / (4.0f/3.0f));

			transform.localScale = new Vector3(mainGameView.x*768/mainGameView.y, 768, 1.0f);

           transform.localPosition = new Vector3(-textureVisualDiff * 512, 384, -6);

			fullscreen = true;
		}
		else
		{
			gameObject.transform.parent.localScale = prevParentScale;
			transform.localScale = localScale;
			transform.localPosition = localPosition;
			
			fullscreen = false;
		}
    }
}
