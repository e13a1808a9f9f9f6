/// <summary>
/// 房间下标常量, 与 GameStateMgr.CurRoomIndex 比较 (未进房间时为 -1)
/// </summary>
public class RoomType
{
    public const int INVALID_ROOM_INDEX = -1;
    public const int NEWBIE_ROOM = 0;
}
