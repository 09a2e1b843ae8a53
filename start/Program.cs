// The scene's part, which the Unity editor would hold: the main camera with the app's root and
// the scene-wide scripts, its art and sounds as blank placeholders named after their fields;
// then the engine stand-in's frame loop until the app quits.
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		BuildScene();
		Engine.Run();
		return 0;
	}

	public static void BuildScene()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent(typeof(Camera));
		camera.AddComponent(typeof(AudioSource));
		Fill((G)camera.AddComponent(typeof(G)));
		Fill((SndC)camera.AddComponent(typeof(SndC)));
		Fill((SndL)camera.AddComponent(typeof(SndL)));
		camera.AddComponent(typeof(FileIO_script));
		camera.AddComponent(typeof(InternetIO_script));
		camera.AddComponent(typeof(AudioUtils_script));
		camera.AddComponent(typeof(App_Top_Root));
	}

	/// <summary>Gives each texture, text and clip field a blank placeholder of its name.</summary>
	static void Fill(MonoBehaviour script)
	{
		foreach (FieldInfo field in script.GetType().GetFields())
		{
			Object placeholder = null;
			if (field.FieldType == typeof(Texture2D))
			{
				placeholder = new Texture2D(1, 1, TextureFormat.RGB24, false);
			}
			else if (field.FieldType == typeof(TextAsset))
			{
				placeholder = new TextAsset("");
			}
			else if (field.FieldType == typeof(AudioClip))
			{
				placeholder = new AudioClip();
			}
			if (placeholder != null)
			{
				placeholder.name = field.Name;
				field.SetValue(script, placeholder);
			}
		}
	}
}
