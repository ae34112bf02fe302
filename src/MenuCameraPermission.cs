/*
 * Panel type with no members of its own; it relies entirely on BKPanel.
 */
using System;
using UnityEngine;

[System.Serializable]
class MenuCameraPermission : BKPanel
{

}
