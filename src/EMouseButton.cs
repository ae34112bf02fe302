/*
 * Flag enum of mouse buttons as powers of two, so Left|Right combines to 5.
 */
using System;

[Flags]
internal enum EMouseButton
{
	Left = 1,
	Middle = 2,
	Right = 4,
}
