/*
 * Singleton entry point for screen recording: game code calls the start and stop methods, and
 * StartRecordingHandler receives the native recording-start result as a JSON string.
 */
using System.Timers;
using UnityEngine;

namespace NorbeDor
{
public class HMReplayKitManager : PersistentSingleton<HMReplayKitManager>
{

	/// <summary>
	/// Starts the recording.
	/// </summary>
	public void StartRecordingWithMicrophone()
	{
	}

	/// <summary>
	/// Starts the recording.
	/// </summary>
	public void StartRecording()
	{
	}

	/// <summary>
	/// Stops the recording.
	/// </summary>
	public void StopRecordingAndPresentPreviewController()
	{
	}
	
	/// <summary>
	/// Stops the recording.
	/// </summary>
	public void StopRecordingAndDiscardIt()
	{
	}

	#region NativeReplayKitManagerDelegate implementation

	/// <summary>
	/// The received JSON is only logged and is not parsed.
	/// </summary>
	public void StartRecordingHandler(string errorJSON)
	{
		Debug.Log(errorJSON);
	}

	#endregion

    
}
}
