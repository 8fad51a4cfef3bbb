// Stand-in for UnityEngine.Renderer, SkinnedMeshRenderer, LineRenderer, Material, Mesh, Shader, Texture and
// Texture2D (Unity engine): data holders that keep what is set and draw nothing. As in Unity, a renderer's
// `material` is its own copy of the shared material, made on first use, so setting it changes no other
// renderer; `sharedMaterial(s)` is the one shared with copies of the same object.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows = true;
		Material mat;

		public Material sharedMaterial { get { return mat ?? (mat = new Material((Shader)null)); } set { mat = value; } }
		public Material[] sharedMaterials { get { return new Material[] { sharedMaterial }; } }
		public Material material
		{
			get
			{
				if (sharedMaterial.owner != this) mat = new Material(mat) { owner = this };
				return mat;
			}
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
		public Mesh sharedMesh;
	}

	public class LineRenderer : Renderer
	{
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		internal Renderer owner;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
	}

	public class Mesh : Object
	{
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}
}
