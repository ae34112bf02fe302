/*
 * Flag enum of button phases as powers of two, so Down|Active combines to 3.
 */
using System;

[Flags]
internal enum EMouseButtonAction
{
	Down = 1,
	Active = 2,
	Up = 4,
}
