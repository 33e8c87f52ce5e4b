// Stand-in for TinyMessenger (TinyIoC's message hub): typed publish/subscribe with subscription tokens.
using System;
using System.Collections.Generic;
using System.Linq;

namespace TinyMessenger
{
	/// <summary>A message that the hub delivers.</summary>
	public interface ITinyMessage
	{
	}

	/// <summary>Base class for messages. The game's messages pass no sender (null), and nothing asks for one, so none is kept.</summary>
	public abstract class TinyMessageBase : ITinyMessage
	{
		protected TinyMessageBase(object sender) { }
	}

	/// <summary>Names one subscription, to unsubscribe it.</summary>
	public sealed class TinyMessageSubscriptionToken
	{
	}

	/// <summary>Delivers each published message to the subscribers of its type (and of its base types), in subscription order.</summary>
	public sealed class TinyMessengerHub
	{
		sealed class Subscription
		{
			public TinyMessageSubscriptionToken Token;
			public Type MessageType;
			public Action<object> Deliver;
		}

		readonly List<Subscription> _Subscriptions = new List<Subscription>();

		public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage
		{
			if (deliveryAction == null) throw new ArgumentNullException("deliveryAction");
			var token = new TinyMessageSubscriptionToken();
			lock (_Subscriptions)
				_Subscriptions.Add(new Subscription { Token = token, MessageType = typeof(TMessage), Deliver = m => deliveryAction((TMessage)m) });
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
				try { s.Deliver(message); }
				catch (Exception e) { UnityEngine.Debug.LogError(e.ToString()); }
			}
		}
	}
}
