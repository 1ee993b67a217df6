// Stand-in for the Unity engine: rendering types. Nothing is drawn; cameras, renderers, materials and textures keep their values.
namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public enum FilterMode
	{
		Point,
		Bilinear,
		Trilinear
	}

	public enum FontStyle
	{
		Normal,
		Bold,
		Italic,
		BoldAndItalic
	}

	public enum QualityLevel
	{
		Fastest,
		Fast,
		Simple,
		Good,
		Beautiful,
		Fantastic
	}

	/// <summary>Projects through its transform with its field of view (or orthographic size) onto Screen's size.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0.019607844f);

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.gameObject.tag == "MainCamera")
					{
						return c;
					}
				}
				return null;
			}
		}

		static float Aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		/// <summary>Half the view's height at the given distance in front of the camera.</summary>
		float HalfHeight(float distance)
		{
			return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
		}

		/// <summary>x, y from 0 to 1 across the view; z is the distance in front of the camera.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(local.z);
			if (h == 0f)
			{
				return new Vector3(0.5f, 0.5f, local.z);
			}
			return new Vector3(0.5f + local.x / (2f * h * Aspect), 0.5f + local.y / (2f * h), local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * h * Aspect, (position.y - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * local;
		}

		/// <summary>x, y in pixels from the bottom left; z is the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
		}

		/// <summary>From the camera (orthographic: from the point on its plane) through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 onPlane = ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
			if (orthographic)
			{
				return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.rotation * Vector3.forward);
			}
			return new Ray(transform.position, onPlane - transform.position);
		}
	}

	public class Shader : Object
	{
		/// <summary>A shader carrying that name; none is looked up.</summary>
		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Texture : Object
	{
		protected int mWidth;
		protected int mHeight;

		public FilterMode filterMode = FilterMode.Bilinear;

		public int width
		{
			get { return mWidth; }
		}

		public int height
		{
			get { return mHeight; }
		}
	}

	/// <summary>Keeps its size only; pixels and image bytes are dropped.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			mWidth = width;
			mHeight = height;
		}

		public void SetPixel(int x, int y, Color color)
		{
		}

		public void Apply()
		{
		}

		public bool LoadImage(byte[] data)
		{
			return true;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			shader = source.shader;
		}

		/// <summary>Only "_Color" is kept (as color).</summary>
		public void SetColor(string propertyName, Color color)
		{
			if (propertyName == "_Color")
			{
				this.color = color;
			}
		}
	}

	/// <summary>Draws nothing. material and materials give this renderer's own copies of the shared materials, made on first use.</summary>
	public class Renderer : Component
	{
		Material[] shared = new Material[0];
		bool copied;

		public bool enabled = true;
		public Bounds bounds;

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set
			{
				shared = new Material[] { value };
				copied = false;
			}
		}

		/// <summary>A material with default values when the renderer has none.</summary>
		public Material material
		{
			get
			{
				if (shared.Length == 0)
				{
					sharedMaterial = new Material((Shader)null);
				}
				return materials[0];
			}
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				if (!copied)
				{
					for (int i = 0; i < shared.Length; i++)
					{
						shared[i] = shared[i] != null ? new Material(shared[i]) : null;
					}
					copied = true;
				}
				return (Material[])shared.Clone();
			}
			set
			{
				shared = value != null ? (Material[])value.Clone() : new Material[0];
				copied = false;
			}
		}
	}

	public static class RenderSettings
	{
		public static Color fogColor = Color.gray;
		public static float fogDensity = 0.01f;
		public static float fogStartDistance;
		public static float fogEndDistance = 300f;
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	}

	public class LightmapData
	{
		public Texture2D lightmapFar;
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
	}

	public static class QualitySettings
	{
		static int level = (int)QualityLevel.Good;

		public static QualityLevel currentLevel
		{
			get { return (QualityLevel)level; }
			set { level = (int)value; }
		}

		public static int GetQualityLevel()
		{
			return level;
		}

		/// <summary>Clamped to the six levels.</summary>
		public static void SetQualityLevel(int index)
		{
			level = Mathf.Clamp(index, 0, (int)QualityLevel.Fantastic);
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	/// <summary>A fixed 960x640 screen; SetResolution changes nothing.</summary>
	public static class Screen
	{
		public static int sleepTimeout = SleepTimeout.SystemSetting;

		public static int width
		{
			get { return 960; }
		}

		public static int height
		{
			get { return 640; }
		}

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
		}
	}

	public static class GUI
	{
		public static void Label(Rect position, string text)
		{
		}
	}

	/// <summary>Flat ground at height 0.</summary>
	public class Terrain : Component
	{
		/// <summary>The Terrain of an active object, or null when the scene has none.</summary>
		public static Terrain activeTerrain
		{
			get { return FindObjectOfType<Terrain>(); }
		}

		public float SampleHeight(Vector3 worldPosition)
		{
			return 0f;
		}
	}

	/// <summary>Emits nothing; keeps its settings.</summary>
	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public float startLifetime = 5f;
		public float startSpeed = 5f;
		public bool loop = true;
	}

	public struct CharacterInfo
	{
		public float width;
	}

	/// <summary>Renders no glyphs, so GetCharacterInfo finds none.</summary>
	public class Font : Object
	{
		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
		{
			info = new CharacterInfo();
			return false;
		}
	}
}
