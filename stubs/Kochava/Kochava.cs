// Stand-in for the Kochava tracker (Kochava): events are taken and sent nowhere.
namespace Kochava
{
	public enum EventType { Purchase }

	/// <summary>One event with the fields the game fills.</summary>
	public class Event
	{
		public readonly EventType type;
		public double price;
		public string name;
		public string receipt, receiptSignature;

		public Event(EventType standardEventType) { type = standardEventType; }

		public void setReceiptFromGooglePlayStore(string receiptData, string receiptDataSignature) { receipt = receiptData; receiptSignature = receiptDataSignature; }
		public void setReceiptFromAppleAppStoreBase64EncodedString(string receiptData) { receipt = receiptData; }
	}

	public static class Tracker
	{
		public static void SendEvent(Event kochavaEvent) { }
	}
}
