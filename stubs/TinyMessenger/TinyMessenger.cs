// Stand-in for TinyMessenger (TinyIoC's message hub): typed publish/subscribe with subscription tokens.
using System;
using System.Collections.Generic;
using System.Linq;

namespace TinyMessenger
{
	/// <summary>A message that the hub delivers; Sender may be null.</summary>
	public interface ITinyMessage
	{
		object Sender { get; }
	}

	/// <summary>Base class for messages, holding a weak reference to the sender.</summary>
	public abstract class TinyMessageBase : ITinyMessage
	{
		readonly WeakReference _Sender;
		public object Sender { get { return _Sender == null ? null : _Sender.Target; } }
		protected TinyMessageBase(object sender) { _Sender = sender == null ? null : new WeakReference(sender); }
	}

	/// <summary>Names one subscription; disposing it unsubscribes.</summary>
	public sealed class TinyMessageSubscriptionToken : IDisposable
	{
		readonly WeakReference _Hub;
		readonly Type _MessageType;

		public TinyMessageSubscriptionToken(ITinyMessengerHub hub, Type messageType)
		{
			if (hub == null) throw new ArgumentNullException("hub");
			if (!typeof(ITinyMessage).IsAssignableFrom(messageType)) throw new ArgumentOutOfRangeException("messageType");
			_Hub = new WeakReference(hub);
			_MessageType = messageType;
		}

		public void Dispose()
		{
			if (_Hub.Target is ITinyMessengerHub hub)
				hub.GetType().GetMethod("Unsubscribe", new[] { typeof(TinyMessageSubscriptionToken) })
					.MakeGenericMethod(_MessageType).Invoke(hub, new object[] { this });
		}
	}

	public interface ITinyMessengerHub
	{
		TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage;
		TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter) where TMessage : class, ITinyMessage;
		void Unsubscribe<TMessage>(TinyMessageSubscriptionToken subscriptionToken) where TMessage : class, ITinyMessage;
		void Publish<TMessage>(TMessage message) where TMessage : class, ITinyMessage;
	}

	/// <summary>Delivers each published message to the subscribers of its type (and of its base types), in subscription order.</summary>
	public sealed class TinyMessengerHub : ITinyMessengerHub
	{
		sealed class Subscription
		{
			public TinyMessageSubscriptionToken Token;
			public Type MessageType;
			public Func<object, bool> Filter;
			public Action<object> Deliver;
		}

		readonly List<Subscription> _Subscriptions = new List<Subscription>();

		public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage
		{
			return Subscribe(deliveryAction, m => true);
		}

		public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter) where TMessage : class, ITinyMessage
		{
			if (deliveryAction == null) throw new ArgumentNullException("deliveryAction");
			if (messageFilter == null) throw new ArgumentNullException("messageFilter");
			var token = new TinyMessageSubscriptionToken(this, typeof(TMessage));
			lock (_Subscriptions)
				_Subscriptions.Add(new Subscription { Token = token, MessageType = typeof(TMessage), Filter = m => messageFilter((TMessage)m), Deliver = m => deliveryAction((TMessage)m) });
			return token;
		}

		public void Unsubscribe<TMessage>(TinyMessageSubscriptionToken subscriptionToken) where TMessage : class, ITinyMessage
		{
			if (subscriptionToken == null) throw new ArgumentNullException("subscriptionToken");
			lock (_Subscriptions)
				_Subscriptions.RemoveAll(s => s.Token == subscriptionToken);
		}

		public void Publish<TMessage>(TMessage message) where TMessage : class, ITinyMessage
		{
			if (message == null) throw new ArgumentNullException("message");
			List<Subscription> targets;
			lock (_Subscriptions)
				targets = _Subscriptions.Where(s => s.MessageType.IsInstanceOfType(message)).ToList();
			foreach (var s in targets)
			{
				// As TinyMessenger does, a failing subscriber does not stop delivery to the others; the error is logged.
				try { if (s.Filter(message)) s.Deliver(message); }
				catch (Exception e) { UnityEngine.Debug.LogError(e.ToString()); }
			}
		}
	}
}
