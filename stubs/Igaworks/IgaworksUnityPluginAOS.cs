// Stand-in for the IGAWorks Unity plugin (Adbrix analytics, LiveOps push, coupons; the service is absent): records nothing, every coupon check fails.
namespace IgaworksUnityAOS
{
	public static class IgaworksUnityPluginAOS
	{
		public delegate void callbackReceiveDeeplinkData(string deeplink);
		public delegate void callbackSendCouponSucceed(string msg, int itemKey, string itemName, long quantity);
		public delegate void callbackSendCouponFailed(string msg);

		public static callbackReceiveDeeplinkData OnReceiveDeeplinkData;
		public static callbackSendCouponSucceed OnSendCouponSucceed;
		public static callbackSendCouponFailed OnSendCouponFailed;

		/// <summary>
		/// InitPlugin does nothing in this stub, so no native Android SDK is set up, unlike the
		/// IGAWorks plugin, which initializes its Android SDK here.
		/// </summary>
		public static void InitPlugin() { }

		public static class Common
		{
			public static void setUserId(string userId) { }
			public static void startSession() { }
			public static void endSession() { }
		}

		public static class LiveOps
		{
			public static void initialize() { }
			public static void setLiveOpsPopupEventListener() { }
			public static void resume() { }
			public static void enableService(bool enable) { }
			public static void setNormalClientPushEvent(int seconds, string message, int eventId, bool alwaysShow) { }
			public static void cancelClientPushEvent(int eventId) { }
		}

		public static class Coupon
		{
			/// <summary>No coupon service: the check fails through the registered callback.</summary>
			public static void checkCoupon(string coupon)
			{
				if (OnSendCouponFailed != null)
					OnSendCouponFailed("The coupon could not be checked.");
			}
		}

		public static class Adbrix
		{
			public enum Currency { KR_KRW }

			public static void firstTimeExperience(string activityName) { }
			public static void firstTimeExperience(string activityName, string param) { }
			public static void retention(string activityName) { }
			public static void retention(string activityName, string param) { }
			public static void purchase(string orderId, string productId, string productName, double price, int quantity, Currency currency, string category) { }
		}
	}
}
