/// <summary>
/// Builds one outgoing OSC message: the address, then each written value in order.
/// </summary>
internal class OscWriter
{
	private OscMessage _message;

	internal OscWriter(string a_address)
	{
		_message = new OscMessage();
		_message.address = a_address;
	}

	internal OscMessage Message
	{
		get
		{
			return _message;
		}
	}

	internal void Write(int a_value)
	{
		_message.values.Add(a_value);
	}

	internal void Write(string a_value)
	{
		_message.values.Add(a_value);
	}

	/// <summary>
	/// OSC 1.0 has no boolean type: a bool goes as the int 1 or 0.
	/// </summary>
	internal void Write(bool a_value)
	{
		Write(a_value ? 1 : 0);
	}

	/// <summary>
	/// A nested object writes its own values into this message, in line with the others.
	/// </summary>
	internal void Write(IOscSerializable a_value)
	{
		a_value.OscSerialize(this);
	}
}
