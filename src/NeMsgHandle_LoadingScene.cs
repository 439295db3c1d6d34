/*
 * Logs every incoming API code and accepts it, but handles no message.
 */
using MMNet;

public class NeMsgHandle_LoadingScene:INetMessageCallback
{

	public bool Accept(int api)
	{
		DebuggerUtil.Log("[NetHandle_LoadingScreen]: Accept =" + api);
		return true;
	}

	public void HandleMessage(NetMessage responseMsg)
	{

	}
}
