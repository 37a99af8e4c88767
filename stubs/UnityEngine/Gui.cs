// Stand-in for Unity's immediate-mode GUI, screen and input: not Unity's code, only the members
// that the game's scripts call. What is drawn, clicked, typed and pressed goes through Engine.
namespace UnityEngine
{
	public static class GUI
	{
		public static GUISkin skin { get; set; }

		public static void Label(Rect position, string text) => Engine.drawn.Add("label " + text);

		/// <summary>True in the frame after the host clicks a button with this text.</summary>
		public static bool Button(Rect position, string text)
		{
			Engine.drawn.Add("button " + text);
			return Engine.click == text;
		}

		/// <summary>What the host typed, else the text it was given.</summary>
		public static string TextField(Rect position, string text)
		{
			text = Engine.typed ?? text;
			Engine.drawn.Add("field " + text);
			return text;
		}
	}

	public sealed class GUISkin : Object
	{
	}

	public static class Screen
	{
		public static int width => 1024;
		public static int height => 768;
	}

	public enum KeyCode { None = 0, S = 115 }

	public static class Input
	{
		public static Vector3 mousePosition => Engine.mouse;

		public static bool GetMouseButton(int button) => button == 0 && Engine.held;

		public static bool GetKeyDown(KeyCode key) => Engine.key == key;
	}
}
