using UnityEngine;
/// <summary>
/// Shows the MotionSkeleton preview texture on whichever of UITexture, MeshRenderer or
/// SkinnedMeshRenderer is attached, tried in that order.
/// </summary>
public class FeedbackTextureMesh : MonoBehaviour
{
    private Material TextureMaterial ;

    bool DisplayTexture = true;

    Vector2 TextureSize = new Vector2(0.608f, 0.9f);
    Vector2 TextureOffset = new Vector2(0.005f, 0.055f);

    // Use this for initialization
    void Start()
    {
        DisplayTexture = true;
        gameObject.SetActive(DisplayTexture);
        UpdateTexture(MotionSkeleton.GetPreviewTexture());
    }

    void OnDestroy()
    {
    }

    void OnPreviewTextureChanged(Texture2D texPreview)
    {
        UpdateTexture (texPreview);
    }

	public void UpdateTexture(Texture2D CameraTexture){
        // Does nothing while MotionSkeleton is inactive, so the GameObject keeps its current
        // active state.
        if (MotionSkeleton.isActive())
        {
            UITexture uiTexture = GetComponent<UITexture>();

            if (CameraTexture != null)
            {
                if (uiTexture != null)
                {
                    uiTexture.mainTexture = CameraTexture;
                    // The UITexture path uses this fixed uvRect. SetTextureSizeAndOffset does not
                    // affect it.
                    uiTexture.uvRect = new Rect(0.004f, 0.085f, 0.609f, 0.905f);
                }
                else
                {
                    MeshRenderer render = GetComponent<MeshRenderer>();
                    if (render != null)
                    {
                        render.material.mainTexture = CameraTexture;
                        // Kept so that later SetTextureSizeAndOffset calls update this renderer's
                        // own material instance.
                        TextureMaterial = render.material;
                        render.material.SetTextureScale("_MainTex", TextureSize);
                        render.material.SetTextureOffset("_MainTex", TextureOffset);
                    }
                    else
                    {
                        SkinnedMeshRenderer skr = GetComponent<SkinnedMeshRenderer>();
                        if (skr != null)
                        {
                            skr.material.mainTexture = CameraTexture;
                            TextureMaterial = skr.material;
                            skr.material.SetTextureScale("_MainTex", TextureSize);
                            skr.material.SetTextureOffset("_MainTex", TextureOffset);
                        }
                    }
                }

                DisplayTexture = true;
            }
            else
            {
                // A null texture hides the whole GameObject.
                DisplayTexture = false;
            }

            gameObject.SetActive(DisplayTexture);
        }
	}

    public void SetTextureSizeAndOffset(Vector2 _TextureSize, Vector2 _TextureOffset)
    {
       
        TextureSize = _TextureSize;
        TextureOffset = _TextureOffset;

        // Before a renderer material has been captured, the values are only stored. They take
        // effect on the next UpdateTexture.
        if (TextureMaterial != null)
        {
            TextureMaterial.SetTextureScale("_MainTex", TextureSize);
            TextureMaterial.SetTextureOffset("_MainTex", TextureOffset);
        }
    }

}
