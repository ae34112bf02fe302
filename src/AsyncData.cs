internal class AsyncData
{

    /// <summary>
    /// Default no-op; subclasses override Load and Save to read or write their own fields.
    /// </summary>
    internal virtual System.Collections.IEnumerator Load(TinyXmlReader a_reader)
    {
        yield return 0;
    }
    internal virtual System.Collections.IEnumerator Save(TinyXmlWriter a_writer)
    {
        yield return 0;
    }
}
