// Stand-in for Unity's AndroidJavaClass/AndroidJavaObject: only the carrier-billing activity that StoreManager talks to.
// "UnitCallInit" is answered by SendMessage JavaCallAndriodInit(channel) to the StoreManager's object (channel from
// env GAME_CHANNEL, default "移动MM"); every "BuyProduct" is answered unpaid by AndroidBuyResult("2"), unless a test set
// AndroidJavaObject.NextBuyPaid, which makes the next answer "1" (paid). Answers arrive on the next frame, as
// UnitySendMessage from Java does.
using System;
using System.Collections;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // test-only: the next BuyProduct is answered paid
        public static bool NextBuyPaid;

        public void Call(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "UnitCallInit":
                    string channel = Environment.GetEnvironmentVariable("GAME_CHANNEL");
                    Answer("JavaCallAndriodInit", string.IsNullOrEmpty(channel) ? "移动MM" : channel);
                    break;
                case "BuyProduct":
                    string result = NextBuyPaid ? "1" : "2";
                    NextBuyPaid = false;
                    Answer("AndroidBuyResult", result);
                    break;
            }
        }

        // 发给 StoreManager 所在的物体
        static void Answer(string methodName, string value)
        {
            foreach (Object o in Object.FindObjectsOfType(typeof(MonoBehaviour)))
            {
                MonoBehaviour store = (MonoBehaviour)o;
                if (store.GetType().Name == "StoreManager")
                {
                    store.StartCoroutine(NextFrame(store.gameObject, methodName, value));
                    return;
                }
            }
        }

        static IEnumerator NextFrame(GameObject target, string methodName, string value)
        {
            yield return null;
            target.SendMessage(methodName, value);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        // com.unity3d.player.UnityPlayer.currentActivity: the billing activity
        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity")
                return (T)(object)new AndroidJavaObject();
            return default(T);
        }
    }
}
