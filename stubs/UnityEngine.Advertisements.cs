// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network here; an ad that is shown is a
// printed line. Only the members that src/ calls.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static string gameId;

		public static bool isSupported { get { return true; } }

		public static void Initialize(string gameId)
		{
			Advertisement.gameId = gameId;
		}

		public static void Show()
		{
			Console.WriteLine ("Ad shown (game id " + gameId + ")");
		}
	}

	public class ShowOptions
	{
	}
}
