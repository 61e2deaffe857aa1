// Stand-in for Unity's AndroidJavaObject: no Java; calls are recorded, and "UnityPay" reaches a billing stand-in that
// answers unpaid ("Fail") unless the host said it pays, by the SDK's message to the ResultUnity object's AndroidResult(string).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal const string ResultObject = "ResultUnity";
        internal const string ResultMethod = "AndroidResult";

        internal static bool answersPaid;
        internal static readonly List<UnityHost.JavaCall> calls = new List<UnityHost.JavaCall>();

        readonly string className;

        internal static void ResetState()
        {
            answersPaid = false;
            calls.Clear();
        }

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(new UnityHost.JavaCall(className, methodName, (object[])(args ?? new object[0]).Clone()));
            if (methodName == "UnityPay") Answer(answersPaid ? "Success" : "Fail");
        }

        // The payment SDK's answer, as UnitySendMessage("ResultUnity", "AndroidResult", code).
        static void Answer(string code)
        {
            var target = GameObject.Find(ResultObject);
            if (target == null)
            {
                Debug.Log("SendMessage: object " + ResultObject + " not found!");
                return;
            }
            target.SendMessageInternal(ResultMethod, code);
        }
    }
}
