/*
 * ScriptableObject asset holding a list of level entries, each a number followed by five integer
 * parameters.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SetOfLevels : ScriptableObject
{
	[System.Serializable]
	public struct Parameters
	{
		public int num;
		public int param1;
		public int param2;
		public int param3;
		public int param4;
		public int param5;
	}
	public List<Parameters> Levels;
}
