using UnityEngine;
using com.zenradex.proto;
using mivivex;
//斯诺克
public class SnookerVsRule : VSRule
{ 
	/// <summary>
	/// Adds no rules of its own; every behaviour comes from VSRule.
	/// </summary>
	public SnookerVsRule ()
	{
		
	}
}
