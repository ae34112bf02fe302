using UnityEngine;
using System;

/// <summary>
/// This class is used during a Load session for each registered trophy.
/// Children Achievement that can be serialized MUST BE edited here to be loaded correctly.
/// </summary>
internal static class AchievementDataFactory
{	
	/// <summary>
	/// The saved class must have a public parameterless constructor and must still resolve by name,
	/// or loading throws.
	/// </summary>
	internal static BasicAchievementData LoadNewAchievementData( TinyXmlReader a_reader )
	{
		BasicAchievementData res = null;
		string a_type = string.Empty;
		a_reader.TryParseString ("class", out a_type);
			// If the name is missing or cannot be found, Type.GetType returns null and
			// CreateInstance throws.
			Type T = Type.GetType (a_type);
			res = (BasicAchievementData)Activator.CreateInstance (T);
			res.Load (a_reader);
		return res;
	}
}
