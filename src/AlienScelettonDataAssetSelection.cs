/*
 * Serializable group of five AlienAnimData references, one per alien, so the set can be edited as
 * a single field.
 */
using System;

[Serializable]
public class AlienScelettonDataAssetSelection 
{
	public AlienAnimData FourArmsAnimData;
	public AlienAnimData HeartBlastAnimData;
	public AlienAnimData WildvineAnimData;
	public AlienAnimData DiamonHeadAnimData;
	public AlienAnimData OverFlowAnimData;
}
