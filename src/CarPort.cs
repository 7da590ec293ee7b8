/// <summary>
/// 车库界面，Btn_Exit关闭
/// </summary>
public class CarPort : MailUI
{
    public void CloseUI()
    {
        Close();
    }
}
