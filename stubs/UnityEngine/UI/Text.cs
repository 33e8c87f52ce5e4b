// Stand-in for Unity's UI Text (UnityEngine.UI): a uGUI label that keeps its text, drawing nothing.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		[SerializeField] string m_Text = "";
		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}
}
