/*
 * Lets native code advance the boot sequence by forwarding to the EntryPoint component; returns
 * false when that object or component is absent.
 */
using UnityEngine;
using System.Reflection;

public class BootScene : MonoBehaviour {
	
	// Functions called by native plugins
	[Obfuscation(Exclude = true)]
	protected bool NotifyNextBootScene()
	{
		GameObject entryPoint = GameObject.Find("EntryPoint");
		if (entryPoint != null)
		{
			EntryPoint script = entryPoint.GetComponent<EntryPoint>();
			if (script != null)
			{
				script.OnNotifyNextBootScene();
				return true;
			}
		}

		return false;
	}

}
