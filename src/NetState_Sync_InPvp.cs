/*
 * A NetMgr state with no behavior beyond its base class.
 */
using UnityEngine;
using MStateMachine;

public class NetState_Sync_InPvp : State<NetMgr>
{

}
