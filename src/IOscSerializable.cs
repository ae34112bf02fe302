/// <summary>
/// Objects that write themselves to an OscWriter and read themselves back from an OscReader.
/// </summary>
internal interface IOscSerializable
{
	void OscSerialize(OscWriter a_writer);
	void OscDeserialize(OscReader a_reader);
}
