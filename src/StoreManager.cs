/*
 * Drives the car store screen. It pages through cars in the order given by CarStatsDB, tracks the
 * selected car and refreshes the store item, the 3D model (TV only), the corner button and the
 * cash label for it. Navigation is blocked while the page animation runs. The content swap is
 * timed against that animation: one frame after it starts when going forward, and after its
 * Duration when going back. Buying deducts cash and marks the car owned, or opens the premium shop
 * popup when cash is short. The selection is saved to prefs on disable and restored on Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JalvoVio;
using MenuNavigation;
using UnityEngine;
using UnityEngine.UI;


public class StoreManager : Singleton<StoreManager>
{
	[SerializeField] private StoreDB storeDB;
	[SerializeField] private StoreBuilder storeBuilder;

	[SerializeField] private StoreSceneManager storeSceneManager = null;
	[SerializeField] private Text cashValue = null;
	[SerializeField] private StorePageAnimation pageAnimation = null;
	[SerializeField] private GameObject storeItem = null;
	[SerializeField] private StoreCarModelManager storeCarModelManager = null;
	[SerializeField] private StoreItemScope checkpointButtonsScope = null;

	//Data
	private CarDefinitions.CarEnum selectedCar;


	//Events
	public static Action<CarDefinitions.CarEnum> OnCarBought = (a) => { };
	/// <summary>
	/// Defaults to an empty delegate, so invoking it with no subscribers does not throw.
	/// </summary>
	public static Action OnNextCarShown = () => { };


	//Unity Functions


	private void Start()
	{
		// Reopens on the car saved by OnDisable. Initialize must run before SetItem.
		selectedCar = PlayerPrefsAdapter.CarToSelectOnStoreEnter;

		storeBuilder.Initialize();
		storeBuilder.SetItem(selectedCar);

		ShowCarModel(selectedCar);

		RefreshCoins();
		SetNavigationButtonsStates();
	}


	private void OnDisable()
	{
		PlayerPrefsAdapter.CarToSelectOnStoreEnter = selectedCar;
	}


	//Public functions
	public void ShowNextCar()
	{
		// The page animation starts with the current car still shown; NextPageWithDelay swaps in
		// the next car one frame later.
		if (IsNextCarAvailable() && !pageAnimation.IsDuringAnimation)
		{
			pageAnimation.PrepareEffect();
			pageAnimation.NextPage();

			StartCoroutine(NextPageWithDelay());
		}
	}


	public void ShowPreviousCar()
	{
		if (IsPreviousCarAvailable() && !pageAnimation.IsDuringAnimation)
		{
			// Steps back so PrepareEffect runs while the previous car is set up, then restores the
			// current car for the turning page. PreviousPageWithDelay steps back again after the
			// animation. For example, index 3 goes to 2, then 3, and finally to 2.
			ShowPrevious();
			pageAnimation.PrepareEffect();
			ShowNext();

			pageAnimation.PreviousPage();

			StartCoroutine(PreviousPageWithDelay());
		}
	}


	public IEnumerator NextPageWithDelay()
	{
		yield return null;
		ShowNext();
	}


	IEnumerator PreviousPageWithDelay()
	{
		yield return new WaitForSeconds(pageAnimation.Duration);
		ShowPrevious();
	}


	public void ShowNext()
	{
		List<CarDefinitions.CarEnum> carsOrder = Singleton<PrefabReferences>.Instance.CarStatsDB.GetCarsOrder();

		int currentOrderId = carsOrder.IndexOf(selectedCar);
		// The clamp holds the index in range. With 5 cars at index 4, ++ gives 5, which is clamped
		// back to 4. A car missing from the list has index -1, which becomes 0, the first car.
		selectedCar = carsOrder[Mathf.Clamp(++currentOrderId, 0, carsOrder.Count - 1)];

		storeBuilder.SetItem(selectedCar);
		ShowCarModel(selectedCar);
		SetNavigationButtonsStates();

		// On TV, if focus is on the checkpoint buttons, that scope is activated again after the
		// refresh.
		if (TVFilter.IsRunningOnTV() && NavigationController.Instance.ActiveScope == checkpointButtonsScope)
			NavigationController.Instance.Activate(checkpointButtonsScope);
	}


	public void ShowPrevious()
	{
		List<CarDefinitions.CarEnum> carsOrder = Singleton<PrefabReferences>.Instance.CarStatsDB.GetCarsOrder();

		int currentOrderId = carsOrder.IndexOf(selectedCar);
		// A missing car gives -1, which becomes -2 and is clamped to 0.
		selectedCar = carsOrder[Mathf.Clamp(--currentOrderId, 0, carsOrder.Count - 1)];
		storeBuilder.SetItem(selectedCar);
		ShowCarModel(selectedCar);
		SetNavigationButtonsStates();

		if (TVFilter.IsRunningOnTV() && NavigationController.Instance.ActiveScope == checkpointButtonsScope)
			NavigationController.Instance.Activate(checkpointButtonsScope);
	}


	void ShowCarModel(CarDefinitions.CarEnum enumCarModel)
	{
		if (TVFilter.IsRunningOnTV())
			storeCarModelManager.SetCarModel(enumCarModel);
	}


	public bool IsNextCarAvailable()
	{
		List<CarDefinitions.CarEnum> carsOrder = Singleton<PrefabReferences>.Instance.CarStatsDB.GetCarsOrder();

		int currentOrderId = carsOrder.IndexOf(selectedCar);
		// For a car missing from the order, IndexOf gives -1, so next reads as available and
		// previous does not.
		return currentOrderId < carsOrder.Count - 1;
	}


	public bool IsPreviousCarAvailable()
	{
		List<CarDefinitions.CarEnum> carsOrder = Singleton<PrefabReferences>.Instance.CarStatsDB.GetCarsOrder();

		int currentOrderId = carsOrder.IndexOf(selectedCar);
		return currentOrderId > 0;
	}


	public int GetCarOrderID(CarDefinitions.CarEnum carEnum)
	{
		List<CarDefinitions.CarEnum> carsOrder = Singleton<PrefabReferences>.Instance.CarStatsDB.GetCarsOrder();

		// Returns -1 for a car not in the order.
		return carsOrder.IndexOf(carEnum);
	}


	private void SetNavigationButtonsStates()
	{
		List<CarDefinitions.CarEnum> carsOrder = Singleton<PrefabReferences>.Instance.CarStatsDB.GetCarsOrder();
		// Assumes a non-empty order; an empty list makes this index -1 and throws.
		bool isLast = selectedCar == carsOrder[carsOrder.Count - 1];

		storeItem.GetComponent<PageAnimationParts>().CornerButton.Deactivate(isLast);
	}


	public void SetCar()
	{
		// Only owned cars can be selected; otherwise nothing changes.
		if (Singleton<PrefsDataFacade>.Instance.IsCarBought(selectedCar))
		{
			PlayerPrefsAdapter.SelectedCar = selectedCar; //Obecny samochod z ktorym wchodzi gracz jest odczytywany z tego prefsa
			// The player model is read back from prefs, so the prefs write above must come first.
			Singleton<PrefabReferences>.Instance.Player.GetComponent<PlayerCarModelAdapter>().SetPlayerCarFromPrefs();
		}
	}


	public void BuyCar(CarDefinitions.CarEnum carEnum)
	{
		CarStatsDB carStatsDB = Singleton<PrefabReferences>.Instance.CarStatsDB;
		// Cash is deducted before the car is marked bought; an owned car falls through both
		// branches and nothing happens.
		if (!Singleton<PrefsDataFacade>.Instance.IsCarBought(carEnum) && Singleton<PrefsDataFacade>.Instance.GetTotalCash() >= carStatsDB.GetCarStats(carEnum).GetPrice())
		{
			// The price is negated to subtract it, for example 1000 cash minus a price of 600
			// leaves 400.
			Singleton<PrefsDataFacade>.Instance.AddTotalCash(-carStatsDB.GetCarStats(carEnum).GetPrice());
			Singleton<PrefsDataFacade>.Instance.BuyCar(carEnum);
			// Updates the first StoreItemVisual found among the children to show the bought state.
			GetComponentInChildren<StoreItemVisual>().Set(carEnum);
			RefreshCoins();
			OnCarBought(carEnum);
		}
		else if (!Singleton<PrefsDataFacade>.Instance.IsCarBought(carEnum) && Singleton<PrefsDataFacade>.Instance.GetTotalCash() < carStatsDB.GetCarStats(carEnum).GetPrice())
		{
			// Reached only for a car that is not owned and costs more than the current cash.
			storeSceneManager.SetActivePremiumShopPopup(true);
		}
	}


	void RefreshCoins()
	{
		cashValue.text = CommonMethods.GetCashStringWithSpacing(Singleton<PrefsDataFacade>.Instance.GetTotalCash());
	}
}
