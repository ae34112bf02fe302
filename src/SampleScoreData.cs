using UnityEngine;
/// <summary>
///  A custom structure containing the data that will be stored in a 
///  high score data structure.
/// </summary>
class SampleScoreData : BaseScoreData
{
    // Example variable that an inheriting class may have
    internal string name;

    /// <summary>
    /// Starts name empty so Save never writes a null value.
    /// </summary>
    public SampleScoreData()
    {
        name = string.Empty;
    }

    public override void Save(TinyXmlWriter writer)
    {
        base.Save(writer);

        writer.WriteValue("name", name);
    }

    public override void Load(TinyXmlReader reader)
    {
        base.Load(reader);

        // Load reads back the field that Save writes under the same key.
        reader.TryParseString("name", out name);
    }
}
