/*
 * Finds the client and server version strings' positions in CLIENT_VERSIONS and SERVER_VERSIONS,
 * and compares those positions only when Var.version_state is invalid. Otherwise the client counts
 * as compatible.
 */
using System;
using UnityEngine;

public class VersionMgr
{
	public static string CLIENT_VERSION = "1.0.2";	//当前客户端版本
	public static string SERVER_VERSION = "1.0.1";	//服务器支持客户端的最小版本号

	public static string[] CLIENT_VERSIONS = {"1.0.1","1.0.2"};	//客户端可能的版本
	public static string[] SERVER_VERSIONS = {"1.0.0","1.0.1"};
	
	public static int ClientVersionCode()
	{
		for(int i=0; i<CLIENT_VERSIONS.Length; ++i)
		{
			if(CLIENT_VERSION.Equals(CLIENT_VERSIONS[i]))
			{
				return i;
			}
		}
		return -1;		//不可能出现的
	}

	public static int ServerVersionCode()
	{
		for(int i=0; i<SERVER_VERSIONS.Length; ++i)
		{
			if(SERVER_VERSION.Equals(SERVER_VERSIONS[i]))
			{
				return i;
			}
		}
		return int.MaxValue;		//不可能出现的，相当于要升级
	}
	//兼容返回true
	public static bool CheckVersionCompatibilty()
	{
		if(Var.version_state == Var.VERSION_STATE_INVALID)
		{
			int cvCode = ClientVersionCode();
			int svCode = ServerVersionCode();
			Debug.LogError("cvCode="+cvCode+" svCode="+svCode);
			// Client 1.0.2 is index 1 and server 1.0.1 is index 1, so 1 < 1 fails and the method
			// returns true. An unknown server string gives int.MaxValue and returns false.
			if(cvCode < svCode)
				return false;
		}		
		return true;
	}
}
