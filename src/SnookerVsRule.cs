/*
 * Declares a snooker rule on VSRule that adds only an empty constructor.
 */
using UnityEngine;
using com.zenradex.proto;
//斯诺克
public class SnookerVsRule : VSRule
{ 
	public SnookerVsRule ()
	{
		
	}
}
