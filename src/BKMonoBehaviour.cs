/*
 * Coordinates start-up among all subclasses. Each component runs its Load coroutine, then waits
 * until every component that asked for a sub-scene load has finished loading. Only then does it
 * run PostLoadStart and fire the loading-complete event. The counters are static, so all instances
 * share them.
 */
using UnityEngine;
using System.Collections;

public abstract class BKMonoBehaviour : MonoBehaviour
{
	/// <summary>
	/// Global count of components that still have a pending sub-scene load.
	/// </summary>
	private static int NbSubScenesLoaded = 0;
	private bool bRequiresSubSceneLoad;

	/// <summary>
	/// Number of components whose Start has begun but not yet finished. IsReady is true only when
	/// this count is zero.
	/// </summary>
	private static int _isReady = 0; 
	public static bool IsReady
	{
		get { return (_isReady == 0); }
	}

	/// <summary>
	/// Must be called before Start finishes Load, for example in Awake, PreLoadStart or Load, so
	/// that the wait loop counts this component.
	/// </summary>
	protected void RequiresSubSceneLoad()
	{
		NbSubScenesLoaded++;
		bRequiresSubSceneLoad = true;
	}

	protected virtual IEnumerator Start()
	{
		_isReady++;
		
		PreLoadStart();
		
		yield return StartCoroutine(Load());
					
		// Each Start decrements the shared counter at most once.
		if(bRequiresSubSceneLoad)
		{
			NbSubScenesLoaded--;
		}
		
		// This waits on every component, not just this one, so PostLoadStart runs only after all
		// requested loads have finished.
		while(NbSubScenesLoaded != 0) //wait for all subscenes to be loaded
		{
			yield return null;
		}
		
		PostLoadStart();
		
		_isReady--;
		// The event fires once for each component that completes Start.
		Singleton<JalleTix>.Instance.EventManager.FireEvent(BKEventType.GMLoadingComplete);
	}
	
	protected virtual IEnumerator Load()
	{ yield break; }
	
	protected virtual void PreLoadStart()
	{}
	
	protected virtual void PostLoadStart()
	{}
}
