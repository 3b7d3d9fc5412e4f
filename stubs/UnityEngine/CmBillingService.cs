// Stand-in for the billing service behind the Java helper com.syrizo.util.CmBillingUnity. It answers
// unpaid: every purchase fails, and a one-time item counts as paid only after a test's own MarkPaid.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class CmBillingService
	{
		public const int Failed = 0;
		static readonly HashSet<string> paid = new HashSet<string>();

		public static void MarkPaid(string index)
		{
			paid.Add(index);
		}

		/// <summary>
		/// billing(activity, index) answers "index|code" to CmBillingManager.OnBillingResult, as Unity
		/// delivers a Java message; billingForever(index) answers whether that item is paid.
		/// </summary>
		internal static object Answer(string methodName, object[] args)
		{
			if (methodName == "billingForever")
			{
				return paid.Contains((string)args[0]);
			}
			GameObject.Find("CmBillingManager").SendMessage("OnBillingResult", args[1] + "|" + Failed);
			return null;
		}
	}
}
