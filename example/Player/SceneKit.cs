using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Builds the objects a Unity scene file would hold: positions are local to the parent, in pixels.
static class SceneKit
{
	public static GameObject Make (string name, Transform parent = null, float x = 0, float y = 0, float w = 100, float h = 100)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.SetParent (parent, false);
		go.transform.localPosition = new Vector3 (x, y, 0);
		((RectTransform)go.transform).sizeDelta = new Vector2 (w, h);
		return go;
	}

	public static Image Img (string name, Transform parent, float x, float y, float w, float h)
	{
		return Make (name, parent, x, y, w, h).AddComponent<Image> ();
	}

	public static Text Txt (string name, Transform parent, string text, float x = 0, float y = 0, float w = 200, float h = 40)
	{
		Text t = Make (name, parent, x, y, w, h).AddComponent<Text> ();
		t.text = text;
		t.raycastTarget = false;
		return t;
	}

	// A button with an image and a child label, calling onClick when tapped.
	public static Button Btn (string name, Transform parent, string label, float x, float y, float w, float h, UnityAction onClick = null)
	{
		Image img = Img (name, parent, x, y, w, h);
		Button b = img.gameObject.AddComponent<Button> ();
		b.targetGraphic = img;
		if (label != null)
			Txt ("Text", img.transform, label, 0, 0, w, h);
		if (onClick != null)
			b.onClick.AddListener (onClick);
		return b;
	}

	public static T Add<T> (string name, Transform parent = null, float x = 0, float y = 0, float w = 100, float h = 100) where T : Component
	{
		return Make (name, parent, x, y, w, h).AddComponent<T> ();
	}

	// Sets an inspector field by name, private [SerializeField] ones included.
	public static void Set (object target, string field, object value)
	{
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue (target, value);
	}
}
