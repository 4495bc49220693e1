// Stand-in for Unity's UI graphics (Graphic, Image, Text), Canvas and Sprite.
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		public Rect rect { get; private set; }

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			// Only the rect is kept; the texture, pivot and pixels per unit are dropped, unlike
			// Unity, whose sprite keeps them.
			return new Sprite { rect = rect };
		}
	}

	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera { private get; set; }
		public int sortingOrder { get; set; }
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01 (value); } }

		// Sizes the rect to the sprite's pixels (canvas scale 1).
		public void SetNativeSize ()
		{
			if (m_Sprite != null)
				rectTransform.sizeDelta = new Vector2 (m_Sprite.rect.width, m_Sprite.rect.height);
		}
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}
}
