// Stand-in for Unity 4's engine (namespace UnityEngine), written for this project because Unity
// can't be had here: an 800x600 screen, the camera's rays, renderers, and a GUI that keeps what
// the last OnGUI pass drew (texts, textures and where) for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}

	// A 60 degree vertical field of view from the camera's transform.
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (Camera camera in Object.FindObjectsOfType(typeof(Camera)))
					if (camera.enabled)
						return camera;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		// The camera-space point at depth 1 for a screen position.
		Vector3 Local(Vector3 position)
		{
			float tan = (float)System.Math.Tan(System.Math.PI / 6);
			return new Vector3((position.x / pixelWidth * 2 - 1) * tan * pixelWidth / pixelHeight, (position.y / pixelHeight * 2 - 1) * tan, 1);
		}

		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.rotation * Local(position)); }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * (Local(position) * position.z);
		}
	}

	public class Material
	{
		public Color color = new Color(1, 1, 1, 1);

		public Material() { }
		public Material(Material source) { color = source.color; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Texture : Object { }

	public class GUISkin : Object { }

	public enum ScaleMode { ScaleToFit }

	public class GUIDrawing
	{
		public Rect where;
		public string text;
		public Texture image;
	}

	public static class GUI
	{
		public static List<GUIDrawing> drawn = new List<GUIDrawing>();
		internal static Rect area = new Rect(0, 0, Screen.width, Screen.height);

		public static GUISkin skin { get; set; }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
		{
			drawn.Add(new GUIDrawing { where = position, image = image });
		}
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { GUI.area = screenRect; }
		public static void EndArea() { GUI.area = new Rect(0, 0, Screen.width, Screen.height); }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void FlexibleSpace() { }
		public static void Label(string text) { GUI.drawn.Add(new GUIDrawing { where = GUI.area, text = text }); }
	}
}
