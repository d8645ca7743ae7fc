// Stand-in for Unity's UI (UnityEngine.UI: Graphic, Text, Image, Selectable, Button, Toggle, Slider):
// state only, no drawing. Not Unity's code.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		Material mat;
		public float alpha = 1f;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		// Fading is not drawn: the alpha it fades to is kept.
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { this.alpha = alpha; }
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public Sprite overrideSprite;
		public float fillAmount = 1f;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class Button : Selectable { }

	public class Toggle : Selectable
	{
		public bool isOn;
	}

	public class Slider : Selectable
	{
		/// <summary>
		/// Not clamped to a range here, unlike Unity's Slider.
		/// </summary>
		public float value;
	}
}

namespace UnityEngine.SceneManagement
{
	// The scripts import this namespace; their scene calls go through Application.
	public static class SceneManager { }
}

namespace UnityEngine.SocialPlatforms
{
	// The scripts import this namespace and use nothing from it.
	public static class Social { }
}
