/*
 * Shows the ended session's score and coins, and on next fades to black, sets the menu state,
 * loads the offers scene additively and unloads this one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultSceneManager : MonoBehaviour
{
    public static System.Action OnEnter = () => { };   

    [SerializeField]
    Text coins;

    [SerializeField]
    Text score;

    [SerializeField]
    GameObject content;

    void Start()
    {
        RefreshStats();
    }

    void OnEnable()
    {
        OnEnter();
    }

    public void OnNextButtonClick()
    {
        Singleton<GlobalFader>.Instance.FadeIn(onFullyBlack: OnFullyBlackExitFade);
    }

    void OnFullyBlackExitFade()
    {
        Singleton<GameManager>.Instance.SetGameState(GameManager.GameState.InMenus);
        content.SetActive(false);
        Singleton<SceneLoader>.Instance.LoadSceneAdditive("Scenes/OffersScene");
        UnloadResultScene();
    }

    void UnloadResultScene()
    {
        Singleton<SceneLoader>.Instance.UnloadScene("Scenes/ResultScene");
    }

    public void RefreshStats()
    {
        // Read once in Start; RefreshStats must be called again if ScoreCounter changes while this
        // scene is shown.
        score.text = "# " + Singleton<ScoreCounter>.Instance.CurrentScore;
        coins.text = "&   " + Singleton<ScoreCounter>.Instance.SessionCash;
    }
}
