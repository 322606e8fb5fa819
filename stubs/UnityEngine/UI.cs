// Stand-in for the Unity engine's UI components: a text, an image and a button, with nothing drawn.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.black;
		public int fontSize { get; set; } = 14;
	}

	public class Image : Behaviour {
		public Sprite sprite { get; set; }
	}

	public class Button : Behaviour {
		public bool interactable { get; set; } = true;

		/// <summary>The image that the button draws with, on the same object.</summary>
		public Image image {
			get { return GetComponent<Image>(); }
		}
	}
}
