/// <summary>
/// Audio manager using BaseOptionData volumes with a pool of at most 50 sources.
/// </summary>
class DefaultAudioManager : BaseAudioManager<BaseOptionData>
{
    public DefaultAudioManager() : base(50) // default source = 50
    {
    }
}
