// Stand-in for Stomt's feedback widget StomtPopup (Stomt): the service is gone; showing and hiding the widget only raise its events.
using UnityEngine;

namespace Stomt
{
	public delegate void StomtAction();

	public class StomtPopup : MonoBehaviour
	{
		public static event StomtAction OnWidgetOpen;
		public static event StomtAction OnWidgetClosed;

		public void ShowWidget() { OnWidgetOpen?.Invoke(); }
		public void HideWidget() { OnWidgetClosed?.Invoke(); }
	}
}
