using System;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

// Serializable class for the TimeSpan object
public class SerializableTimeSpan : ITinyXmlSerialize
{
	int _hours;
	int _minutes;
	int _seconds;

	public SerializableTimeSpan()
	{

	}

	/// <summary>
	/// Only the Hours, Minutes and Seconds components are kept. For example, 1 day 2:03:04.5 is
	/// stored as 2:03:04, so days and fractions are dropped.
	/// </summary>
	public SerializableTimeSpan(TimeSpan pTimeSpan)
	{
		_hours = pTimeSpan.Hours;
		_minutes = pTimeSpan.Minutes;
		_seconds = pTimeSpan.Seconds;
	}

	public int Hours { get { return _hours; } set { _hours = value; } }
	public int Minutes { get { return _minutes; } set { _minutes = value; } }
	public int Seconds { get { return _seconds; } set { _seconds = value; } }

	public void Load(TinyXmlReader reader)
	{
		// Uses the same keys as Save and as SerializableDateTime's time fields.
		reader.TryParseInt("ItHr", out _hours);
		reader.TryParseInt("ItMs", out _minutes);
		reader.TryParseInt("ItSs", out _seconds);
	}

	public void Save(TinyXmlWriter writer)
	{
		writer.WriteValue("ItHr", Hours);
		writer.WriteValue("ItMs", Minutes);
		writer.WriteValue("ItSs", Seconds);
	}

	public static TimeSpan ToTimeSpan(SerializableTimeSpan pSTimeSpan)
	{
		TimeSpan timeSpan = new TimeSpan(pSTimeSpan.Hours, pSTimeSpan.Minutes, pSTimeSpan.Seconds);
		return timeSpan;
	}

	public void SetTime(TimeSpan pTimeSpan)
	{
		_hours = pTimeSpan.Hours;
		_minutes = pTimeSpan.Minutes;
		_seconds = pTimeSpan.Seconds;
	}
}
