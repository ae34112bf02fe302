/*
 * Cycles a UITexture through a list of textures at a fixed interval using unscaled time, so it
 * keeps playing while timeScale is zero. It restarts from the first frame each time the component
 * is enabled.
 */
using UnityEngine;

class MultiFrameAnimation : MonoBehaviour
{
	public UITexture baseTexture;

	public float timeBetweenFrame=1f;

	public Texture[] ordonedTextures;

	public int textsize;

	private	bool enable = false;
	private	float timer = 0.0f;
	private	int currentIndex;

	private void OnEnable()
	{
		// A textsize of 0 takes the widget's current width on the first enable and keeps it for
		// later frames.
		if(textsize == 0){
			textsize = (int)baseTexture.localSize.x;
		}
		timer = timeBetweenFrame;
		enable = true;
		currentIndex =0;
		SetFrame(ordonedTextures[currentIndex]);
	}

	private void OnDisable()
	{
		enable = false;
	}
	private void Update()
	{
		if(enable){
			timer -= Time.unscaledDeltaTime;
			if(timer <= 0f){
				timer = timeBetweenFrame;
				NextFrame();
			}
		}
	}

	private void SetFrame(Texture texture)
	{
		baseTexture.mainTexture = texture;
		// Pixel-perfect sizing with a free aspect gives the texture's own shape. Setting the width
		// with width-based aspect then scales the height to match: a 200x100 texture with textsize
		// 50 ends at 50x25.
		baseTexture.keepAspectRatio = UIWidget.AspectRatioSource.Free;
		baseTexture.MakePixelPerfect();
		baseTexture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
		baseTexture.width=textsize;
	}
	
	private void NextFrame()
	{
		currentIndex += 1;
		if(currentIndex >= ordonedTextures.Length)
		{
			currentIndex =0;
		}
		SetFrame(ordonedTextures[currentIndex]);
	}
}
