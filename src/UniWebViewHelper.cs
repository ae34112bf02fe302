/*
 * Turns relative paths into file URLs under Android's bundled assets or Unity's persistent data
 * folder.
 */
using System.IO;

public class UniWebViewHelper
{
    public static string StreamingAssetURLForPath(string path)
    {
        // Path.Combine returns path unchanged when it is rooted, dropping this prefix.
        return Path.Combine("file:///android_asset/", path);
    }

    public static string PersistentDataURLForPath(string path)
    {
        return Path.Combine("file://" + UnityEngine.Application.persistentDataPath, path);
    }
}

[System.Serializable]
public class UniWebViewNativeResultPayload
{
    public string identifier;
    public string resultCode;
    public string data;
}
