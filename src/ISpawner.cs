/// <summary>
/// Spawner contract: initialize from world data, spawn at a spot, query spot activity, clear.
/// </summary>
public interface ISpawner
{
	void Init(GameData.WorldData WaveData);
	Gameplay.TouchableObject Spawn(ESpot sport);
	bool GetActivity(ESpot spot);
	void Clear();
}
