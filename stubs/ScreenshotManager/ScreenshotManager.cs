// Stand-in for the screenshot plug-in's ScreenshotManager.SaveImage, which stores an image in the
// device gallery. Here the gallery is the folder persistentDataPath/<albumName>, which the game's
// own GalleryPanel reads. The image is encoded as PNG, the only encoding the engine stand-in has,
// whatever file type is asked, and the file is named <fileName>_<n>.png with the first free n.
using System.IO;
using UnityEngine;

public static partial class ScreenshotManager
{
    public static void SaveImage(Texture2D texture, string fileName, string albumName, string fileType)
    {
        string folder = Path.Combine(Application.persistentDataPath, albumName);
        Directory.CreateDirectory(folder);
        int n = 0;
        string path;
        do
        {
            path = Path.Combine(folder, fileName + "_" + n.ToString("D4") + ".png");
            n++;
        }
        while (File.Exists(path));
        File.WriteAllBytes(path, texture.EncodeToPNG());
        Debug.Log("[Screenshot] saved " + path);
    }
}
