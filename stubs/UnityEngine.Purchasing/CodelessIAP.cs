// Stand-in for Unity IAP's Codeless IAP (UnityEngine.Purchasing): IAPButton, IAPListener and the store listener between them.
// Billing answers unpaid: every purchase that a tap starts ends in the failed handlers with PurchasingUnavailable.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class IAPButton : MonoBehaviour
	{
		[Serializable]
		public class OnPurchaseCompletedEvent
		{
			event Action<Product> calls;
			public void AddListener(Action<Product> call) { calls += call; }
			public void Invoke(Product product) { calls?.Invoke(product); }
		}

		[Serializable]
		public class OnPurchaseFailedEvent
		{
			event Action<Product, PurchaseFailureReason> calls;
			public void AddListener(Action<Product, PurchaseFailureReason> call) { calls += call; }
			public void Invoke(Product product, PurchaseFailureReason reason) { calls?.Invoke(product, reason); }
		}

		public string productId = "";
		public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
		public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

		void OnEnable() { CodelessIAPStoreListener.Instance.AddButton(this); }
		void OnDisable() { CodelessIAPStoreListener.Instance.RemoveButton(this); }

		/// <summary>What a tap on the button does: asks the store for productId.</summary>
		public void PurchaseProduct() { CodelessIAPStoreListener.Instance.InitiatePurchase(productId); }
	}

	/// <summary>Gets the purchase results that no active IAPButton of that product takes.</summary>
	public class IAPListener : MonoBehaviour
	{
		public IAPButton.OnPurchaseCompletedEvent onPurchaseComplete = new IAPButton.OnPurchaseCompletedEvent();
		public IAPButton.OnPurchaseFailedEvent onPurchaseFailed = new IAPButton.OnPurchaseFailedEvent();

		void OnEnable() { CodelessIAPStoreListener.Instance.AddListener(this); }
		void OnDisable() { CodelessIAPStoreListener.Instance.RemoveListener(this); }
	}

	public class CodelessIAPStoreListener
	{
		static CodelessIAPStoreListener instance;
		public static CodelessIAPStoreListener Instance { get { return instance ?? (instance = new CodelessIAPStoreListener()); } }

		readonly List<IAPButton> buttons = new List<IAPButton>();
		readonly List<IAPListener> listeners = new List<IAPListener>();

		public void AddButton(IAPButton button) { if (!buttons.Contains(button)) buttons.Add(button); }
		public void RemoveButton(IAPButton button) { buttons.Remove(button); }
		public void AddListener(IAPListener listener) { if (!listeners.Contains(listener)) listeners.Add(listener); }
		public void RemoveListener(IAPListener listener) { listeners.Remove(listener); }

		/// <summary>Starts a purchase: billing is unavailable, so it fails at once with PurchasingUnavailable and nothing is paid.</summary>
		public void InitiatePurchase(string productID)
		{
			var product = new Product(new ProductDefinition(productID), new ProductMetadata(), null, null);
			Dispatch(productID, b => b.onPurchaseFailed.Invoke(product, PurchaseFailureReason.PurchasingUnavailable),
				l => l.onPurchaseFailed.Invoke(product, PurchaseFailureReason.PurchasingUnavailable));
		}

		/// <summary>
		/// FOR TESTS ONLY, never called by the game or the start: completes a purchase of productID as a paying store would,
		/// with a receipt, and hands it to the completed handlers. Returns the product handed on.
		/// </summary>
		public static Product CompleteForTest(string productID, ProductMetadata metadata = null)
		{
			string transactionID = "TEST-" + Guid.NewGuid().ToString("N");
			string receipt = "{\"Store\":\"TestStore\",\"TransactionID\":\"" + transactionID + "\",\"Payload\":\"\"}";
			var product = new Product(new ProductDefinition(productID), metadata ?? new ProductMetadata(), receipt, transactionID);
			Instance.Dispatch(productID, b => b.onPurchaseComplete.Invoke(product), l => l.onPurchaseComplete.Invoke(product));
			return product;
		}

		/// <summary>As Codeless IAP does: the active buttons of the product get the result; when there are none, the listeners do.</summary>
		void Dispatch(string productID, Action<IAPButton> toButton, Action<IAPListener> toListener)
		{
			var forProduct = buttons.FindAll(b => b != null && b.productId == productID);
			if (forProduct.Count > 0) forProduct.ForEach(toButton);
			else listeners.FindAll(l => l != null).ForEach(toListener);
		}
	}
}
