using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.XPath;
using UnityEngine;

/// <summary>
/// Tracks one active scene camera. Cameras tagged GUICamera or MsgBoxCamera are left out of the
/// switching.
/// </summary>
class BKCameraManager : Singleton<BKCameraManager>
{
    //properties
    //private
    private Camera _Camera = null;

    //constructor
    public BKCameraManager()
    {
    }

    //properties
    private Camera currentCamera { get { return _Camera; } set { _Camera = value; } }
    public string currentCamName { get { return (currentCamera == null) ? "None" : currentCamera.name; }  }

    public void PostLoad()
    {
        // Taken before the loop, since Camera.main no longer returns a camera once it is disabled.
        currentCamera = Camera.main;
        foreach (Camera cam in Camera.allCameras)
        {
            if (cam.tag != "GUICamera" && cam.tag != "MsgBoxCamera")
            {
                cam.enabled = false;
            }
        }

        // Requires a camera tagged MainCamera. The loop above turned it off along with every other
        // non-GUI camera.
        currentCamera.enabled = true;
    }

    public void Pause()
    {
        if (null != currentCamera)
        {
            Animation anim = currentCamera.GetComponent<Animation>();
            if (null != anim)
            {
                // Freezes the clip at its current time instead of stopping it, so Resume continues
                // from the same frame.
                anim.GetComponent<Animation>()[anim.clip.name].speed = 0;
            }
        }
    }

    public void Resume()
    {
        if (null != currentCamera)
        {
            Animation anim = currentCamera.GetComponent<Animation>();
            if (null != anim)
            {
                anim.GetComponent<Animation>()[anim.clip.name].speed = 1;
            }
        }
    }

    public void SwitchCamera(string camName, Action onAnimDone)
    {
        // If the camera is not found, onAnimDone runs at once. If the new camera has no Animation,
        // it is also invoked at once.
        if (SwitchCamera(camName))
        {
            Animation anim = currentCamera.GetComponent<Animation>();

            if (null != anim)
            {
                //force it to play once so it doesn't loop
                anim.clip.wrapMode = WrapMode.Once;

                //enable the coroutine
                Singleton<JalleTix>.Instance.GetScheduler().StartCoroutine(WaitAnimEnd(anim, onAnimDone));
            }
            else
            {
                onAnimDone();
            }
        }
        else
        {
            onAnimDone();
        }
    }

    public bool SwitchCamera(string camName)
    {
        return SwitchCamera(camName, true);
    }

    //Full method
    public bool SwitchCamera(string camName, bool playAnim)
    {
        GameObject obj = GameObject.Find(camName);
        if (null != obj)
        {
            // Stays true when the requested camera is already current. The clip is then not
            // restarted and only its speed changes.
            bool bFirstTimeEnable = true;
            // Assumes PostLoad has set currentCamera, since the old camera is disabled
            // unconditionally.
            if (currentCamera != obj.GetComponent<Camera>())
            {
                bFirstTimeEnable = false;
                //first disable the old one IF it is not the new one
                currentCamera.enabled = false;
                Camera newCam = obj.GetComponent<Camera>();
                //then set the new one
                currentCamera = newCam;
            }
            currentCamera.enabled = true;

            Animation anim = currentCamera.GetComponent<Animation>();

            if (null != anim)
            {
                if (!bFirstTimeEnable)
                { //The Animation clip it is not is not really in the required state
                    anim.Play();

                    //NOTE this is a Unity fix.  If you try setting it to 0, Unity says the animation is either NOT playing or DONE playing and 
                    //the Camera will NOT switch to the first position before the animation started.
                    if ( !playAnim )
                    {
                        anim.GetComponent<Animation>()[anim.clip.name].time = 0.01f;
                    }
                    else
                    {
                        anim.GetComponent<Animation>()[anim.clip.name].time = 0;
                    }

                    //NOTE: seems like anim.Play() resets the speed to 1, So we need this to be after the Play !
                }
                if ( !playAnim )
                {
                    anim.GetComponent<Animation>()[anim.clip.name].speed = 0;
                }
                else
                {
                    anim.GetComponent<Animation>()[anim.clip.name].speed = 1;
                }
            }
            return true;
        }
        return false;
    }

    private IEnumerator WaitAnimEnd(Animation anim, Action onAnimDone)
    {
        // Polls once per frame. A destroyed Animation compares equal to null in Unity, which also
        // ends the wait.
        while (null != anim && anim.isPlaying)
        {
            yield return null;
        }
        onAnimDone();
    }

}
