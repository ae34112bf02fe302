/*
 * Adds a running score total to the base completion and claim counters, so it is saved, loaded and
 * reset along with them.
 */
using UnityEngine;

internal class AccumulationAchievementData : BasicAchievementData
{
	internal float totalAccumulation = 0.0f;

	internal override void Save (TinyXmlWriter a_writer)
	{
		base.Save (a_writer);
		a_writer.WriteValue("total_accumulation", totalAccumulation);
	}
	
	internal override void Load(TinyXmlReader a_reader)
	{
		base.Load (a_reader);
		a_reader.TryParseFloat("total_accumulation", out totalAccumulation);
	}

	internal override void ResetData()
	{
		base.ResetData ();
		totalAccumulation = 0.0f;
	}
}
