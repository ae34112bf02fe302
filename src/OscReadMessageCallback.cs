/// <summary>
/// Callback that receives an OscReader to read a message from.
/// </summary>
internal delegate void OscReadMessageCallback(OscReader a_reader);
