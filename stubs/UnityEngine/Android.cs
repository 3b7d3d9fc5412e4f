// Stand-in for Unity's Android bridge. UnityPlayer's currentActivity runs what is handed to runOnUiThread
// at once. A static call on a Java helper is the ad service stand-in: it prints the class, method and
// arguments and keeps them in Calls; com.syrizo.util.CmBillingUnity goes on to the billing stand-in.
using System.Collections.Generic;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		public static readonly List<string> Calls = new List<string>();
		static readonly AndroidJavaObject activity = new AndroidJavaObject("activity");
		readonly string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)(object)activity;
		}

		public void Call(string methodName, params object[] args)
		{
			if (methodName == "runOnUiThread")
			{
				((AndroidJavaRunnable)args[0])();
			}
		}

		public void CallStatic(string methodName, params object[] args)
		{
			CallStatic<object>(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			string call = className + "." + methodName + "(" + string.Join(", ", args) + ")";
			Debug.Log(call);
			Calls.Add(call);
			return className == "com.syrizo.util.CmBillingUnity" ? (T)CmBillingService.Answer(methodName, args) : default(T);
		}

		public override string ToString()
		{
			return className;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
