/*
 * Blends a watermark texture into a background texture at one of five anchor positions. The
 * background's pixels are changed in place and the same object is returned.
 */
using UnityEngine;

public abstract class Texture2DTools
{
	#region interface
	public enum EWatermarkAnchor
	{		
		bottomLeft,
		bottomRigh,
		center,
		topLeft,
		topRigh
	}
	#endregion
	#region implementation
	public static Texture2D concateTexture2D(Texture2D background, Texture2D watermark, EWatermarkAnchor anchor = EWatermarkAnchor.bottomRigh , int marginTop=5,  int marginLeft=5,  int marginRigh=5,  int marginBottom=5)
	{
		if(background!=null && watermark!=null)
		{
			// Every enum value has its own case below, so this default is always replaced.
			int startX = background.width-watermark.width;
			int startY = 0;

			switch(anchor)
			{
			case EWatermarkAnchor.topLeft:
				startX = marginLeft;
				// GetPixel counts rows from the bottom, so top anchors subtract from the height.
				// For example, a 512-high background, a 64-high mark and a margin of 5 give startY
				// = 443.
				startY = background.height - (watermark.height+marginTop);
				break;
			case EWatermarkAnchor.topRigh:
				startX = background.width - (watermark.width+marginRigh);
				startY = background.height - (watermark.height+marginTop);
				break;
			case EWatermarkAnchor.center:
				// Integer division; odd sizes round down by up to one pixel.
				startX = (background.width/2) - (watermark.width/2);
				startY = (background.height/2) - (watermark.height/2);
				break;
			case EWatermarkAnchor.bottomLeft:
				startX = marginLeft;
				startY = marginBottom;
				break;
			case EWatermarkAnchor.bottomRigh:
				startX = background.width-(watermark.width+marginRigh);
				startY = marginBottom;
				break;
			}
			for(int x =0;x<watermark.width;x++)
				for(int y = 0; y<watermark.height;y++)
				{
	
					Color bgColor = background.GetPixel(x+startX, y+startY);
					Color wmColor = watermark.GetPixel(x, y);


	
					// The blend weight is the watermark's alpha: 1 gives the watermark color, 0
					// keeps the background.
					Color final_color = Color.Lerp(bgColor, wmColor, wmColor.a/1.0f);

					background.SetPixel(x+startX, y+startY, final_color);
				}
			// Apply pushes the SetPixel changes to the texture; the background must be readable
			// for GetPixel and SetPixel to work.
			background.Apply();
			return background;
		}else{
			// If either texture is null, the method logs an error and returns null.
			Debug.LogError("background or watermark is null");
		return null;
		}
	}
	#endregion
}
