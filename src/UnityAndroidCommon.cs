/*
 * Each call opens an AndroidJavaClass handle for the fixed Java class and invokes the named static
 * method with the given arguments. The generic form returns the typed result. The using block
 * disposes the handle after every call.
 */
using UnityEngine;

/// <summary>
/// 调用游戏 Java 端 SDK 类的静态方法
/// </summary>
public class UnityAndroidCommon
{
    const string SdkClass = "com.unity3d.player.UnityPlayer";

    /// <summary>
    /// 登录包里的 key 用它的哈希; 取游戏的网络密钥
    /// </summary>
    public static string PublicKey
    {
        get { return FishGameApp.Instance.GetKey; }
    }

    public static void callStaticSdkApi(string method, params object[] args)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(SdkClass))
        {
            jc.CallStatic(method, args);
        }
    }

    public static T callStaticSdkApiwithResult<T>(string method, params object[] args)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(SdkClass))
        {
            return jc.CallStatic<T>(method, args);
        }
    }
}
