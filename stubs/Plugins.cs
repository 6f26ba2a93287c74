// Stand-ins for the plug-ins and services the game calls: the store (UnityEngine.Purchasing),
// Kochava's tracker, the native popup, the ad network, one Google Play Games type, and one placeholder type in
// each namespace that the game imports without using.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public interface IPurchasingModule { }
	public interface IStoreExtension { }
	public interface IStoreConfiguration { }
	public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
	public interface IGooglePlayConfiguration : IStoreConfiguration { void SetPublicKey(string key); }
	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public static class GooglePlay { public const string Name = "GooglePlay"; }
	public static class MacAppStore { public const string Name = "MacAppStore"; }

	public class IDs : IEnumerable
	{
		readonly Dictionary<string, string> ids = new Dictionary<string, string>();
		public void Add(string id, params string[] stores) { foreach (var s in stores) ids[s] = id; }
		public IEnumerator GetEnumerator() { return ids.GetEnumerator(); }
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
		/// <summary>
		/// The IDs argument is dropped, so storeSpecificId always equals the product id, whereas
		/// Unity IAP maps each store to its own id through IDs.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs) { definitions.Add(new ProductDefinition(id, type)); return this; }
		public T Configure<T>() where T : IStoreConfiguration { return (T)(object)new GoogleConfiguration(); }
		class GoogleConfiguration : IGooglePlayConfiguration { public void SetPublicKey(string key) { } }
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
		public string id { get; }
		public string storeSpecificId { get { return id; } }
		public ProductType type { get; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; }
		public string localizedTitle { get; internal set; }
		public string localizedDescription { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; internal set; }
		/// <summary>
		/// Always true here, while in Unity IAP it reflects what the store reported for the
		/// product.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
	}

	public class ProductCollection
	{
		internal readonly List<Product> list = new List<Product>();
		public Product[] all { get { return list.ToArray(); } }
		public Product WithID(string id) { return list.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product p) { purchasedProduct = p; }
		public Product purchasedProduct { get; }
	}

	/// <summary>The store: no payment can be made here, so every purchase fails as unpaid, unless
	/// a test has called Approve. Restoring finds nothing. Prices come from a small catalog, in
	/// the order the products were added.</summary>
	public static class UnityPurchasing
	{
		/// <summary>
		/// Prices go by the position a product was added in and wrap, so a sixth product gets
		/// "$1.99" again; Unity IAP takes the price strings from the store.
		/// </summary>
		static readonly string[] Catalog = { "$1.99", "$0.99", "$2.99", "$4.99", "$0.99" };
		static bool approve;

		/// <summary>For tests only: makes the store approve (true) or refuse (false) purchases.</summary>
		public static void Approve(bool value) { approve = value; }
		public static readonly List<string> Purchases = new List<string>();

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var controller = new Controller { listener = listener };
			int i = 0;
			foreach (var d in builder.definitions)
				controller.collection.list.Add(new Product
				{
					definition = d,
					metadata = new ProductMetadata { localizedPriceString = Catalog[i++ % Catalog.Length], localizedTitle = d.id, localizedDescription = d.id }
				});
			// OnInitialized runs at once, inside Initialize, whereas Unity IAP reports it later,
			// after the store answers.
			listener.OnInitialized(controller, new Extensions());
		}

		class Controller : IStoreController
		{
			internal IStoreListener listener;
			internal readonly ProductCollection collection = new ProductCollection();
			public ProductCollection products { get { return collection; } }

			public void InitiatePurchase(Product product)
			{
				Purchases.Add(product.definition.id + (approve ? " paid" : " unpaid"));
				Console.WriteLine("Store purchase " + product.definition.id + ": " + (approve ? "approved" : "not paid"));
				// Either outcome is reported at once, and the result ProcessPurchase returns is
				// ignored, so Pending changes nothing here, unlike Unity IAP, where it leaves the
				// transaction open until it is confirmed.
				if (approve) listener.ProcessPurchase(new PurchaseEventArgs(product));
				else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}

		class Extensions : IExtensionProvider, IAppleExtensions
		{
			public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
			/// <summary>
			/// Reports success at once and replays no purchases.
			/// </summary>
			public void RestoreTransactions(Action<bool> callback) { callback(true); }
		}
	}
}

namespace Kochava
{
	/// <summary>The attribution tracker: events are recorded and printed.</summary>
	public static class Tracker
	{
		public static readonly List<string> Events = new List<string>();
		static Action consentHandler;

		public static class Config
		{
			public static bool IntelligentConsentManagement;
			public static void SetIntelligentConsentManagement(bool value) { IntelligentConsentManagement = value; }
		}

