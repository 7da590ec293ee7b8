/*
 * Two-button dialog whose Start wires Btn_OK and Btn_Close, replacing any earlier onClick. OK
 * first charges PayCode unless it is "-1", and a failed payment closes the dialog without running
 * OnClickOKFunc. When OnClickOKFunc or OnClickColseFunc is set, the dialog does not close itself,
 * so that callback must.
 */
using System;
using UnityEngine;

/// <summary>
/// 通用对话框：确定执行OnClickOKFunc，关闭执行OnClickColseFunc，没有设置就关闭对话框；有计费点时先支付
/// </summary>
public class UIDialog : UIBase
{
    public UILabel _label;
    public UILabel _btnLabel;
    public Action OnClickOKFunc;
    public Action OnClickColseFunc;
    public string PayCode = "-1";

    void Start()
    {
        UIEventListener.Get(transform.Find("Btn_OK").gameObject).onClick = OnClickOK;
        UIEventListener.Get(transform.Find("Btn_Close").gameObject).onClick = OnClickColse;
    }

    void OnClickOK(GameObject go)
    {
        //支付失败不发放
        if (PayCode != "-1" && !MMPayAndroid.Instance.Pay(PayCode))
        {
            Close();
            return;
        }
        if (OnClickOKFunc != null)
        {
            OnClickOKFunc();
        }
        else
        {
            Close();
        }
    }

    void OnClickColse(GameObject go)
    {
        if (OnClickColseFunc != null)
        {
            OnClickColseFunc();
        }
        else
        {
            Close();
        }
    }

    /// <summary>
    /// 显示购买的类型和价格（分）
    /// </summary>
    public void SetBuyType(bool isGold, int cost)
    {
        // cost is in fen and divided by 100f, so a cost of 650 shows 6.5 after the type word.
        _btnLabel.text = (isGold ? "金砖 " : "美金 ") + cost / 100f + "元";
    }
}
