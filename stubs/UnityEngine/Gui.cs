// Stand-in for the Unity engine's immediate-mode GUI, web requests and uGUI components
// (UnityEngine.dll, UnityEngine.UI.dll), not the engine: nothing is drawn. GUI keeps the labels
// and buttons drawn each frame for the host, a button is pressed when the host pressed its text
// or its texture's name, and the text area takes what the host typed. WWW does a real HTTP GET.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum FontStyle { Normal, Bold }
	public enum EventType { Repaint = 7 }

	// The stand-in calls OnGUI once a frame, as its repaint.
	public class Event
	{
		public EventType type = EventType.Repaint;
		public static Event current { get; } = new Event();
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public FontStyle fontStyle;
		public float fixedWidth, fixedHeight;
		public GUIStyleState normal = new GUIStyleState();

		// Half the font size a character and 1.2 font sizes a line: a plain estimate.
		public Vector2 CalcSize(GUIContent content)
		{
			float f = fontSize > 0 ? fontSize : 12;
			return new Vector2(content.text.Length * f / 2, f * 1.2f);
		}

		public float CalcHeight(GUIContent content, float width)
		{
			Vector2 s = CalcSize(content);
			return s.y * Math.Max(1, (float)Math.Ceiling(s.x / width));
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle(), button = new GUIStyle(), toggle = new GUIStyle(), textArea = new GUIStyle();
		public GUIStyle horizontalScrollbar = new GUIStyle(), horizontalScrollbarThumb = new GUIStyle();
		public GUIStyle verticalScrollbar = new GUIStyle(), verticalScrollbarThumb = new GUIStyle();

		public GUIStyle GetStyle(string styleName) { return (GUIStyle)GetType().GetField(styleName).GetValue(this); }
	}

	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();

		public static void Label(Rect position, string text) { EngineHost.labels.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
		public static bool Button(Rect position, string text) { return EngineHost.Pressed(text); }
		public static bool Button(Rect position, Texture image) { return EngineHost.Pressed(image == null ? null : image.name); }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static void EndScrollView() { }

		public static string TextArea(Rect position, string text, int maxLength)
		{
			text = EngineHost.TakeTyped() ?? text;
			return text.Length > maxLength ? text.Substring(0, maxLength) : text;
		}
	}

	// A GET through .NET's HttpClient, which honours the standard http_proxy setting; a coroutine
	// that yields it waits until it is done.
	public class WWW
	{
		static readonly Lazy<HttpClient> client = new Lazy<HttpClient>(() => new HttpClient { Timeout = TimeSpan.FromSeconds(10) });
		readonly Task<string> request;

		public WWW(string url) { request = client.Value.GetStringAsync(url); }

		public string text { get { Wait(); return request.IsCompletedSuccessfully ? request.Result : ""; } }

		internal void Wait()
		{
			try { request.Wait(); }
			catch (AggregateException) { }
		}

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
		public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class InputField : Behaviour { public string text = ""; }
	public class Button : Behaviour { }
	public class Image : Behaviour { public Color color = new Color(1, 1, 1); }
	public class Toggle : Behaviour { public bool isOn; }
}
