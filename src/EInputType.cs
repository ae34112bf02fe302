/// <summary>
/// Eight input source kinds numbered 0 to 7, from Mouse to Remote.
/// </summary>
internal enum EInputType
{
	Mouse = 0,
	Keyboard = 1,
	Touch = 2,
	Gyroscope = 3,
	Camera = 4,
	SmartWatch = 5,
	ConnectedDevice = 6,
	Remote = 7,
}
