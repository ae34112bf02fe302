/*
 * Maps each EComparison value to its operator symbol and evaluates that comparison on int or float
 * operands. Values outside the six listed cases yield the text null or false.
 */
using System;
using UnityEngine;


public static class Comparison
{
	public static string ToString( EComparison a_comparison )
	{
		switch(a_comparison)
		{
			case EComparison.Equals: return "==";
			case EComparison.Greater: return ">";
			case EComparison.GreaterEquals: return ">=";
			case EComparison.Lesser: return "<";
			case EComparison.LesserEquals: return "<=";
			case EComparison.NotEquals: return "!=";
		}
		return "null";
	}
	
	/// <summary>
	/// The left operand comes first, so CompareTo(3, GreaterEquals, 1) reads as 3 &gt;= 1 and
	/// returns true.
	/// </summary>
	internal static bool CompareTo(int a_left, EComparison a_comparison, int a_right)
	{
		switch(a_comparison)
		{
			case EComparison.Equals: return a_left == a_right;
			case EComparison.Greater: return a_left > a_right;
			case EComparison.GreaterEquals: return a_left >= a_right;
			case EComparison.Lesser: return a_left < a_right;
			case EComparison.LesserEquals: return a_left <= a_right;
			case EComparison.NotEquals: return a_left != a_right;
		}
		return false;
	}

	internal static bool CompareTo( float a_left, EComparison a_comparison, float a_right )
	{
		switch(a_comparison)
		{
			// Float Equals and NotEquals are exact, with no tolerance, so results of separate
			// arithmetic may differ in the last bit.
			case EComparison.Equals: return a_left == a_right;
			case EComparison.Greater: return a_left > a_right;
			case EComparison.GreaterEquals: return a_left >= a_right;
			case EComparison.Lesser: return a_left < a_right;
			case EComparison.LesserEquals: return a_left <= a_right;
			case EComparison.NotEquals: return a_left != a_right;
		}
		return false;
	}
}
