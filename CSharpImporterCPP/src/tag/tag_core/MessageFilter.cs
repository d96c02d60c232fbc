/*
 * Installs this class as the calling thread's COM message filter through
 * Module1.CoRegisterMessageFilter, and removes it by passing null; both print the returned code.
 * The callbacks accept every incoming call and decide whether a rejected outgoing call is retried.
 */
using System;
public class MessageFilter : IOleMessageFilter
{
	/// <summary>
	/// Start the filter.
	/// </summary>
	public static void Register()
	{
		MessageFilter messageFilter;
		IOleMessageFilter oldFilter;
		int num;
		messageFilter = new MessageFilter();
		oldFilter = null;
		num = Module1.CoRegisterMessageFilter(messageFilter, ref oldFilter);
		Console.WriteLine(num);
	}

	/// <summary>
	///  Stop the filter.
	/// </summary>
	public static void Revoke()
	{
		IOleMessageFilter oldFilter;
		int num;
		oldFilter = null;
		num = Module1.CoRegisterMessageFilter(null, ref oldFilter);
		Console.WriteLine(num);
	}

	public virtual int HandleInComingCall(int dwCallType, nint hTaskCaller, int dwTickCount, nint lpInterfaceInfo)
	{
		return 0;
	}

	public virtual int RetryRejectedCall(nint hTaskCallee, int dwTickCount, int dwRejectType)
	{
		// Reject type 2 is retried after 5000 ms while under 15000 ms have passed; any other case
		// returns -1, which cancels the call.
		if (dwRejectType == 2 && dwTickCount < 15000)
		{
			return 5000;
		}

		return -1;
	}

	public virtual int MessagePending(nint hTaskCallee, int dwTickCount, int dwPendingType)
	{
		return 2;
	}
}
