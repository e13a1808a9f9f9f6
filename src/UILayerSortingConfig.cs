/// <summary>
/// 界面层的排序值; 弹出对话框的调用把它作为最后一个参数 (对话框的字号) 传入
/// </summary>
public class UILayerSortingConfig
{
    public const int POPUP_UI_LAYER = 26;
}
