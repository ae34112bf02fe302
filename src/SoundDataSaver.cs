/*
 * Keeps a snapshot of the category volumes. SaveData copies the current volume of each category
 * other than None and Count, then sets isUp. ResetData clears isUp and pushes the stored values
 * back through SetCategoryVolume. Save writes the snapshot in BaseOptionData's "FaVo" layout so
 * that SaveSettings can persist it in place of the live volumes.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

class SoundDataSaver
{
	internal Dictionary<AudioCategory, float> data;
	internal bool isUp;

	public SoundDataSaver() {
		data = new Dictionary<AudioCategory, float>();
	}

	internal void SaveData() {
		System.Array arr = System.Enum.GetValues(typeof(AudioCategory));
		foreach (AudioCategory cat in arr) {
			if(cat != AudioCategory.Count && cat != AudioCategory.None) {
				float val = Singleton<JalleTix>.Instance.AudioManager.GetCategoryVolume(cat);
				data[cat] = val;
			}
		}
        isUp = true;
	}

	internal void ResetData() {
        isUp = false;
		System.Array arr = System.Enum.GetValues(typeof(AudioCategory));
		foreach (AudioCategory cat in arr) {
			if(cat != AudioCategory.Count && cat != AudioCategory.None) {
				float val = 1;
				data.TryGetValue(cat, out val);
				Singleton<JalleTix>.Instance.AudioManager.SetCategoryVolume(cat, val);
			}
		}
	}

    internal void Save(TinyXmlWriter a_writer)
    {
        a_writer.WriteValue("FaVo", (int)AudioCategory.Count);
        for (int i = 0; i < (int)AudioCategory.Count; i++)
        {
            // A category missing from the snapshot is written as 0.
            float val = 0;
            data.TryGetValue((AudioCategory)i, out val);
            a_writer.WriteValue("FaVo" + i, val);
        }
    }
}
