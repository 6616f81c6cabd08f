// Stand-in for Unity's Social API (not its code): no platform leaderboard service is reached. It
// keeps each board's highest reported score and records when the leaderboard is asked for.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>Each board's highest reported score.</summary>
		public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		/// <summary>Set when the leaderboard was asked for, for the host to print and clear.</summary>
		public static bool shown;

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!scores.TryGetValue(board, out long best) || score > best)
			{
				scores[board] = score;
			}
			callback(true);
		}

		public static void ShowLeaderboardUI() => shown = true;
	}
}
