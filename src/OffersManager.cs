/*
 * Picks one ready offer, preferring the prioritized list, and stores it so ShowOffer can activate
 * it later; ShowOffer needs a prior IsAnyOfferReady call that returned true.
 */
using System.Collections.Generic;
using UnityEngine;

public class OffersManager : MonoBehaviour
{
    public const string OFFER_RESOURCES_PATH = "Offers\\{0}Offer";

	[SerializeField]
	List<IsReadyAble> offersList;
	[SerializeField]
	List<IsReadyAble> prioritizedOffersList;
	
	[SerializeField]
	IsReadyAble appleTVBankOffer;
	
	IsReadyAble choosedOffer;
	
	public bool IsAnyOfferReady()
	{
		foreach (IsReadyAble offer in prioritizedOffersList)
		{
			if (offer.IsReady())
			{
				choosedOffer = ChooseOffer(true);
				return true;
			}
		}
		
		foreach(IsReadyAble offer in offersList)
		{
			if(offer.IsReady())
			{
				choosedOffer = ChooseOffer(false);
				return true;
			}
		}
		return false;
	}

	IsReadyAble ChooseOffer(bool prioritized)
	{
		List<IsReadyAble> candidates = new List<IsReadyAble>();
		List<IsReadyAble> _offersSource = prioritized ? prioritizedOffersList : offersList;
		// Each ready offer is added weight times, so weights 3 and 1 give chances of 3/4 and 1/4;
		// a weight of zero or less excludes it.
		foreach(var offer in _offersSource)
		{
			if(offer.IsReady())
				for(int i = 0; i < offer.weight; ++i)
					candidates.Add(offer);
		}
		
		// When all four conditions hold, the fixed offer replaces the random pick.
		var retVal = OffersSceneManager.OffersDisplayedCount == 3 && GTMParameters.PreReleaseMode && !TVFilter.IsRunningOnTV() && PlatformRecognition.IsIOSMobile ? appleTVBankOffer : candidates.RandomElement();
		
		retVal.ChooseOffer();
		
		return retVal;
	}
	
	public void ShowOffer()
	{
		choosedOffer.SetActiveOffer();
	}
}