		public static void SetConsentStatusChangeHandler(Action handler) { consentHandler = handler; }
		public static void SendEvent(string name) { Events.Add(name); Console.WriteLine("Kochava event " + name); }
	}
}

namespace GameAnalyticsSDK
{
	/// <summary>The analytics service: design events are recorded and printed.</summary>
	public static class GameAnalytics
	{
		public static readonly List<string> Events = new List<string>();
		public static void NewDesignEvent(string eventName) { Events.Add(eventName); Console.WriteLine("Analytics " + eventName); }
	}
}

namespace Unity.Notifications.Android
{
	public class AndroidNotification
	{
		public string Title, Text;
		public DateTime FireTime;
	}

	/// <summary>The device's notification centre: scheduled notifications are recorded and printed.</summary>
	public static class AndroidNotificationCenter
	{
		public static readonly List<AndroidNotification> Scheduled = new List<AndroidNotification>();
		public static int SendNotification(AndroidNotification notification, string channelId)
		{
			Scheduled.Add(notification);
			Console.WriteLine("Notification scheduled for " + notification.FireTime.ToString("u") + ": " + notification.Title);
			return Scheduled.Count;
		}
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }
}

namespace DoozyUI { public class UIManager { } }
namespace DG.Tweening { public class DOTween { } }
namespace Boomlagoon.JSON { public class JSONObject { } }
namespace Facebook.Unity { public static class FB { } }
namespace UnityEngine.SceneManagement { public static class SceneManager { } }
namespace UnityEngine.Rendering { public enum ShadowCastingMode { Off, On } }
namespace UnityEngine.Serialization { public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } } }
/// <summary>The ad network: a rewarded video "plays" as a full-screen panel on the Canvas for a few
/// seconds of game time and then reports it finished. No ad is ready while offline.</summary>
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions { public Action<ShowResult> resultCallback; }

	public static class Advertisement
	{
		public static float videoLength = 5f;
		static GameObject playing;

		public static bool IsReady(string placementId) { return Internet.Online && playing == null; }

		public static void Show(string placementId, ShowOptions options)
		{
			var canvas = GameObject.Find("Canvas");
			playing = new GameObject("Advertisement", true);
			playing.transform.SetParent(canvas != null ? canvas.transform : null, false);
			playing.AddComponent<Image>();
			((RectTransform)playing.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
			var label = new GameObject("AdText", true);
			label.transform.SetParent(playing.transform, false);
			label.AddComponent<Text>().text = "REWARDED VIDEO (" + placementId + ")";
			playing.AddComponent<AdPlayback>().Play(options);
		}

		class AdPlayback : MonoBehaviour
		{
			ShowOptions options;
			float left;

			public void Play(ShowOptions options) { this.options = options; left = videoLength; }

			void Update()
			{
				left -= Time.unscaledDeltaTime;
				if (left > 0) return;
				playing = null;
				Destroy(gameObject);
				// The result is always Finished, whereas Unity Ads can also report Skipped or
				// Failed.
				if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
			}
		}
	}
}

/// <summary>Base of the native-popup plug-in's feature scripts.</summary>
public class MNFeaturePreview : MonoBehaviour { }

/// <summary>The native popup: no device is here, so it is drawn as a panel on the Canvas, where
/// the player's show lists it and tap presses its buttons; each button runs its action and
/// closes the popup.</summary>
public class MNPopup
{
	readonly string title, message;
	readonly List<(string label, Action action)> actions = new List<(string, Action)>();
	readonly List<Action> dismissListeners = new List<Action>();

	public MNPopup(string title, string message) { this.title = title; this.message = message; }
	public void AddAction(string label, Action action) { actions.Add((label, action)); }
	public void AddDismissListener(Action listener) { dismissListeners.Add(listener); }

	public void Show()
	{
		var canvas = GameObject.Find("Canvas");
		var panel = new GameObject("MNPopup", true);
		panel.transform.SetParent(canvas != null ? canvas.transform : null, false);
		panel.AddComponent<Image>();
		((RectTransform)panel.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
		AddText(panel, "Title", title);
		AddText(panel, "Message", message);
		foreach (var (label, action) in actions)
		{
			var button = AddText(panel, label, label).AddComponent<Button>();
			button.onClick.AddListener(() =>
			{
				action();
				foreach (var l in dismissListeners) l();
				UnityEngine.Object.Destroy(panel);
			});
		}
	}

	static GameObject AddText(GameObject parent, string name, string text)
	{
		var go = new GameObject(name, true);
		go.transform.SetParent(parent.transform, false);
		go.AddComponent<Text>().text = text;
		return go;
	}
}
