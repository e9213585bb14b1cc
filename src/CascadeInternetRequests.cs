/*
 * Starts the game's online services (banner and interstitial ads, reward ads, in-app purchase
 * store connection and cloud save loading) and records when each one answers. Start hooks
 * callbacks from the ranking, cloud-save and store components that set the boolean flags, then
 * fires every request at once without waiting. Awake also builds a platform-dependent ordered list
 * of coroutine steps, and DoHttpCascadeRequests runs them one after another. Each step issues its
 * request and then waits in TimeOutHelper until its flag or readiness check passes or its timeout
 * runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JalvoVio;


public class CascadeInternetRequests : MonoBehaviour
{
	/// <summary>
	/// Set by both the cloud load success and failure callbacks, so it means the load attempt
	/// finished, not that it succeeded.
	/// </summary>
	bool cloudLoaded;
	bool rankingInitialized;
	bool connectedToStore = false;
	bool restoreFinished = false;

	AdAdapter adAdapter;
	IAPManager iapManager;

	/// <summary>
	/// Seconds each cascade step waits. It is measured in unscaled time, so a paused timeScale does
	/// not stretch the wait.
	/// </summary>
	[SerializeField] float timeoutForRequest = 3.0f;


	void Awake()
	{
		adAdapter = FindObjectOfType<AdAdapter>();
		iapManager = FindObjectOfType<IAPManager>();

		// On iPhone the store connection and cloud load come before the ad requests; other
		// platforms request ads first.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			initOrder.Add(IAPConnect);
			initOrder.Add(Cloud);
			initOrder.Add(Intersistial);
			initOrder.Add(RewardAd);
		}
		else
		{
			initOrder.Add(Intersistial);
			initOrder.Add(IAPConnect);
			initOrder.Add(Cloud);
			initOrder.Add(RewardAd);
		}
	}


	void Start()
	{
		// Any authentication change, whatever its value, counts as ranking initialized and
		// schedules notification setup.
		RankingCloudAdapter.OnAuthenticationChanged += (bool notMatter) =>
		{
			rankingInitialized = true;
			StartCoroutine(NotificationInitializeAlmostInstant());
			Debug.Log("NotificationCorStarted");
		};
		RankingCloudAdapter.OnSavedGameLoadFailed += () =>
		{
			cloudLoaded = true;
		};
		RankingCloudAdapter.OnSavedGameSuccessfullyLoaded += (string notMatter) =>
		{
			cloudLoaded = true;
		};
		// Needs a ProductManager on the same object as IAPManager; otherwise this dereference
		// throws.
		iapManager.GetComponent<ProductManager>().m_productStoreManager.OnConnectedToStoreEvent += () =>
		{
			connectedToStore = true;
		};
		iapManager.GetComponent<ProductManager>().m_productStoreManager.OnRestoreTransactionsFinishedEvent += () =>
		{
			restoreFinished = true;
		};

		// These direct calls are independent of initOrder and do not wait for any result.
		IntersistialInstant();
		RewardAdInstant();
		IAPConnectInstant();
		CloudInstant();
	}


	IEnumerator DoHttpCascadeRequests()
	{
		// Each step finishes, including its own timeout, before the next starts, so the worst case
		// is roughly the sum of the timeouts.
		foreach (InitTrackingObject method in initOrder)
			yield return StartCoroutine(method());
		// The list is emptied afterwards, so a second run does nothing.
		initOrder.Clear();
		yield break;
	}


	IEnumerator NotificationInitializeAlmostInstant()
	{
		float t = 0.0f;
		while (t < 1.0f)
		{
			// t reaches 1 after about 0.5 real seconds, for example about 30 frames at 60 fps.
			t += Time.unscaledDeltaTime / 0.5f;
			yield return null;
		}

		Singleton<LocalNotificationAdapter>.Instance.InitizeNotification();
	}


	void RewardAdInstant()
	{
		adAdapter.InternalCascadeRequestRewardAd();
	}


	void IntersistialInstant()
	{
		adAdapter.RequestBanner();
		adAdapter.RequestInterstitial();
	}


	void CloudInstant()
	{
		Singleton<PrefsDataFacade>.Instance.LoadGameFromCloud();
	}


	public void LoginToRankingInstant()
	{
		Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.Login();
	}


	void IAPConnectInstant()
	{
		iapManager.Initialize();
	}


	IEnumerator RewardAd()
	{
		adAdapter.InternalCascadeRequestRewardAd();

		yield return StartCoroutine(TimeOutHelper(() => { return !adAdapter.IsRewardAdsReady(); }, timeoutForRequest, true));

		DL.Log("Cascade : RewardAd " + (adAdapter.IsRewardAdsReady() ? "initialized" : "timeout"));
	}


	IEnumerator Intersistial()
	{
		adAdapter.RequestBanner();
		yield return new WaitForSeconds(0.5f);
		adAdapter.RequestInterstitial();
		yield return StartCoroutine(TimeOutHelper(() => { return !adAdapter.InternalCascadeFullAdLoaded(); }, timeoutForRequest, true));

		DL.Log("Cascade : FullScreenAd " + (adAdapter.InternalCascadeFullAdLoaded() ? "initialized" : "timeout"));
	}


	IEnumerator Cloud()
	{
		Singleton<PrefsDataFacade>.Instance.LoadGameFromCloud();
		// Waits at most one second for authentication. If it is not authenticated by then, the
		// wait for cloudLoaded is skipped.
		yield return StartCoroutine(TimeOutHelper(() => { return !Singleton<RankingCloudAdapter>.Instance.p_saveGameInstance.p_IsAuthenticated; }, 1.0f, true));

		if (Singleton<RankingCloudAdapter>.Instance.p_saveGameInstance.p_IsAuthenticated)
		{
			yield return StartCoroutine(TimeOutHelper(() => { return !cloudLoaded; }, timeoutForRequest, true));
		}

		DL.Log("Cascade : FullScreenAd " + (cloudLoaded ? "initialized" : "timeout"));
	}


	IEnumerator LoginToRanking()
	{
		Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.Login();
		yield return StartCoroutine(TimeOutHelper(() => { return !rankingInitialized; }, timeoutForRequest, true));

		DL.Log("Cascade : Ranking " + (rankingInitialized ? "initialized" : "timeout"));
	}


	IEnumerator IAPConnect()
	{
		iapManager.Initialize();
		yield return StartCoroutine(TimeOutHelper(() => { return !connectedToStore; }, timeoutForRequest, true));

		// restoreFinished is only reported; the step does not wait for it.
		DL.Log("Cascade : IAP " + (connectedToStore ? "connected" : "timeout") + ", " + (restoreFinished ? "and restored" : "and not restored"));
	}


	/// <summary>
	/// breakCondition returns true while still waiting. The loop ends when it returns false or t
	/// passes 1. Each frame adds delta/timeout: with a 3 second timeout at 60 fps that is about
	/// 1/180 per frame, about 180 frames. A condition already met ends the coroutine before it
	/// yields a single frame.
	/// </summary>
	private IEnumerator TimeOutHelper(MainCondition breakCondition, float timeout, bool unscaledTime = true)
	{
		float t = 0.0f;
		while (t <= 1.0f)
		{
			if (!breakCondition())
				break;

			if (unscaledTime)
				t += Time.unscaledDeltaTime / timeout;
			else
				t += Time.deltaTime / timeout;
			yield return 0;
		}
	}


	private delegate IEnumerator InitTrackingObject();
	private delegate bool MainCondition();
	private readonly List<InitTrackingObject> initOrder = new List<InitTrackingObject>();
}
