/*
 * Stand-in for the Unity Monetization ads service (UnityEngine.Monetization). It shows no real ad:
 * every placement is ready once the service is initialised, and Show prints which one it showed.
 */
namespace UnityEngine.Monetization
{
	public static class Monetization
	{
		static bool initialized;

		public static void Initialize(string gameId, bool testMode) => initialized = true;
		public static bool IsReady(string placementId) => initialized;
		public static PlacementContent GetPlacementContent(string placementId) =>
			initialized ? new ShowAdPlacementContent { placementId = placementId } : null;
	}

	public class PlacementContent
	{
		public string placementId { get; internal set; }
	}

	public class ShowAdPlacementContent : PlacementContent
	{
		public void Show() => Debug.Log("Ad shown: " + placementId);
	}
}
