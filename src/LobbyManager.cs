/*
 * Holds lobby state: a queue of broadcast texts, the room enter reply, and the latest back reason
 * with a running list of them.
 */
using System.Collections.Generic;

public class LobbyManager : LMMonoSingleton<LobbyManager>
{
    readonly Queue<string> mBroadcastMsgQueue = new Queue<string>();
    readonly List<string> mBackReasonList = new List<string>();
    ClientProto.SC_CMD_ROOM_ENTER_body mRoomEnterInfo;
    string mBackReason = string.Empty;

    public Queue<string> BroadcastMsgQueue
    {
        get { return mBroadcastMsgQueue; }
    }

    public void SetRoomEnterInfo(ClientProto.SC_CMD_ROOM_ENTER_body info)
    {
        mRoomEnterInfo = info;
    }

    public ClientProto.SC_CMD_ROOM_ENTER_body GetRoomEnterInfo()
    {
        return mRoomEnterInfo;
    }

    // Each reason set is also kept in the list, which a game clears when it starts.
    public void SetBackReason(string reason)
    {
        mBackReason = reason;
        // A null or empty reason replaces the current one but is not added to the list.
        if (!string.IsNullOrEmpty(reason))
        {
            mBackReasonList.Add(reason);
        }
    }

    public string GetBackReason()
    {
        return mBackReason;
    }

    public List<string> GetBackReasonList()
    {
        // Returns the live list, so callers' changes reach it.
        return mBackReasonList;
    }
}
