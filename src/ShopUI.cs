/*
 * Builds the shop panel from the shop table and runs purchases through game dialogs. Start chooses
 * the opening tab from the name in _data, then creates one item prefab per shop entry in the gold
 * or dollar grid. A buy click stores the cost, amount and type in fields and opens a confirm
 * dialog. Its callback sets BuyComplete as the dialog's OK action, which credits the player and
 * shows a success message.
 */
using UnityEngine;
using LitJson;
using System;
public class ShopUI:UIBase
{
    UIGrid goldGrid;
    UIGrid dollarGrid;
    /// <summary>
    /// CostCount, ItemCount and BuyType hold the last clicked entry, so the dialog callbacks, which
    /// get no shop id, can use it.
    /// </summary>
    int CostCount;
    int ItemCount;
    UIMainMenu menu;
    int BuyType;
    void Start()
    {
        menu = CInstance<GameManager>.GetInstance().uiMain.GetComponentInChildren<UIMainMenu>();
        string tType = _data["name"].ToString() ;
        UIButton nExit = transform.Find("Btn_Exit").GetComponent<UIButton>();
        UIEventListener.Get(nExit.gameObject).onClick = CloseShopUI;
         goldGrid =  transform.Find("Pic_ShopFrame/MainFrame/Scroll View/Btn_Gold").GetComponent<UIGrid>();
         dollarGrid =  transform.Find("Pic_ShopFrame/MainFrame/Scroll View/Btn_Dollar").GetComponent<UIGrid>();

        // A "money_Btn" name selects the Dollar tab and "dollar_Btn" selects the Gold tab; any
        // other name leaves the toggles as they are.
        if (tType == "money_Btn")
        {
            UIToggle nDollerButton = transform.Find("Pic_ShopFrame/LabFrame/Btn_Dollar").GetComponent<UIToggle>();
            nDollerButton.Set(true);
        }
        else if (tType == "dollar_Btn")
        {
            UIToggle nGoldButton = transform.Find("Pic_ShopFrame/LabFrame/Btn_Gold").GetComponent<UIToggle>();
            nGoldButton.Set(true);
        }
        UnityEngine.Object nTagShopItem = Resources.Load("Prefabs/UI/Item_Shop");
        
        foreach (ShopData tShopData in  CInstance<DataManager>.GetInstance().read.shopDict.Values){

            // Entries of type 3 are not listed.
            if(tShopData.shopType ==3)
                continue ;

            GameObject tShopItem = Instantiate(nTagShopItem) as GameObject;
            UISprite nItem = tShopItem.transform.Find("Btn_ItemFrame/Pic_Item").GetComponent<UISprite>();
            UILabel nItemCount = tShopItem.transform.Find("Btn_ItemFrame/Lab_ItemNum").GetComponent<UILabel>();
            UISprite nShopPic = tShopItem.transform.Find("Btn_ItemFrame/Pic_Price").GetComponent<UISprite>();
            UILabel nShopCount = tShopItem.transform.Find("Btn_ItemFrame/Lab_Price").GetComponent<UILabel>();
            UILabel nShopName = tShopItem.transform.Find("Btn_ItemFrame/Lab_name").GetComponent<UILabel>();
            nItemCount.text = tShopData.showmsg;
            nItem.spriteName = tShopData.img;
            nItem.MakePixelPerfect();
            nShopName.text = tShopData.name;
            UIButton nBuyButton = tShopItem.transform.Find("Btn_ItemFrame").GetComponent<UIButton>();
            // The shop id is stored as user data so BuyShopItem can look the entry up again.
            nBuyButton.gameObject.SetUserData(tShopData.shopID);
            UIEventListener.Get(nBuyButton.gameObject).onClick = BuyShopItem;
            nShopPic.spriteName =CInstance<DataManager>.GetInstance().read.GetItemById(tShopData.costID).img;
            nShopPic.MakePixelPerfect();
            if (tShopData.recommend == 1)
            {
                tShopItem.transform.Find("Btn_ItemFrame/Pic_recommend").gameObject.SetActive(true);
            }
            else
            {
                tShopItem.transform.Find("Btn_ItemFrame/Pic_recommend").gameObject.SetActive(false);
            }
            // Prices are stored in hundredths and shown divided by 100, so 600 shows as 6. Entries
            // of types other than 1 or 2 are built but added to neither grid.
            if (tShopData.shopType == 1)
            {
                nShopCount.text = tShopData.costCount/100f + "";
                goldGrid.AddChild(tShopItem.transform);
            }
            else if (tShopData.shopType == 2)
            {
                nShopCount.text = tShopData.costCount/100f + "";
                dollarGrid.AddChild(tShopItem.transform);
            }
            // Every built item gets unit scale, whether or not it joined a grid.
            tShopItem.transform.localScale = Vector3.one;
        }

        
    }

