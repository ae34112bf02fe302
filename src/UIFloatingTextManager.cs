/*
 * Spawns screen-space floating texts on its UIPanel and tracks them by integer id. Each Display
 * overload picks a prefab from the current configuration, the override if set and otherwise the
 * default. World positions are first converted to viewport coordinates with a camera. The viewport
 * overload then instantiates the prefab, parents it to the panel and returns its id. Entries leave
 * the dictionary when a text fires UIFloatingTextDestroyed, or through ClearFloatingTexts and
 * DeleteSpecificFT. Awake must run before any display call, because it fetches the panel and
 * subscribes to the event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal class UIFloatingTextManager : MonoBehaviour
{

	internal UIFloatingTextConfiguration CurrentConf
	{
		get
		{
			if (this.customConfiguration != null)
			{
				return this.customConfiguration;
			}
			return this.defaultConfiguration;
		}
	}

	private void Awake()
	{
		this._panel = base.GetComponent<UIPanel>();
		this.RegisterForEvents();
	}

	private void OnDestroy()
	{
		this.UnregisterForEvents();
	}

	/// <summary>
	/// The first configuration to register stays the default, and each later one replaces the
	/// override.
	/// </summary>
	internal void RegisterConfiguration(UIFloatingTextConfiguration a_conf)
	{
		if (this.defaultConfiguration == null)
		{
			this.defaultConfiguration = a_conf;
			return;
		}
		this.customConfiguration = a_conf;
	}

	internal void RemoveCustomConfiguration()
	{
		this.customConfiguration = null;
	}

	private void RegisterForEvents()
	{
		JalleTix.Instance.EventManager.RegisterForEvent(BKEventType.UIFloatingTextDestroyed, new BKEventManager.BKEventCallback(this.OnFloatingTextDestroyed));
	}

	private void UnregisterForEvents()
	{
		JalleTix.Instance.EventManager.UnregisterForEvent(BKEventType.UIFloatingTextDestroyed, new BKEventManager.BKEventCallback(this.OnFloatingTextDestroyed));
	}

	/// <summary>
	/// The id is checked first, so events from texts already removed by DeleteSpecificFT or
	/// ClearFloatingTexts change nothing.
	/// </summary>
	internal void OnFloatingTextDestroyed(BKEventParameter a_args)
	{
		UIFloatingText uifloatingText = a_args.sender as UIFloatingText;
		if (this._floatingTexts.ContainsKey(uifloatingText.id))
		{
			this._floatingTexts.Remove(uifloatingText.id);
		}
	}

	internal int DisplayGoodText(string a_text, Vector3 a_worldPosition)
	{
		return this.DisplayText(a_text, a_worldPosition, this.CurrentConf.goodPrefab);
	}

	internal int DisplayGoodText(string a_text, Vector3 a_worldPosition, Camera a_camera)
	{
		return this.DisplayText(a_text, a_worldPosition, this.CurrentConf.goodPrefab, a_camera);
	}

	internal int DisplayGoodText(string a_text, Vector2 a_viewportPos)
	{
		return this.DisplayText(a_text, a_viewportPos, this.CurrentConf.goodPrefab);
	}

	internal int DisplayBadText(string a_text, Vector3 a_worldPosition)
	{
		return this.DisplayText(a_text, a_worldPosition, this.CurrentConf.badPrefab);
	}

	internal int DisplayBadText(string a_text, Vector3 a_worldPosition, Camera a_camera)
	{
		return this.DisplayText(a_text, a_worldPosition, this.CurrentConf.badPrefab, a_camera);
	}

	internal int DisplayBadText(string a_text, Vector2 a_viewportPos)
	{
		return this.DisplayText(a_text, a_viewportPos, this.CurrentConf.badPrefab);
	}

	internal int DisplayText(string a_text, Vector3 a_worldPosition)
	{
		return this.DisplayText(a_text, a_worldPosition, this.CurrentConf.defaultPrefab);
	}

	internal int DisplayText(string a_text, Vector2 a_viewportPos)
	{
		return this.DisplayText(a_text, a_viewportPos, this.CurrentConf.defaultPrefab);
	}

	internal int DisplayText(string a_text, Vector3 a_worldPosition, GameObject a_prefab)
	{
		return this.DisplayText(a_text, a_worldPosition, a_prefab, Camera.main);
	}

	/// <summary>
	/// Returns -1 without spawning when the camera is null or destroyed. The Camera.main overload
	/// above hits this case when no camera is tagged MainCamera.
	/// </summary>
	internal int DisplayText(string a_text, Vector3 a_worldPosition, GameObject a_prefab, Camera a_camera)
	{
		if (a_camera)
		{
			Vector3 vector = a_camera.WorldToViewportPoint(a_worldPosition);
			Vector2 a_viewportPos = new Vector2(vector.x, vector.y);
			return this.DisplayText(a_text, a_viewportPos, a_prefab);
		}
		return -1;
	}

	/// <summary>
	/// Returns -1 only when there is no prefab. Otherwise an id is consumed even when the prefab
	/// lacks a UIFloatingText; in that case the instance is created but not parented or tracked.
	/// </summary>
	internal int DisplayText(string a_text, Vector2 a_viewportPosition, GameObject a_prefab)
	{
		if (a_prefab == null)
		{
			return -1;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(a_prefab);
		UIFloatingText component = gameObject.GetComponent<UIFloatingText>();
		int currentIndex = this._currentIndex;
		if (component)
		{
			this._panel.AddWidget(component.widget);
			component.transform.parent = this._panel.transform;
			this._floatingTexts.Add(currentIndex, component);
			// Panel size comes from opposite corners 0 and 2. Viewport (0,0) to (1,1) maps onto
			// that rectangle centered on the origin, so a 1920x1080 panel puts viewport (0.75,
			// 0.5) at local (480, 0).
			float panelWidth = Mathf.Abs(this._panel.localCorners[0].x - this._panel.localCorners[2].x);
			float panelHeight = Mathf.Abs(this._panel.localCorners[0].y - this._panel.localCorners[2].y);
			Vector3 localPosition = new Vector3(panelWidth * a_viewportPosition.x - panelWidth / 2f, panelHeight * a_viewportPosition.y - panelHeight / 2f, 0f);
			component.transform.localPosition = localPosition;
			// Re-parenting keeps the world scale, so the local scale is set back to the prefab's.
			component.transform.localScale = a_prefab.transform.localScale;
			component.SetData(a_text, currentIndex, this._panel);
		}
		this._panel.SetDirty();
		// Ids only increase, and nothing here resets the counter, so an id is never handed out
		// twice.
		this._currentIndex++;
		return currentIndex;
	}

	/// <summary>
	/// Widgets are removed from the panel before destruction. The deferred OnDestroy events then
	/// find an empty dictionary.
	/// </summary>
	internal void ClearFloatingTexts()
	{
		foreach (KeyValuePair<int, UIFloatingText> keyValuePair in this._floatingTexts)
		{
			this._panel.RemoveWidget(this._floatingTexts[keyValuePair.Key].widget);
			UnityEngine.Object.Destroy(keyValuePair.Value.gameObject);
		}
		this._floatingTexts.Clear();
	}

	/// <summary>
	/// An unknown id does nothing, for example one whose text already expired on its own.
	/// </summary>
	internal void DeleteSpecificFT(int a_id)
	{
		if (this._floatingTexts.ContainsKey(a_id))
		{
			this._panel.RemoveWidget(this._floatingTexts[a_id].widget);
			UnityEngine.Object.Destroy(this._floatingTexts[a_id].gameObject);
			this._floatingTexts.Remove(a_id);
		}
	}

	internal UIFloatingTextConfiguration defaultConfiguration;

	internal UIFloatingTextConfiguration customConfiguration;

	protected int _currentIndex;

	protected Dictionary<int, UIFloatingText> _floatingTexts = new Dictionary<int, UIFloatingText>();

	protected UIPanel _panel;
}
