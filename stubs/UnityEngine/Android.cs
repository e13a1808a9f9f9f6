// Stand-in for Unity's AndroidJavaClass/AndroidJavaObject. The phone's Java side (its sign-in and
// billing SDKs) is not here: "login" answers through SendMessage ok with "account|token" when
// FISH_SDK_ACCOUNT names an account, else cancel; "pay" always answers unpaid. Only a test's own call
// (AndroidJavaObject.PayAnswer) can make pay answer paid. "QuitApplication" ends the app. Other
// calls are logged.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>The GameObject the activity answers, as UnityPlayer.UnitySendMessage names it.</summary>
        public static string callbackObject = "BaiduSdkMgr";
        /// <summary>Set only by a test: the order id the next pay call answers paid with.</summary>
        public static string PayAnswer;
        public static readonly List<string> calls = new List<string>();

        public void Call(string methodName, params object[] args)
        {
            calls.Add(methodName);
            PlayerLoop.Print("Android: " + methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "login")
            {
                string account = Environment.GetEnvironmentVariable("FISH_SDK_ACCOUNT");
                if (string.IsNullOrEmpty(account)) Answer((string)args[1], string.Empty);
                else Answer((string)args[0], account + "|token-" + account);
            }
            else if (methodName == "QuitApplication") Application.Quit();
            else if (methodName == "pay")
            {
                string order = PayAnswer;
                PayAnswer = null;
                if (order != null) Answer((string)args[args.Length - 2], "{\"orderId\":\"" + order + "\"}");
                else Answer((string)args[args.Length - 1], string.Empty);
            }
        }

        /// <summary>A call that answers: a bool answer says the device did it.</summary>
        public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return typeof(T) == typeof(bool) ? (T)(object)true : default(T); }
        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Call<T>(methodName, args); }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (typeof(FieldType) == typeof(AndroidJavaObject)) return (FieldType)(object)new AndroidJavaObject();
            return default(FieldType);
        }

        static void Answer(string method, string arg)
        {
            // The activity answers later, on the next frame, as UnitySendMessage does.
            PlayerLoop.Post(() =>
            {
                GameObject target = GameObject.Find(callbackObject);
                if (target != null) target.SendMessage(method, arg);
            });
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
