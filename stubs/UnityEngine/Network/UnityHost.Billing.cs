// Stand-in for Unity's Android billing, host side (not Unity API): whether a payment is made, and the Java calls the game made.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static partial class UnityHost
    {
        // One AndroidJavaObject.Call the game made.
        public sealed class JavaCall
        {
            public readonly string ClassName;
            public readonly string Method;
            public readonly object[] Args;

            internal JavaCall(string className, string method, object[] args)
            {
                ClassName = className;
                Method = method;
                Args = args;
            }

            public override string ToString() { return ClassName + "." + Method + "(" + string.Join(", ", Args.Select(a => a == null ? "null" : a.ToString())) + ")"; }
        }

        // False by default: every UnityPay is answered "Fail". Only a test sets it, to have the payment made ("Success").
        public static bool BillingAnswersPaid
        {
            get { return AndroidJavaObject.answersPaid; }
            set { AndroidJavaObject.answersPaid = value; }
        }

        public static IReadOnlyList<JavaCall> JavaCalls { get { return AndroidJavaObject.calls; } }
    }
}
