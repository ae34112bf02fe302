/// <summary>
/// Objects that load from a TinyXmlReader and save through a TinyXmlWriter.
/// </summary>
internal interface ITinyXmlSerialize
{
	void Load(TinyXmlReader reader);
	void Save(TinyXmlWriter writer);
}
