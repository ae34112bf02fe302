using System.Collections.Generic;

/// <summary>
/// Struct pairing a length with a list of int IDs; the list is null until assigned.
/// </summary>
internal struct Sequance
{
	internal int lenght;
	internal List<int> idList;
}
