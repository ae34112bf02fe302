/*
 * Marker attribute that can only be placed on properties. It carries no data, so any behaviour
 * depends on code that looks for it.
 */
using UnityEngine;
using System;

[AttributeUsage(AttributeTargets.Property)]
public class ExposePropertyAttribute : Attribute
{
}
