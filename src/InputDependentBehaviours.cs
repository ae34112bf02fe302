/*
 * In Awake, enables each listed script only if the current input type is in targetInputs and
 * disables it otherwise; later input changes do not update them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class InputDependentBehaviours : MonoBehaviour
{
    public List<EInputType> targetInputs;
    public MonoBehaviour[] scriptsToHandle;

    private void Awake()
    {
        foreach(MonoBehaviour currentScript in scriptsToHandle)
        {
           EInputType currentInputType = Singleton<JalleTix>.Instance.InputManager.CurrentInputType;
           if(targetInputs.Contains(currentInputType))
           {
                currentScript.enabled = true;
           }
           else
           {
                currentScript.enabled = false;
           }
        }
    }
}
