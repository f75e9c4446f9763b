// Stand-in for Unity's UI module, which cannot be had here: the members the scripts use.
namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}
	
	public class Image : Component {
		public Color color;
	}
	
	public class Toggle : Component {
		public bool isOn = true;
	}
}
