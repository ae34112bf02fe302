/// <summary>
/// Panel exposing two HotSpot fields for assignment in the inspector.
/// </summary>
class MoveLeftBossPanel : BKPanel
{
    public HotSpot hotspotLeft;
    public HotSpot hotSpotLeftHead;
}
