/*
 * Serializable shake settings: shake kind, intensity, decay and an active flag.
 */
using System;

[Serializable]
public struct ShakParameter
{
	public EShakType shakType;
	public float intensity;
	public float decay;
	public bool isActive;
}
