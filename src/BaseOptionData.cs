/*
 * Holds one volume per AudioCategory below Count, each starting at 1. Save writes the count under
 * "FaVo" and each volume under "FaVo" plus its index. Load reads as many entries as the stored
 * count says.
 */
using System;
using UnityEngine;

public class BaseOptionData : ITinyXmlSerialize
{
    public float[] Volume = new float[(int)AudioCategory.Count];

    public BaseOptionData()
    {
        for(int i = 0; i < (int)AudioCategory.Count; i++)
        {
            Volume[i] = 1;
        }
    }
	
	public void Load(TinyXmlReader reader) {
		int nb = 0;
		reader.TryParseInt ("FaVo", out nb);
		for (int i = 0; i < nb; i++) {
			reader.TryParseFloat ("FaVo" + i, out Volume[i]);
		}
	}
	
	public void Save(TinyXmlWriter writer) {
		writer.WriteValue ("FaVo", (int)AudioCategory.Count);
		for (int i = 0; i < (int)AudioCategory.Count; i++) {
			writer.WriteValue("FaVo" + i, Volume[i]);
		}
	}
}
