/*
 * A mail panel whose only action is the exit button, which closes it through UIBase.Close.
 */
using UnityEngine;

public class MailUI : UIBase {

    void Start()
    {
        UIButton nNewReward = transform.Find("Btn_Exit").GetComponent<UIButton>();
        UIEventListener.Get(nNewReward.gameObject).onClick = CloseMailUI;
    }

    void CloseMailUI(GameObject go)
    {
        Close();
    }
}
