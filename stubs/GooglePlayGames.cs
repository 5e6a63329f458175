// Stand-in for the Play Games plugin and the Android Play services it binds: the local player signs
// in with no server, and each leaderboard keeps its best score in memory. Beside the platform, the
// plugin types that src/GooglePlayGames and src/Com name, with only what those files use.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform instance;
		LocalUser user = new LocalUser ();
		Dictionary<string, long> best = new Dictionary<string, long> ();

		public static PlayGamesPlatform Instance { get { return instance; } }

		public ILocalUser localUser { get { return user; } }

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			instance = new PlayGamesPlatform ();
		}

		/// <summary>
		/// Makes this platform the one that Social reports to.
		/// </summary>
		public static void Activate()
		{
			Social.Active = instance;
		}

		public void Authenticate(Action<bool> callback)
		{
			user.authenticated = true;
			callback (true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			long kept;
			if (!best.TryGetValue (board, out kept) || score > kept) {
				best [board] = score;
			}
			callback (true);
		}

		public void ShowLeaderboardUI()
		{
			Console.WriteLine ("Leaderboards:");
			foreach (KeyValuePair<string, long> board in best) {
				Console.WriteLine ("  " + board.Key + ": " + board.Value);
			}
		}

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
		}
	}

	public interface TokenClient
	{
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration ();
			}
		}
	}

	public enum CommonStatusCodes
	{
	}

	public enum ResponseStatus
	{
	}

	public class PlayerStats
	{
	}
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration
	{
	}

	/// <summary>
	/// Holds a pointer to a native object, which the subclass's CallDispose releases.
	/// </summary>
	public abstract class BaseReferenceHolder
	{
		HandleRef selfPointer;

		protected BaseReferenceHolder(IntPtr pointer)
		{
			selfPointer = new HandleRef (this, pointer);
		}

		protected HandleRef SelfPtr()
		{
			return selfPointer;
		}

		protected abstract void CallDispose(HandleRef selfPointer);
	}

	public class NativeVideoCapabilities
	{
		public static NativeVideoCapabilities FromPointer(IntPtr pointer)
		{
			return pointer == IntPtr.Zero ? null : new NativeVideoCapabilities ();
		}
	}
}

namespace GooglePlayGames.Native.Cwrapper
{
	public static class CommonErrorStatus
	{
		public enum ResponseStatus
		{
		}
	}

	/// <summary>
	/// Declarations into the plugin's native library, which this machine lacks and the game never calls.
	/// </summary>
	public static class VideoManager
	{
		const string NativeLibrary = "gpg";

		[DllImport (NativeLibrary)]
		public static extern void VideoManager_GetCaptureCapabilitiesResponse_Dispose(HandleRef self);

		[DllImport (NativeLibrary)]
		public static extern CommonErrorStatus.ResponseStatus VideoManager_GetCaptureCapabilitiesResponse_GetStatus(HandleRef self);

		[DllImport (NativeLibrary)]
		public static extern IntPtr VideoManager_GetCaptureCapabilitiesResponse_GetVideocapabilities(HandleRef self);
	}
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}

	public class PendingResult<R>
	{
	}

	public class GoogleApiClient
	{
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class PlayerStats
	{
	}

	public class Stats_LoadPlayerStatsResultObject
	{
	}
}
