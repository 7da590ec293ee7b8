/// <summary>
/// 和邮件界面一样，Btn_Exit关闭
/// </summary>
public class Achievement : MailUI
{
}
