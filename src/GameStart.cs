using UnityEngine;

// The program's start: connects to the server named in the settings file, hands what arrives to the
// game on each frame, enters the game once the account and the room are in, and closes the connection
// when the scene goes.
public class GameStart : MonoBehaviour
{
    bool mStarted;

    void Start()
    {
        NetworkHandler.Connect();
    }

    void Update()
    {
        NetworkHandler.HandleFrames();
        if (mStarted || LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo == null
            || LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterInfo() == null)
        {
            return;
        }
        mStarted = true;
        StateManager.ChangeState("CStateGame", false);
        if (UIGame6Root.GetInstance() != null)
        {
            UIGame6Root.GetInstance().MyStart();
        }
    }

    void OnDestroy()
    {
        NetworkHandler.Close();
    }
}
