// Stand-in for the game engine ("GAME") that the viewer drives: plain math types, the engine
// object, a file system rooted at the data folder, meshes and animations read from the
// stand-in's own text formats (see README), skeletons and poses, timer, region and lights.
// It is not the engine; it does the work the viewer's jobs need.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace GAME
{
	public struct Vec2 { public float x, y; }
	public struct Vec3
	{
		public float x, y, z;
		public Vec3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vec3 operator +(Vec3 a, Vec3 b) => new Vec3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vec3 operator -(Vec3 a, Vec3 b) => new Vec3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vec3 operator *(Vec3 a, float s) => new Vec3(a.x * s, a.y * s, a.z * s);
		public static float Dot(Vec3 a, Vec3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vec3 Cross(Vec3 a, Vec3 b) => new Vec3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public float Length() => (float)Math.Sqrt(Dot(this, this));
		public Vec3 Normalized() { float l = Length(); return l > 0 ? this * (1 / l) : this; }
	}
	public struct Color { public float r, g, b, a; }
	public unsafe struct Mat4 { public fixed float m[16]; }
	/// <summary>Rotation rows (x, y, z axes) then the position at +36.</summary>
	public struct FMat43
	{
		public Vec3 xAxis, yAxis, zAxis, position;
		public static FMat43 Identity => new FMat43 { xAxis = new Vec3(1, 0, 0), yAxis = new Vec3(0, 1, 0), zAxis = new Vec3(0, 0, 1) };
		/// <summary>A turn of angle radians about a unit axis.</summary>
		public static FMat43 Rotation(Vec3 axis, float angle)
		{
			float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle), t = 1 - c;
			Vec3 a = axis;
			return new FMat43
			{
				xAxis = new Vec3(t * a.x * a.x + c, t * a.x * a.y + s * a.z, t * a.x * a.z - s * a.y),
				yAxis = new Vec3(t * a.x * a.y - s * a.z, t * a.y * a.y + c, t * a.y * a.z + s * a.x),
				zAxis = new Vec3(t * a.x * a.z + s * a.y, t * a.y * a.z - s * a.x, t * a.z * a.z + c),
			};
		}
		/// <summary>The direction v (in this space) in the parent space.</summary>
		public Vec3 Rotate(Vec3 v) => xAxis * v.x + yAxis * v.y + zAxis * v.z;
		/// <summary>The point p (in this space) in the parent space.</summary>
		public Vec3 Transform(Vec3 p) => Rotate(p) + position;
		/// <summary>parent * local: local's space placed in parent's.</summary>
		public static FMat43 Mul(FMat43 parent, FMat43 local) => new FMat43
		{
			xAxis = parent.Rotate(local.xAxis), yAxis = parent.Rotate(local.yAxis),
			zAxis = parent.Rotate(local.zAxis), position = parent.Transform(local.position),
		};
		/// <summary>The inverse of a rotation plus translation.</summary>
		public FMat43 InverseRigid()
		{
			var r = new FMat43
			{
				xAxis = new Vec3(xAxis.x, yAxis.x, zAxis.x), yAxis = new Vec3(xAxis.y, yAxis.y, zAxis.y),
				zAxis = new Vec3(xAxis.z, yAxis.z, zAxis.z),
			};
			r.position = r.Rotate(position) * -1;
			return r;
		}
	}
	public struct Coords { public FMat43 transform; }
	public struct ABBox { public Vec3 min, max; }
	public struct Ray { }
	public struct Frustum { }
	/// <summary>A style name: the string and its hash.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 16)]
	public struct Name { [FieldOffset(0)] public _STL.basic_string str; [FieldOffset(12)] public int id; }

	/// <summary>Managed objects behind unmanaged engine structs are held by GCHandle ints.</summary>
	public static class Ref
	{
		public static int Alloc(object o) => (int)GCHandle.ToIntPtr(GCHandle.Alloc(o));
		public static T Get<T>(int handle) where T : class => (T)GCHandle.FromIntPtr((IntPtr)handle).Target;
		public static void Free(int handle) => GCHandle.FromIntPtr((IntPtr)handle).Free();
	}

	/// <summary>The stand-in's text files: words per line, '#' starts a comment.</summary>
	static unsafe class TextFile
	{
		public static IEnumerable<string[]> Lines(string path)
		{
			foreach (string line in File.ReadAllLines(path))
			{
				string[] t = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (t.Length > 0) yield return t;
			}
		}
		public static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
		public static Vec3 V(string[] t, int i) => new Vec3(F(t[i]), F(t[i + 1]), F(t[i + 2]));
		/// <summary>The failures of reading a bad or missing file.</summary>
		public static bool Bad(Exception e) => e is IOException || e is UnauthorizedAccessException || e is FormatException
			|| e is OverflowException || e is IndexOutOfRangeException || e is ArgumentException;
		public static void* Alloc(int bytes) => bytes == 0 ? null : Module.Allocate((uint)bytes);
	}

	public unsafe struct Engine
	{
		public FileSystem* fileSystem;
		public GraphicsSystem* graphics;
		public Folder* root;
		/// <summary>Creates the engine on the data folder and sets Module.__imp_gEngine.</summary>
		public static Engine* Create(string dataFolder)
		{
			var e = (Engine*)Module.Allocate((uint)sizeof(Engine));
			e->fileSystem = (FileSystem*)Module.Allocate((uint)sizeof(FileSystem));
			e->fileSystem->data = Ref.Alloc(Path.GetFullPath(dataFolder).TrimEnd(Path.DirectorySeparatorChar));
			e->graphics = (GraphicsSystem*)Module.Allocate((uint)sizeof(GraphicsSystem));
			e->graphics->data = Ref.Alloc(new GraphicsSystem.Cache { files = e->fileSystem });
			e->root = (Folder*)Module.Allocate((uint)sizeof(Folder));
			e->root->data = Ref.Alloc("");
			if (Module.__imp_gEngine == null) Module.__imp_gEngine = (Engine**)Module.Allocate((uint)sizeof(Engine*));
			*Module.__imp_gEngine = e;
			return e;
		}
		public FileSystem* GetFileSystem() => fileSystem;
	}

	public unsafe struct FileSystem
	{
		public int data;   // Ref: the root folder's full path
		/// <summary>Every file under the root, as '/'-separated names relative to it, sorted.</summary>
		public string[] GetFileNames()
		{
			string root = Ref.Get<string>(data);
			string[] names = Directory.GetFiles(root, "*", SearchOption.AllDirectories)
				.Select(f => f.Substring(root.Length + 1).Replace(Path.DirectorySeparatorChar, '/')).ToArray();
			Array.Sort(names, StringComparer.Ordinal);
			return names;
		}
		/// <summary>The full path on disk of a name: the file whose name equals it ignoring case, as the
		/// engine found files; a name with no such file stays as given.</summary>
		public string GetPath(string name)
		{
			string root = Ref.Get<string>(data);
			if (!File.Exists(Path.Combine(root, name)))
				name = GetFileNames().FirstOrDefault(f => string.Equals(f, name, StringComparison.OrdinalIgnoreCase)) ?? name;
			return Path.Combine(root, name.Replace('/', Path.DirectorySeparatorChar));
		}
	}

	public unsafe struct Folder { public int data; }   // Ref: its path relative to the root ("" the root)

	public unsafe struct GraphicsSystem
	{
		public int data;   // Ref: the Cache
		/// <summary>Loaded resources by file name, and the names marked for reload.</summary>
		internal class Cache
		{
			public FileSystem* files;
			public Dictionary<string, IntPtr> meshes = new Dictionary<string, IntPtr>(), anims = new Dictionary<string, IntPtr>();
			public HashSet<string> marked = new HashSet<string>();
		}
		Cache C => Ref.Get<Cache>(data);

		/// <summary>Loads (or returns the loaded) mesh of that file name; null when it fails.</summary>
		public GraphicsMesh* LoadMesh(string name)
		{
			Cache c = C;
			if (c.meshes.TryGetValue(name, out IntPtr p)) return (GraphicsMesh*)p;
			if (!GraphicsMesh.Read(name, c.files->GetPath(name), out GraphicsMesh m)) return null;
			var mesh = (GraphicsMesh*)Module.Allocate((uint)sizeof(GraphicsMesh));
			*mesh = m;
			c.meshes[name] = (IntPtr)mesh;
			return mesh;
		}
		/// <summary>As LoadMesh; each load holds the animation once more until Module.GraphicsSystemReleaseAnim releases it.</summary>
		public GraphicsAnim* LoadAnim(string name)
		{
			Cache c = C;
			if (c.anims.TryGetValue(name, out IntPtr p)) { ((GraphicsAnim*)p)->refs++; return (GraphicsAnim*)p; }
			if (!GraphicsAnim.Read(name, c.files->GetPath(name), out GraphicsAnim a)) return null;
			var anim = (GraphicsAnim*)Module.Allocate((uint)sizeof(GraphicsAnim));
			*anim = a;
			c.anims[name] = (IntPtr)anim;
			return anim;
		}
		/// <summary>Re-reads from disk every loaded resource marked by Folder_MarkForReload, in place
		/// (same pointers; a file that no longer reads keeps its old content).</summary>
		public void ReloadMarked()
		{
			Cache c = C;
			foreach (string name in c.marked)
			{
				if (c.meshes.TryGetValue(name, out IntPtr p) && GraphicsMesh.Read(name, c.files->GetPath(name), out GraphicsMesh m))
				{
					((GraphicsMesh*)p)->Free();
					*(GraphicsMesh*)p = m;
				}
				if (c.anims.TryGetValue(name, out p) && GraphicsAnim.Read(name, c.files->GetPath(name), out GraphicsAnim a))
				{
					a.refs = ((GraphicsAnim*)p)->refs;
					((GraphicsAnim*)p)->Free();
					*(GraphicsAnim*)p = a;
				}
			}
			c.marked.Clear();
		}
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct Timer { public long last; public bool paused; }

	[StructLayout(LayoutKind.Explicit, Size = 96)]
	public struct GraphicsLight
	{
		[FieldOffset(0)] public int type; // 0 ambient, 1 directional, 2 point
		[FieldOffset(4)] public Color color;
		[FieldOffset(20)] public Vec3 direction;
		[FieldOffset(32)] public Vec3 position;
		[FieldOffset(44)] public float range;
	}

	public unsafe struct Region
	{
		public GraphicsLight* lights; public int numLights;
		public static Region* Create() => (Region*)Module.Allocate((uint)sizeof(Region));
		/// <summary>Replaces the lights with those of a light file; false when the file cannot be read.</summary>
		public bool ImportLights(string path)
		{
			var list = new List<GraphicsLight>();
			try
			{
				foreach (string[] t in TextFile.Lines(path))
				{
					var l = new GraphicsLight { type = Array.IndexOf(new[] { "ambient", "directional", "point" }, t[0]), color = new Color { r = TextFile.F(t[1]), g = TextFile.F(t[2]), b = TextFile.F(t[3]), a = 1 } };
					if (l.type < 0) return false;
					if (l.type == 1) l.direction = TextFile.V(t, 4).Normalized();
					if (l.type == 2) { l.position = TextFile.V(t, 4); l.range = TextFile.F(t[7]); }
					list.Add(l);
				}
			}
			catch (Exception e) when (TextFile.Bad(e)) { return false; }
			Module.Deallocate(lights, (uint)(numLights * sizeof(GraphicsLight)));
			lights = (GraphicsLight*)TextFile.Alloc(list.Count * sizeof(GraphicsLight));
			for (int i = 0; i < list.Count; i++) lights[i] = list[i];
			numLights = list.Count;
			return true;
		}
		public int GetNumLights() => numLights;
		public GraphicsLight* GetLight(int i) => lights + i;
	}

	/// <summary>A mesh's material: its fill colour and the render styles it has.</summary>
	public unsafe struct GraphicsShader2
	{
		public int data;   // the colour, 0xRRGGBB
		public int names;  // Ref: string[] of its name, then its style names
		public int refs;   // the mesh holds one; Module.GraphicsSystemReleaseShader drops one
		public uint index; // in its mesh
		internal static void Release(GraphicsShader2* s)
		{
			if (s == null || --s->refs > 0) return;
			Ref.Free(s->names);
			Module.Deallocate(s, (uint)sizeof(GraphicsShader2));
		}
	}
	public unsafe struct GraphicsTexture { public int data; }

	public unsafe struct GraphicsMesh
	{
		public int data;   // Ref: Data
		public FaceSet* faceSets; public uint numFaceSets;
		public GraphicsShader2** shaders; public uint numShaders;
		public Bone* bones; public uint numBones;
		public ABBox bounds;

		[StructLayout(LayoutKind.Explicit, Size = 52)]
		public struct Bone
		{
			[FieldOffset(0)] public int parent;          // -1 for a root
			[FieldOffset(4)] public Vec3 position;       // bind position, model space
			[FieldOffset(16)] public _STL.basic_string name;
			[FieldOffset(28)] public Vec3 hitMin;        // hit box, relative to the bone
			[FieldOffset(40)] public Vec3 hitMax;        // hitMin == hitMax: no hit box
		}
		public struct FaceSet { public uint shader; public int firstTriangle; public int numTriangles; }
		internal class Data { public string name; public string[] bones; public Vec3[] vertices; public int[] vertexBones, indices; }
		Data D => Ref.Get<Data>(data);

		public string GetName() => D.name;
		public int GetNumVertices() => D.vertices.Length;
		public Vec3 GetVertex(int i) => D.vertices[i];
		public int GetVertexBone(int i) => D.vertexBones[i];
		public int GetNumTriangles() => D.indices.Length / 3;
		/// <summary>The vertex at corner 0..2 of triangle i.</summary>
		public int GetTriangleVertex(int i, int corner) => D.indices[i * 3 + corner];
		public int FindBone(string name) => Array.IndexOf(D.bones, name);

		/// <summary>Reads a .msh file (see README); false when it is missing or malformed.</summary>
		internal static bool Read(string name, string path, out GraphicsMesh m)
		{
			m = default;
			var bones = new List<(string name, int parent, Vec3 pos, Vec3 min, Vec3 max)>();
			var shaders = new List<(string[] names, int color)>();
			var verts = new List<Vec3>(); var vertBones = new List<int>(); var idx = new List<int>(); var sets = new List<FaceSet>();
			try
			{
				foreach (string[] t in TextFile.Lines(path))
					switch (t[0])
					{
						case "bone":
							int parent = t[2] == "-" ? -1 : bones.FindIndex(b => b.name == t[2]);
							if (parent < 0 && t[2] != "-") return false;
							bool hit = t.Length > 6;
							bones.Add((t[1], parent, TextFile.V(t, 3), hit ? TextFile.V(t, 6) : default, hit ? TextFile.V(t, 9) : default));
							break;
						case "shader": shaders.Add((t.Skip(3).Prepend(t[1]).ToArray(), int.Parse(t[2], NumberStyles.HexNumber))); break;
						case "v":
							vertBones.Add(int.Parse(t[1]));
							if ((uint)vertBones[vertBones.Count - 1] >= (uint)bones.Count) return false;
							verts.Add(TextFile.V(t, 2));
							break;
						case "faces":
							if (uint.Parse(t[1]) >= (uint)shaders.Count) return false;
							sets.Add(new FaceSet { shader = uint.Parse(t[1]), firstTriangle = idx.Count / 3 });
							break;
						case "t":
							if (sets.Count == 0 || (t.Length - 1) % 3 != 0) return false;
							idx.AddRange(t.Skip(1).Select(int.Parse));
							break;
						default: return false;
					}
			}
			catch (Exception e) when (TextFile.Bad(e)) { return false; }
			if (idx.Any(i => (uint)i >= (uint)verts.Count)) return false;

			m.data = Ref.Alloc(new Data { name = name, bones = bones.Select(b => b.name).ToArray(), vertices = verts.ToArray(), vertexBones = vertBones.ToArray(), indices = idx.ToArray() });
			m.numBones = (uint)bones.Count;
			m.bones = (Bone*)TextFile.Alloc(bones.Count * sizeof(Bone));
			for (int i = 0; i < bones.Count; i++)
			{
				Bone* b = m.bones + i;
				b->parent = bones[i].parent; b->position = bones[i].pos; b->hitMin = bones[i].min; b->hitMax = bones[i].max;
				Module.StringConstruct(&b->name, bones[i].name);
			}
			m.numShaders = (uint)shaders.Count;
			m.shaders = (GraphicsShader2**)TextFile.Alloc(shaders.Count * sizeof(GraphicsShader2*));
			for (int i = 0; i < shaders.Count; i++)
			{
				var s = m.shaders[i] = (GraphicsShader2*)Module.Allocate((uint)sizeof(GraphicsShader2));
				s->data = shaders[i].color; s->names = Ref.Alloc(shaders[i].names); s->refs = 1; s->index = (uint)i;
			}
			m.numFaceSets = (uint)sets.Count;
			m.faceSets = (FaceSet*)TextFile.Alloc(sets.Count * sizeof(FaceSet));
			for (int i = 0; i < sets.Count; i++)
			{
				m.faceSets[i] = sets[i];
				m.faceSets[i].numTriangles = (i + 1 < sets.Count ? sets[i + 1].firstTriangle : idx.Count / 3) - sets[i].firstTriangle;
			}
			if (verts.Count > 0)
				m.bounds = new ABBox { min = new Vec3(verts.Min(v => v.x), verts.Min(v => v.y), verts.Min(v => v.z)), max = new Vec3(verts.Max(v => v.x), verts.Max(v => v.y), verts.Max(v => v.z)) };
			return true;
		}
		internal void Free()
		{
			for (int i = 0; i < numBones; i++) Module.BoneDestruct(bones + i);
			for (int i = 0; i < numShaders; i++) GraphicsShader2.Release(shaders[i]);
			Module.Deallocate(bones, (uint)(numBones * sizeof(Bone)));
			Module.Deallocate(shaders, (uint)(numShaders * sizeof(GraphicsShader2*)));
			Module.Deallocate(faceSets, (uint)(numFaceSets * sizeof(FaceSet)));
			Ref.Free(data);
		}
	}

	public unsafe struct GraphicsAnim
	{
		public int data;   // Ref: Data
		public int refs;   // LoadAnim adds one, Module.GraphicsSystemReleaseAnim drops one
		public CallbackPoint* callbacks; public int numCallbacks;
		[StructLayout(LayoutKind.Explicit, Size = 28)]
		public struct CallbackPoint { [FieldOffset(0)] public int frame; [FieldOffset(16)] public _STL.basic_string name; }
		internal struct Key { public float frame; public Vec3 move, turn; }
		internal class Data
		{
			public string name; public int rate, frames;
			public List<string> bones = new List<string>();
			public Dictionary<string, List<Key>> keys = new Dictionary<string, List<Key>>();
			/// <summary>The bone's offset from bind and Euler degrees at a frame; false when no keys drive it.</summary>
			public bool Sample(string bone, float frame, out Vec3 move, out Vec3 turn)
			{
				move = turn = default;
				if (!keys.TryGetValue(bone, out List<Key> k)) return false;
				int i = 0;
				while (i < k.Count - 1 && k[i + 1].frame <= frame) i++;
				Key a = k[i], b = i + 1 < k.Count ? k[i + 1] : a;
				float u = b.frame > a.frame ? Math.Max(0, (frame - a.frame) / (b.frame - a.frame)) : 0;
				move = a.move + (b.move - a.move) * u;
				turn = a.turn + (b.turn - a.turn) * u;
				return true;
			}
		}
		Data D => Ref.Get<Data>(data);

		public int GetFrameRate() => D.rate;
		public uint GetNumFrames() => (uint)D.frames;
		/// <summary>The file name it was loaded from.</summary>
		public string GetName() => D.name;
		public int GetNumBones() => D.bones.Count;
		public string GetBoneName(int i) => D.bones[i];
		public int GetNumCallbacks() => numCallbacks;
		public CallbackPoint* GetCallback(int i) => callbacks + i;
		/// <summary>Index of the callback at that frame, or -1.</summary>
		public int FindCallback(int frame)
		{
			for (int i = 0; i < numCallbacks; i++) if (callbacks[i].frame == frame) return i;
			return -1;
		}
		public void RemoveCallback(int index)
		{
			if ((uint)index >= (uint)numCallbacks) return;
			Module.CallbackPointDestruct(callbacks + index);
			Module.memmove(callbacks + index, callbacks + index + 1, (uint)((numCallbacks - index - 1) * sizeof(CallbackPoint)));
			numCallbacks--;
		}

		/// <summary>Reads a .anm file (see README); false when it is missing or malformed.</summary>
		internal static bool Read(string name, string path, out GraphicsAnim a)
		{
			a = default;
			var d = new Data { name = name };
			var callbacks = new List<(int frame, string name)>();
			try
			{
				foreach (string[] t in TextFile.Lines(path))
					switch (t[0])
					{
						case "rate": d.rate = int.Parse(t[1]); break;
						case "frames": d.frames = int.Parse(t[1]); break;
						case "key":
							if (!d.keys.TryGetValue(t[1], out List<Key> k)) { d.bones.Add(t[1]); d.keys[t[1]] = k = new List<Key>(); }
							k.Add(new Key { frame = int.Parse(t[2]), move = TextFile.V(t, 3), turn = TextFile.V(t, 6) });
							break;
						case "callback": callbacks.Add((int.Parse(t[1]), t[2])); break;
						default: return false;
					}
			}
			catch (Exception e) when (TextFile.Bad(e)) { return false; }
			if (d.rate <= 0 || d.frames <= 0) return false;
			foreach (List<Key> k in d.keys.Values) k.Sort((x, y) => x.frame.CompareTo(y.frame));
			a.data = Ref.Alloc(d);
			a.refs = 1;
			a.numCallbacks = callbacks.Count;
			a.callbacks = (CallbackPoint*)TextFile.Alloc(callbacks.Count * sizeof(CallbackPoint));
			for (int i = 0; i < callbacks.Count; i++)
			{
				a.callbacks[i].frame = callbacks[i].frame;
				Module.StringConstruct(&a.callbacks[i].name, callbacks[i].name);
			}
			return true;
		}
		internal void Free()
		{
			for (int i = 0; i < numCallbacks; i++) Module.CallbackPointDestruct(callbacks + i);
			Module.Deallocate(callbacks, (uint)(numCallbacks * sizeof(CallbackPoint)));
			Ref.Free(data);
		}
	}

	/// <summary>A set of joints with world transforms (the FFD lattice is one).</summary>
	public unsafe struct Skeleton { public FMat43* joints; }

	/// <summary>12 bytes: the world transform of each mesh bone, as a vector of FMat43.</summary>
	public unsafe struct SkeletalPose
	{
		public FMat43* start, finish, endOfStorage;
		public int GetNumBones() => (int)(finish - start);
		public FMat43* GetBone(int i) => start + i;
		/// <summary>Sizes the pose to the mesh and sets it to the animation at timeMs (frames
		/// interpolated); the bind pose when anim is null. A null mesh empties it.</summary>
		public void Sample(GraphicsMesh* mesh, GraphicsAnim* anim, int timeMs)
		{
			int n = mesh == null ? 0 : (int)mesh->numBones;
			if (endOfStorage - start < n)
			{
				Module.Deallocate(start, (uint)((byte*)endOfStorage - (byte*)start));
				start = (FMat43*)Module.Allocate((uint)(n * sizeof(FMat43)));
				endOfStorage = start + n;
			}
			finish = start + n;
			if (n == 0) return;
			string[] names = Ref.Get<GraphicsMesh.Data>(mesh->data).bones;
			GraphicsAnim.Data a = anim == null ? null : Ref.Get<GraphicsAnim.Data>(anim->data);
			float frame = a == null ? 0 : Math.Max(0, Math.Min(timeMs * (float)a.rate / 1000, a.frames - 1));
			for (int i = 0; i < n; i++)
			{
				GraphicsMesh.Bone* b = mesh->bones + i;
				FMat43 local = FMat43.Identity;
				if (a != null && a.Sample(names[i], frame, out Vec3 move, out Vec3 turn))
				{
					const float r = (float)Math.PI / 180;
					local = FMat43.Mul(FMat43.Mul(FMat43.Rotation(new Vec3(0, 0, 1), turn.z * r), FMat43.Rotation(new Vec3(0, 1, 0), turn.y * r)),
						FMat43.Rotation(new Vec3(1, 0, 0), turn.x * r));
					local.position = move;
				}
				local.position = local.position + b->position - (b->parent >= 0 ? mesh->bones[b->parent].position : default);
				start[i] = b->parent >= 0 ? FMat43.Mul(start[b->parent], local) : local;
			}
		}
		/// <summary>Where mesh vertex i lies under this pose (its bind position when the pose is empty).</summary>
		public Vec3 Skin(GraphicsMesh* mesh, int i)
		{
			Vec3 v = mesh->GetVertex(i);
			int b = mesh->GetVertexBone(i);
			return b < GetNumBones() ? start[b].Transform(v - mesh->bones[b].position) : v;
		}
	}
}

internal unsafe partial class Module
{
	/// <summary>The engine global; NativeMethods.gEngine reads the same slot.</summary>
	public static GAME.Engine** __imp_gEngine;

	public static int GraphicsAnimGetFrameRate(GAME.GraphicsAnim* anim) => anim->GetFrameRate();
	public static uint GraphicsAnimGetNumFrames(GAME.GraphicsAnim* anim) => anim->GetNumFrames();
	public static uint GraphicsMeshGetNumBones(GAME.GraphicsMesh* mesh) => mesh->numBones;
	/// <summary>The stand-in's lights hold still: nothing in a region changes with time.</summary>
	public static void RegionUpdate(GAME.Region* region, int elapsedMs) { }
	public static void SkeletonGetJointPosition(GAME.Skeleton* skeleton, int i, GAME.Vec3* result) => *result = skeleton->joints[i].position;
	/// <summary>Pausing stops the clock; resuming a paused clock restarts it from now.</summary>
	public static void TimerPause(GAME.Timer* timer, bool pause)
	{
		if (timer->paused && !pause) timer->last = Stopwatch.GetTimestamp();
		timer->paused = pause;
	}
	/// <summary>Milliseconds since the last read (0 on the first read and while paused).</summary>
	public static int TimerRead(GAME.Timer* timer)
	{
		long now = Stopwatch.GetTimestamp();
		if (timer->paused || timer->last == 0) { timer->last = now; return 0; }
		int ms = (int)((now - timer->last) * 1000 / Stopwatch.Frequency);
		timer->last += ms * Stopwatch.Frequency / 1000;
		return ms;
	}
	public static void* EngineGetGraphicsSystem(uint* engine) => ((GAME.Engine*)engine)->graphics;
	public static GAME.GraphicsShader2** GraphicsMeshGetShaderSlot(GAME.GraphicsMesh* mesh, uint i) => mesh->shaders + i;
	public static GAME.GraphicsMesh.FaceSet* GraphicsMeshGetFaceSet(GAME.GraphicsMesh* mesh, uint i) => mesh->faceSets + i;
	public static uint GraphicsMeshGetNumFaceSets(GAME.GraphicsMesh* mesh) => mesh->numFaceSets;
	public static GAME.ABBox* GraphicsMeshGetBounds(GAME.GraphicsMesh* mesh) => &mesh->bounds;
	/// <summary>Releases an animation: the last release drops it from the cache and frees it.</summary>
	public static void GraphicsSystemReleaseAnim(GAME.GraphicsSystem* system, uint anim)
	{
		var a = (GAME.GraphicsAnim*)anim;
		if (a == null || --a->refs > 0) return;
		var cache = GAME.Ref.Get<GAME.GraphicsSystem.Cache>(system->data);
		cache.anims.Remove(a->GetName());
		cache.marked.Remove(a->GetName());
		a->Free();
		Deallocate(a, (uint)sizeof(GAME.GraphicsAnim));
	}
	/// <summary>Releases a shader (0: nothing); the last release frees it.</summary>
	public static void GraphicsSystemReleaseShader(GAME.GraphicsSystem* system, uint shader) => GAME.GraphicsShader2.Release((GAME.GraphicsShader2*)shader);
	/// <summary>Sort value of a style: the shader's place in its mesh, then the style.</summary>
	public static uint GraphicsShader2GetStyleSortKey(GAME.GraphicsShader2* shader, uint id) => shader->index * 256 + id;
	/// <summary>Index of the style among the shader's style names, or uint.MaxValue.</summary>
	public static uint GraphicsShader2FindStyle(GAME.GraphicsShader2* shader, GAME.Name* style)
	{
		string[] names = GAME.Ref.Get<string[]>(shader->names);
		int i = Array.IndexOf(names, StringValue(&style->str), 1);
		return i < 0 ? uint.MaxValue : (uint)(i - 1);
	}
	public static GAME.Folder* FolderManager_GetRoot(GAME.Engine* engine) => engine->root;
	/// <summary>Marks the loaded resources in the folder (and its subfolders when recursive) for
	/// GraphicsSystem.ReloadMarked.</summary>
	public static void Folder_MarkForReload(GAME.Folder* folder, bool recursive)
	{
		string path = GAME.Ref.Get<string>(folder->data);
		var cache = GAME.Ref.Get<GAME.GraphicsSystem.Cache>((*__imp_gEngine)->graphics->data);
		foreach (string name in cache.meshes.Keys.Concat(cache.anims.Keys))
		{
			int slash = name.LastIndexOf('/');
			string dir = slash < 0 ? "" : name.Substring(0, slash);
			if (dir == path || recursive && (path == "" || dir.StartsWith(path + "/"))) cache.marked.Add(name);
		}
	}
}
