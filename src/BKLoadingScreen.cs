#if UNITY_EDITOR
#define ENABLE_DEBUG_UI
#endif

using UnityEngine;


internal class LoadingData
{
    internal string levelToLoad = string.Empty;
    internal string context = string.Empty;
    internal bool needsTuto;

    public LoadingData(string a_LevelToLoad = "", string a_context = "")
    {
        levelToLoad = a_LevelToLoad;
        context = a_context;
    }
}

[System.Reflection.ObfuscationAttribute(Exclude = true)]
internal class BKLoadingScreen : MonoBehaviour
{
    internal static LoadingData data;

    //********************************************
    #region BaseMethods
    protected virtual void Awake()
    {
        DontDestroyOnLoad(this);
        Singleton<JalleTix>.Instance.UIManager.RegisterLoadingScreen(this);
    }
    protected virtual void OnDestroy()
    {
        Resources.UnloadUnusedAssets();
        Singleton<JalleTix>.Instance.UIManager.UnregisterLoadingScreen();
    }
    #endregion
    internal virtual void OnLoadingComplete()
    {
        GameObject.Destroy(gameObject);
    }
}
