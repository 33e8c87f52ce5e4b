// Stand-in for the Kochava tracker (Kochava): events are taken and sent nowhere.
namespace Kochava
{
	public enum EventType { Purchase }

	/// <summary>One event with the fields the game fills (sent nowhere, so the kind and the receipt are not kept).</summary>
	public class Event
	{
		public double price;
		public string name;

		public Event(EventType standardEventType) { }

		public void setReceiptFromGooglePlayStore(string receiptData, string receiptDataSignature) { }
		public void setReceiptFromAppleAppStoreBase64EncodedString(string receiptData) { }
	}

	public static class Tracker
	{
		public static void SendEvent(Event kochavaEvent) { }
	}
}
