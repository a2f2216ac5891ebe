/*
 * Lazily created singleton. It packs sender, receiver, message code and extra data into a Telegram
 * and passes it straight to the receiving role, which it looks up by id, so delivery is
 * synchronous.
 */
using UnityEngine;


public class FSMMsgDispatcher {

    /// <summary>
    /// These are instance fields, not constants, so they are read through Instance.
    /// </summary>
    public int SENDER_ID_IRRELEVANT = -1;
    public int NO_ADDITIONAL_INFO = 0;

    static private FSMMsgDispatcher instance;
    static public FSMMsgDispatcher Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new FSMMsgDispatcher();
            }
            return instance;
        }
    }
	
	// 分发消息
    public void DispatchMessage(int sender, int receiver, int msg, AdditionData additionData)
    {
		Role receiverRole = GameSystem.Instance.mClient.mRoleManager.GetRoleById(receiver);
		
		Telegram telegram = new Telegram(sender, receiver, msg, additionData);
		
		receiverRole.HandleMessage(telegram);
    }
}
