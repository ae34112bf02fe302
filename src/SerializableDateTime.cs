using System;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

/// <summary>
/// Stores a DateTime as six ints, to whole seconds. Milliseconds and Kind are not kept.
/// </summary>
public class SerializableDateTime : ITinyXmlSerialize
{
    int _day;
    int _month;
    int _year;

    int _hours;
    int _minutes;
    int _seconds;

    public SerializableDateTime()
    {

    }

    public SerializableDateTime(DateTime d) { SetDate(d); }

    public int Day { get { return _day; } set { _day = value; } }
    public int Month { get { return _month; } set { _month = value; } }
    public int Year { get { return _year; } set { _year = value; } }

    public int Hours { get { return _hours; } set { _hours = value; } }
    public int Minutes { get { return _minutes; } set { _minutes = value; } }
    public int Seconds { get { return _seconds; } set { _seconds = value; } }

    public void Load(TinyXmlReader reader)
    {
        // Keys must match the ones written in Save.
        reader.TryParseInt("ItD", out _day);
        reader.TryParseInt("ItM", out _month);
        reader.TryParseInt("ItY", out _year);
        reader.TryParseInt("ItHr", out _hours);
        reader.TryParseInt("ItMs", out _minutes);
        reader.TryParseInt("ItSs", out _seconds);
    }

    public void Save(TinyXmlWriter writer)
    {
        writer.WriteValue("ItD", Day);
        writer.WriteValue("ItM", Month);
        writer.WriteValue("ItY", Year);
        writer.WriteValue("ItHr", Hours);
        writer.WriteValue("ItMs", Minutes);
        writer.WriteValue("ItSs", Seconds);
    }

    /// <summary>
    /// Throws ArgumentOutOfRangeException for an invalid combination, such as a default instance
    /// with every field 0.
    /// </summary>
    public static DateTime ToDateTime(SerializableDateTime d)
    {
        DateTime date = new DateTime(d.Year, d.Month, d.Day, d.Hours, d.Minutes, d.Seconds);
        return date;
    }

    public void SetDate(DateTime d)
    {
        _day = d.Day;
        _month = d.Month;
        _year = d.Year;
        _hours = d.Hour;
        _minutes = d.Minute;
        _seconds = d.Second;
    }
}
