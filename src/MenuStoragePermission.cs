/*
 * Panel type with no members of its own; all behaviour comes from BKPanel.
 */
using System;
using UnityEngine;

[System.Serializable]
class MenuStoragePermission : BKPanel
{

}
