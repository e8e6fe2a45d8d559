/*
 * Singleton that exchanges save data with iCloud as raw bytes. Native code delivers new data as a
 * Base64 string to NewDataLoadedHandler, which decodes it and hands the bytes to listeners of
 * ICloudSyncManagerDidReceiveNewDataEvent.
 */
using System;
using UnityEngine;

namespace NorbeDor
{

public class ICloudSyncManager : PersistentSingleton<ICloudSyncManager>
{
	#region Delegates
	public event Action<byte[]> ICloudSyncManagerDidReceiveNewDataEvent;
	#endregion
			
	#region Initializers
	public void Awake()
	{
	}
	#endregion
	
	/// <summary>
	/// Saves the data.
	/// </summary>
	/// <param name="data">Data.</param>
	public void SaveData(byte[] data)
	{
	}
	
	/// <summary>
	/// Synchronize this iCloud data.
	/// </summary>
	public void Synchronize()
	{
	}


	#region ObjC handlers
	/// <summary>
	/// Raises the new data loaded event (called by NativeICloudManager).
	/// </summary>
	/// <param name="base64DataString">Base from the ObjC side.</param>
	public void NewDataLoadedHandler(string base64DataString)
	{
		// Convert.FromBase64String throws FormatException on malformed input, so in that case no
		// listener is called.
		byte[] data = Convert.FromBase64String(base64DataString);

		if (this.ICloudSyncManagerDidReceiveNewDataEvent != null)
		{
			this.ICloudSyncManagerDidReceiveNewDataEvent(data);
		}
	}
	#endregion
}
}
