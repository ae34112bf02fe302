/// <summary>
/// Delegate type for callbacks that take one bool and return nothing.
/// </summary>
internal delegate void BooleanCallback(bool a_value);
