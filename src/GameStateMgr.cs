/*
 * Holds the scene state and the current room and cannon indices as obscured ints; the room index
 * starts at -1 until something sets it.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameStateMgr
{
    public enum State
    {
        kUI = 0,     //进入游戏显示UI画面
        kGame = 1,    //进入游戏显示游戏画面
    }
    private State m_SceneState;

    public GameStateMgr()
    {
        CurRoomIndex = -1;
    }
    public State SecneState
    {
        get
        {
            return m_SceneState;
        }
        set
        {
            m_SceneState = value;
        }
    }
    public ObscuredInt CurRoomIndex { get; set; }
    public ObscuredInt CurCannonIndex { get; set; }
}
