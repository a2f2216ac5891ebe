/*
 * Message record holding sender id, receiver id, message code and optional AdditionData, all set
 * by the constructor.
 */
using UnityEngine;

// 传递消息
public class Telegram
{
	public int Sender;
	public int Receiver;
	public int Msg;
	
	public AdditionData mAddi;
	
   public Telegram( int asender, int areceiver, int amsg, AdditionData addi)
   {
		Sender = asender;
		Receiver = areceiver;
		Msg = amsg;
		mAddi = addi;
   }
}
