//<PRIROLOR>
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Captures the motion preview as a square texture and can save the latest capture as a PNG.
/// </summary>
internal class SnapshotManager
{
	Texture2D _tex;
	private DateTime _timestamp;

	bool busy;

    public SnapshotManager()
    {
    }

	private const float LUVX = 0.004f; // Left cropping part percentage
	private const float LUVY = 0.085f; // Bottom cropping part percentage
	private const float LUVW = 0.620f; // Image width in percentage
	private const float LUVH = 0.905f; // Image height in percentage

	private const float HUVX = 0.004f; // X
	private const float HUVY = 0.055f; // Y
	private const float HUVW = 0.609f; // W
	private const float HUVH = 0.905f; // H

    internal Texture2D TakeSnapshot()
	{
		// A call made while a capture is in progress gets null instead of a texture.
		if (busy)
			return null;

		if (false == MotionSkeleton.isActive())
			return null;
		
		busy = true;

		// Take a snapshot
		Texture2D t = new Texture2D( MotionSkeleton
			.GetPreviewTexture().width, MotionSkeleton
			.GetPreviewTexture().height );

		// Get the texel array.
		t.SetPixels32( MotionSkeleton.GetTextureColor() );
		// Apply all SetPixel calls.
		t.Apply();

		var r = 0f;
		var w = 0f;
		
		// Only a 256×128 source uses the SD crop fractions; every other size uses the HD set.
		if( t.width == 256 && t.height == 128 ) // if it's SD
		{
			r = t.width * LUVX;
			w = t.width * LUVW;
		}
		else
		{
			r = t.width * HUVX;
			w = t.width * HUVW;
		}
		// Centers a height-wide square on the crop window. SD example: r = 1.024 and w = 158.72,
		// then r += 79.36 - 64 gives 16.384, so Offset = 16. t.height / 2 is integer division.
		r += w/2 - t.height / 2;

		int Offset = Mathf.FloorToInt(r);

		// Crop at the center
		Color[] colors = t.GetPixels(Offset, 0, t.height, t.height);

		// Reassign center cropped texture to tex
		_tex = new Texture2D(t.height, t.height);
		_tex.SetPixels(colors);
		_tex.Apply();

		// The timestamp names the file written by SaveLastSnapshot.
		_timestamp = DateTime.Now;

		busy = false;
		return _tex;
	}

	internal virtual void SaveLastSnapshot()
	{
		// Does nothing until a snapshot has been taken.
		if(_tex)
		{
			// Encode the pixels in to a PNG type byte array.
			byte[] image = _tex.EncodeToPNG();

			// Save the file.
			System.IO.File.WriteAllBytes(GetSavingPath(), image);
		}
	}

	protected virtual string GetSavingPath()
	{
		// The name depends only on capture time, so saving the same snapshot again overwrites one
		// file.
		return Application.persistentDataPath + "/" + _timestamp.Ticks.ToString() + ".png";
	}
}
//</PRIROLOR>
