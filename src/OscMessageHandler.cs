/// <summary>
/// Delegate taking a single OscMessage and returning nothing, for message handlers.
/// </summary>
public delegate void OscMessageHandler(OscMessage oscM);
