// A plain stand-in for the engine's UI (namespace UnityEngine.UI): the text and image components hold
// what they show, and draw nothing.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
		public Color color = new Color(1f, 1f, 1f);
	}

	public class Image : MonoBehaviour
	{
		public Color color = new Color(1f, 1f, 1f);
	}
}
