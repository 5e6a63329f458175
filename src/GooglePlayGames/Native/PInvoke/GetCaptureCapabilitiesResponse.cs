/*
 * Wraps a native pointer to a video capture capabilities response. Status and data are read
 * through VideoManager native calls on the held pointer, and disposal goes through the matching
 * native dispose call. FromPointer returns null for a zero pointer rather than wrapping it.
 */
using System;
using GooglePlayGames.Native.Cwrapper;

namespace GooglePlayGames.Native.PInvoke
{
	internal class GetCaptureCapabilitiesResponse : BaseReferenceHolder
	{

		internal GetCaptureCapabilitiesResponse(System.IntPtr selfPointer) : base (selfPointer)
		{
		}

		#region implemented abstract members of BaseReferenceHolder

		protected override void CallDispose (System.Runtime.InteropServices.HandleRef selfPointer)
		{
			GooglePlayGames.Native.Cwrapper.VideoManager.VideoManager_GetCaptureCapabilitiesResponse_Dispose (this.SelfPtr ());
		}

		#endregion


		internal CommonErrorStatus.ResponseStatus GetStatus()
		{
			return GooglePlayGames.Native.Cwrapper.VideoManager.VideoManager_GetCaptureCapabilitiesResponse_GetStatus (this.SelfPtr ());

		}

		internal bool RequestSucceeded()
		{
			// A status above zero counts as success, so zero and negative statuses count as
			// failures.
			return this.GetStatus () > 0;
		}

		internal NativeVideoCapabilities GetData()
		{
			return NativeVideoCapabilities.FromPointer (
				GooglePlayGames.Native.Cwrapper.VideoManager.VideoManager_GetCaptureCapabilitiesResponse_GetVideocapabilities (this.SelfPtr ()));
		}

		internal static GetCaptureCapabilitiesResponse FromPointer(IntPtr pointer)
		{
			if (pointer.Equals(IntPtr.Zero))
			{
				return null;
			}
			return new GetCaptureCapabilitiesResponse (pointer);
		}
	}
}
