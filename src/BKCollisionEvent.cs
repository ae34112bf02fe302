/*
 * Makes this object's collider act like a button: trigger and collision callbacks call OnClick.
 * One flag per phase chooses whether enter, stay or exit fires it.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class BKCollisionEvent : BKAEventButton
{
    public bool triggerOnEnter = true;
    /// <summary>
    /// Stay events come every physics step while contact lasts, so OnClick can repeat.
    /// </summary>
    public bool triggerOnStay;
    public bool triggerOnExit;

    void OnTriggerEnter( Collider a_other )
    {
        if(triggerOnEnter)
            OnClick();
    }

    void OnTriggerStay( Collider a_other )
    {
        if(triggerOnStay)
            OnClick();
    }

    void OnTriggerExit( Collider a_other )
    {
        if(triggerOnExit)
            OnClick();
    }

    void OnCollisionEnter( Collision collisionInfo )
    {
        if(triggerOnEnter)
            OnClick();
    }

    void OnCollisionStay( Collision collisionInfo )
    {
        if(triggerOnStay)
            OnClick();
    }

    void OnCollisionExit( Collision collisionInfo )
    {
        if(triggerOnExit)
            OnClick();
    }

}
