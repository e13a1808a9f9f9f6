/// <summary>
/// 项目自己的输入框 (昵称输入), 用 NGUI UIInput 的功能
/// </summary>
public class UIInputDerive : UIInput
{
}
