/// <summary>
/// 项目自己的居中脚本, 用 NGUI UICenterOnChild 的功能
/// </summary>
public class UICenterOnChildDerive : UICenterOnChild
{
}
