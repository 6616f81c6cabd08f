// Stand-in for the Unity Ads library (not its code): no ad network is reached and no ad is shown.
// Show records the placement for the host to print and reports Finished.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>The placements shown, for the host to print.</summary>
		public static readonly List<string> shown = new List<string>();

		public static void Show(string placementId, ShowOptions showOptions)
		{
			shown.Add(placementId);
			showOptions.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
