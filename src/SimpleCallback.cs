/// <summary>
/// Delegate with no parameters and no return value, for simple callbacks.
/// </summary>
internal delegate void SimpleCallback();
