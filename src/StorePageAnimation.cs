using System.Collections;
using UnityEngine;

/// <summary>
/// The store's page turn: PrepareEffect shows the effect object, and a turn keeps
/// IsDuringAnimation true for Duration seconds (scaled time), then hides it.
/// </summary>
public class StorePageAnimation : MonoBehaviour
{
    public float Duration = 0.5f;

    [SerializeField]
    GameObject pageTurnEffect;

    public bool IsDuringAnimation { get; private set; }

    public void PrepareEffect()
    {
        pageTurnEffect.SetActive(true);
    }

    public void NextPage()
    {
        StartCoroutine(TurnPage());
    }

    public void PreviousPage()
    {
        StartCoroutine(TurnPage());
    }

    IEnumerator TurnPage()
    {
        IsDuringAnimation = true;
        yield return new WaitForSeconds(Duration);
        pageTurnEffect.SetActive(false);
        IsDuringAnimation = false;
    }
}
