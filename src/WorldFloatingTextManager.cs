/*
 * Spawns floating text objects in the world from the current configuration's prefabs and tracks
 * them by an increasing integer id. The good, bad and default overloads only pick a prefab and a
 * camera, then hand off to one core method that parents, places, faces and stores the object.
 * Entries leave the tracking dictionary only in OnFloatingTextDestroyed, which is registered in
 * Awake and unregistered in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;

[Obfuscation(Exclude = true)]
internal class WorldFloatingTextManager : MonoBehaviour
{
    internal WorldFloatingTextConfiguration defaultConfiguration;
    internal WorldFloatingTextConfiguration customConfiguration;

    protected Dictionary<int, WorldFloatingText> _floatingTexts = new Dictionary<int, WorldFloatingText>();
    protected int _currentIndex;

    /// <summary>
    /// A custom configuration overrides the default while it is set. RemoveCustomConfiguration
    /// falls back to the default.
    /// </summary>
    internal WorldFloatingTextConfiguration CurrentConf
    {
        get
        {
            if (customConfiguration != null)
            {
                return customConfiguration;
            }
            return defaultConfiguration;
        }
    }

    void Awake()
    {
        RegisterForEvents();
    }

    void OnDestroy()
    {
        UnregisterForEvents();
    }

    /// <summary>
    /// The first configuration registered becomes the default. Every later one replaces the custom
    /// configuration and so takes over CurrentConf.
    /// </summary>
    internal void RegisterConfiguration(WorldFloatingTextConfiguration a_conf)
    {
        if(defaultConfiguration == null)
        {
            defaultConfiguration = a_conf;
        }
        else
        {
            customConfiguration = a_conf;
        }
    }

    internal void RemoveCustomConfiguration()
    {
        customConfiguration = null;
    }

    void RegisterForEvents()
    {
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.WorldFloatingTextDetroyed, OnFloatingTextDestroyed);
    }

    void UnregisterForEvents()
    {
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent(BKEventType.WorldFloatingTextDetroyed, OnFloatingTextDestroyed);
    }

    internal void OnFloatingTextDestroyed(BKEventParameter a_args)
    {
        WorldFloatingText ft = a_args.sender as WorldFloatingText;
        if(_floatingTexts.ContainsKey(ft.id))
        {
            _floatingTexts.Remove(ft.id);
        }
    }

    internal int DisplayGoodText(string a_text, Vector3 a_position, bool a_shouldUpdateRotation = false)
    {
        return DisplayText(a_text, a_position, CurrentConf.goodPrefab,Camera.main, a_shouldUpdateRotation);
    }

    internal int DisplayGoodText(string a_text, Vector3 a_position, Camera a_camera, bool a_shouldUpdateRotation = false)
    {
        return DisplayText(a_text, a_position, CurrentConf.goodPrefab, a_camera, a_shouldUpdateRotation);
    }

    internal int DisplayBadText(string a_text, Vector3 a_position, bool a_shouldUpdateRotation = false)
    {
        return DisplayText(a_text, a_position, CurrentConf.badPrefab, Camera.main, a_shouldUpdateRotation);
    }

    internal int DisplayBadText(string a_text, Vector3 a_position, Camera a_camera, bool a_shouldUpdateRotation = false)
    {
        return DisplayText(a_text, a_position, CurrentConf.badPrefab, a_camera, a_shouldUpdateRotation);
    }
    
    internal int DisplayText(string a_text, Vector3 a_position, bool a_shouldUpdateRotation = false)
    {
        return DisplayText(a_text, a_position, CurrentConf.defaultPrefab, Camera.main, a_shouldUpdateRotation);
    }

    internal int DisplayText(string a_text, Vector3 a_position, Camera a_camera, bool a_shouldUpdateRotation = false)
    {
        return DisplayText(a_text, a_position, CurrentConf.defaultPrefab, a_camera, a_shouldUpdateRotation);
    }

    /// <summary>
    /// With only text and position, C# picks this overload over those with an optional flag, so the
    /// caller gets the GameObject and no id.
    /// </summary>
    internal GameObject DisplayText(string a_text, Vector3 a_position)
    {
        return DisplayText(a_text, a_position, CurrentConf.defaultPrefab);
    }
    
    internal int DisplayText(string a_text, Vector3 a_position, GameObject a_prefab, bool a_shouldUpdateRotation)
    {
        return DisplayText(a_text,a_position, a_prefab,Camera.main, a_shouldUpdateRotation);
    }

    internal int DisplayText(string a_text, Vector3 a_position, GameObject a_prefab, Camera a_cameraToLookAt, bool a_shouldUpdateRotation = false)
    {
        // Returns -1 and creates nothing when the prefab or camera is missing, for example when
        // Camera.main finds no main camera.
        if (a_prefab == null)
        {
            return -1;
        }
        if (a_cameraToLookAt == null) {
            return -1;
        }
        GameObject go = (GameObject)GameObject.Instantiate(a_prefab);
        go.transform.parent = CurrentConf.parentGO.transform;
        go.transform.position = a_position;

        WorldFloatingText ft = go.GetComponent<WorldFloatingText>();
        // The id is used up even when the prefab has no WorldFloatingText, so that id is returned
        // but never tracked.
        int currentId = _currentIndex;
        if (ft)
        {
            _floatingTexts.Add(currentId, ft);
            // The camera reaches the text only when it should keep turning. Otherwise the text
            // gets null, and only the facing set below applies.
            ft.SetData(a_text, currentId, a_shouldUpdateRotation ? a_cameraToLookAt : null);
            ft.transform.LookAt(a_cameraToLookAt.transform.position);
            Quaternion rot = ft.transform.rotation;
            // Multiplying on the right turns 180 degrees about the object's own up axis, so after
            // LookAt its forward axis points away from the camera.
            rot *= Quaternion.AngleAxis(180, Vector3.up);
            ft.transform.rotation = rot;
        }
        
        _currentIndex++;
        return currentId;
    }

    internal GameObject DisplayText(string a_text, Vector3 a_position, GameObject a_prefab)
    {
        if (a_prefab == null)
        {
            return null;
        }
        GameObject go = (GameObject)GameObject.Instantiate(a_prefab);
        go.transform.parent = CurrentConf.parentGO.transform;
        go.transform.position = a_position;

        WorldFloatingText ft = go.GetComponent<WorldFloatingText>();
        if (ft)
        {
            // Gets id -1 and no camera and is never tracked, so ClearFloatingTexts and
            // DeleteSpecificFT never reach it.
            ft.SetData(a_text, -1, null);
        }

        return go;
    }


    /// <summary>
    /// Destroys each tracked object but leaves the dictionary unchanged.
    /// </summary>
    internal void ClearFloatingTexts()
    {
        foreach(KeyValuePair<int, WorldFloatingText> ft in _floatingTexts)
        {
            GameObject.Destroy(ft.Value.gameObject);
        }
    }

    /// <summary>
    /// Unknown ids are ignored. Like ClearFloatingTexts, this does not remove the entry itself.
    /// </summary>
    internal void DeleteSpecificFT(int a_id)
    {
        if (_floatingTexts.ContainsKey(a_id))
            GameObject.Destroy(_floatingTexts[a_id].gameObject);
    }
}
