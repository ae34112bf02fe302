using System;
using System.Globalization;

/// <summary>
/// Reads one received OSC message's values in the order they were written. Ints, floats and
/// strings convert into each other; a bool is any nonzero number (or an OSC 1.1 true).
/// </summary>
internal class OscReader
{
	private OscMessage _message;
	private int _index;

	internal OscReader(OscMessage a_message)
	{
		_message = a_message;
	}

	internal int ReadInt()
	{
		return Convert.ToInt32(Next(), CultureInfo.InvariantCulture);
	}

	internal float ReadFloat()
	{
		return Convert.ToSingle(Next(), CultureInfo.InvariantCulture);
	}

	internal string ReadString()
	{
		return Convert.ToString(Next(), CultureInfo.InvariantCulture);
	}

	internal bool ReadBool()
	{
		return Convert.ToBoolean(Next(), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Fills a_value from the values that its OscSerialize wrote.
	/// </summary>
	internal void ReadSerializable<T>(T a_value) where T : IOscSerializable
	{
		a_value.OscDeserialize(this);
	}

	private object Next()
	{
		if(_index >= _message.values.Count)
		{
			throw new InvalidOperationException("OSC message " + _message.address + " has no value " + _index);
		}
		return _message.values[_index++];
	}
}
