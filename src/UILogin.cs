/*
 * Login screen whose Btn_Start click passes EGameLoadingMenu to GameManager's AddGameState,
 * replacing any earlier onClick.
 */
using UnityEngine;

public class UILogin : UIBase
{
    void Start()
    {
        UIButton startButton = transform.Find("Btn_Start").GetComponent<UIButton>();
        UIEventListener.Get(startButton.gameObject).onClick = StartGame;
    }

    void StartGame(GameObject go)
    {
        CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameLoadingMenu);
    }
}