    /// <summary>
    /// 购买
    /// </summary>
    /// <param name="go"></param>
    void BuyShopItem(GameObject go)
    {
      int tShopID = int.Parse(go.GetUserData());
      
      ShopData tShopData = CInstance<DataManager>.GetInstance().read.GetShopByID(tShopID);
        JsonData data = new JsonData();
        CostCount = tShopData.costCount;
        // The amount comes from the first ShopItem entry, so each listed entry needs at least one.
        ItemCount = tShopData.ShopItem[0].costCount;
        BuyType = tShopData.shopType;
        // Types 2 and 1 differ only in the currency word of the prompt; both pass the payCode and
        // use CompleteDialog as the callback.
        if (tShopData.shopType == 2)
        {
            data["Data"] = "是否消费" + tShopData.costCount/100f + "人民币购买" + tShopData.ShopItem[0].costCount + "美金？";
			data["PayCode"] = tShopData.payCode;

            CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameStateDiaglg2, data, CompleteDialog);
        }
        else if (tShopData.shopType == 1)
        {
            data["Data"] = "是否消费" + tShopData.costCount/100f + "人民币购买" + tShopData.ShopItem[0].costCount + "金砖？";
			data["PayCode"] = tShopData.payCode;
            CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameStateDiaglg2, data, CompleteDialog);
        }
    }

    /// <summary>
    /// Ignores num. It tells the shared UIDialog whether this is a gold purchase and what it costs,
    /// and sets BuyComplete as its OK action; a BuyType other than 1 or 2 counts as not gold.
    /// </summary>
    void CompleteDialog(int num)
    {
		UIDialog nDialog = CInstance<GameManager>.GetInstance ().uiDialog.GetComponent<UIDialog> ();
		bool isGold = false;
		if (BuyType == 2) {
			isGold = false;
		} else if (BuyType == 1) {
			isGold = true;
		}
		nDialog.SetBuyType (isGold, CostCount);
			nDialog.OnClickOKFunc = BuyComplete;
    }

    /// <summary>
    /// Adds ItemCount dollars for type 2 or ItemCount gold for type 1 through the main menu, then
    /// opens a success dialog.
    /// </summary>
    void BuyComplete()
    {
        if (BuyType == 2)
        {
            menu.setAddMoney(ItemCount);
            JsonData data = new JsonData();
            data["Data"] = "购买成功！";
            
            CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameStateDiaglg, data);
        }
        else if (BuyType == 1)
        {
            menu.setAddGold(ItemCount);
            JsonData data = new JsonData();
            data["Data"] = "购买成功！";

            CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameStateDiaglg, data);
        }
        
    }

    /// <summary>
    /// Does the same as the type 1 branch of BuyComplete: it adds ItemCount gold and shows the
    /// success dialog.
    /// </summary>
    void BuyCallBack()
    {
        menu.setAddGold(ItemCount);
        JsonData data = new JsonData();
        data["Data"] = "购买成功！";

        CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameStateDiaglg, data);
    }

    void CloseShopUI(GameObject  go)
    {
        Close();
    }
}
