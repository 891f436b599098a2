using UnityEngine;
using UnityEngine.Monetization;

public class Ad_Controller : MonoBehaviour
{
	private ShowAdPlacementContent ad = null;
	private readonly string storeID = "YOUR_GAME_ID";
	private readonly string banner_ad = "bannerAd";

	// Start is called before the first frame update
	void Start()
	{
		Monetization.Initialize(storeID, true);
	}

	private void OnEnable()
	{
	}

	public void OnDisable()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void ShowAd()
	{
		if (Monetization.IsReady(banner_ad))
		{
			ad = Monetization.GetPlacementContent(banner_ad) as ShowAdPlacementContent;
			if (ad != null)
			{
				ad.Show();
			}
		}
	}

	public void HideAd()
	{
		if (ad != null)
		{
            
		}
	}
}
