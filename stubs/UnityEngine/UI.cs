// A plain stand-in for the Unity engine's UI (which is not here): a text that holds what it shows.
namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}
}
