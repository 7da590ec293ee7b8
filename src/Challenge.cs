/*
 * Challenge-mode map screen. Start wires Btn_Return and calls CloseDoor on the main menu;
 * returning reactivates that menu's object and then closes this screen.
 */
using UnityEngine;

/// <summary>
/// 挑战模式地图，返回时重新显示主菜单
/// </summary>
public class Challenge : UIBase
{
    void Start()
    {
        UIButton returnButton = transform.Find("Btn_Return").GetComponent<UIButton>();
        UIEventListener.Get(returnButton.gameObject).onClick = Return_Button;

        CInstance<GameManager>.GetInstance().uiMain.GetComponentInChildren<UIMainMenu>().CloseDoor();
    }

    void Return_Button(GameObject go)
    {
        CInstance<GameManager>.GetInstance().uiMain.GetComponentInChildren<UIMainMenu>().gameObject.SetActive(true);
        Close();
    }
}
