// The Android device's Java side reached through Unity's AndroidJavaObject/AndroidJavaClass/AndroidJNI: the game's activity (billing for a player who pays nothing, ads, Play Games signed out), the tracker and DisplayMetrics
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
	public static class AndroidJNI
	{
		/// <summary>
		/// Returns 0 without attaching anything, unlike Unity, which attaches the calling thread to
		/// the Java VM.
		/// </summary>
		public static int AttachCurrentThread()
		{
			return 0;
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		internal string className;
		internal Dictionary<string, object> fields = new Dictionary<string, object>();

		/// <summary>
		/// No Java object is created and the arguments are ignored; calls are answered by Invoke
		/// below, where any class or method it doesn't handle gives null or the default value
		/// instead of reaching Java.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Invoke(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return As<T>(Invoke(methodName, args));
		}

		public T Get<T>(string fieldName)
		{
			object value;
			fields.TryGetValue(fieldName, out value);
			return As<T>(value);
		}

		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
				return As<T>(new AndroidJavaObject(AndroidBilling.ActivityClass));
			return default(T);
		}

		public void Dispose()
		{
		}

		private object Invoke(string methodName, object[] args)
		{
			switch (className) {
			case AndroidBilling.ActivityClass:
				if (methodName == "getWindowManager")
					return new AndroidJavaObject("android.view.WindowManager");
				return AndroidBilling.Call(methodName, args);
			case "android.view.WindowManager":
				if (methodName == "getDefaultDisplay")
					return new AndroidJavaObject("android.view.Display");
				break;
			case "android.view.Display":
				if (methodName == "getMetrics") {
					Dictionary<string, object> metrics = ((AndroidJavaObject)args[0]).fields;
					metrics["density"] = 2f;
					metrics["densityDpi"] = 320;
					metrics["heightPixels"] = Screen.height;
					metrics["widthPixels"] = Screen.width;
					metrics["scaledDensity"] = 2f;
					metrics["xdpi"] = 320f;
					metrics["ydpi"] = 320f;
				}
				break;
			}
			return null;
		}

		private static T As<T>(object value)
		{
			return value is T ? (T)value : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public static class AndroidBilling
	{
		internal const string ActivityClass = "com.unity3d.player.UnityPlayerActivity";
		private const int STATE_COMPLETE_OK = 0;
		private const int STATE_PENDING = 1;
		private const int STATE_COMPLETE_CANCEL = 2;

		private static string paidSku;
		private static string sku = string.Empty;
		private static bool requested;
		private static int outcome;

		public static void CompleteNextPurchase(string sku)
		{
			paidSku = sku;
		}

		internal static object Call(string methodName, object[] args)
		{
			switch (methodName) {
			case "setProductsIAB":
				Dictionary<string, string> prices = new Dictionary<string, string>();
				foreach (string product in JsonSerializer.Deserialize<string[]>((string)args[0]))
					prices[product] = "$0.99";
				return JsonSerializer.Serialize(prices);
			case "purchaseIAB":
				sku = (string)args[0];
				requested = true;
				Time.unscaled += 1;
				outcome = STATE_COMPLETE_CANCEL;
				if (sku == paidSku) {
					outcome = STATE_COMPLETE_OK;
					paidSku = null;
				}
				return null;
			case "getResponseStateIAB":
				if (!requested)
					return STATE_PENDING;
				return outcome;
			case "getSKU":
				return sku;
			case "unityMessageReadIAB":
				requested = false;
				sku = string.Empty;
				return null;
			case "isSignedIn":
				return false;
			}
			return null;
		}
	}
}
