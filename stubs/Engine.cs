// Stand-in for the game engine ("GAME") that the viewer drives: plain math types, the engine
// object, a file system rooted at the data folder, meshes and animations read from the
// stand-in's own text formats (see README), skeletons and poses, timer, region and lights.
// It is not the engine; it does the work the viewer's jobs need.
using System;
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
    public struct Ray { public Vec3 origin, direction; }
    public struct Frustum { public int unused; }
    /// <summary>A style name: the string and its hash.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct Name { [FieldOffset(0)] public _STL.basic_string str; [FieldOffset(12)] public int id; }

    /// <summary>Managed objects behind unmanaged engine structs are held by GCHandle ints.</summary>
    public static class Ref
    {
        public static int Alloc(object o) => throw null; // TODO(engine)
        public static T Get<T>(int handle) where T : class => throw null; // TODO(engine)
        public static void Free(int handle) => throw null; // TODO(engine)
    }

    public unsafe struct Engine
    {
        public int data;
        /// <summary>Creates the engine on the data folder and sets Module.__imp_gEngine.</summary>
        public static Engine* Create(string dataFolder) => throw null; // TODO(engine)
        public FileSystem* GetFileSystem() => throw null; // TODO(engine)
    }

    public unsafe struct FileSystem
    {
        public int data;
        /// <summary>Every file under the root, as '/'-separated names relative to it, sorted.</summary>
        public string[] GetFileNames() => throw null; // TODO(engine)
        /// <summary>The full path on disk of a name from GetFileNames.</summary>
        public string GetPath(string name) => throw null; // TODO(engine)
    }

    public unsafe struct Folder { public int data; }

    public unsafe struct GraphicsSystem
    {
        public int data;
        /// <summary>Loads (or returns the loaded) mesh of that file name; null when it fails.</summary>
        public GraphicsMesh* LoadMesh(string name) => throw null; // TODO(engine)
        public GraphicsAnim* LoadAnim(string name) => throw null; // TODO(engine)
        /// <summary>Re-reads from disk every loaded resource marked by Folder_MarkForReload, in place.</summary>
        public void ReloadMarked() => throw null; // TODO(engine)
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
        public int data;
        public static Region* Create() => throw null; // TODO(engine)
        /// <summary>Replaces the lights with those of a light file; false when the file cannot be read.</summary>
        public bool ImportLights(string path) => throw null; // TODO(engine)
        public int GetNumLights() => throw null; // TODO(engine)
        public GraphicsLight* GetLight(int i) => throw null; // TODO(engine)
    }

    public unsafe struct GraphicsShader2 { public int data; }
    public unsafe struct GraphicsTexture { public int data; }

    public unsafe struct GraphicsMesh
    {
        public int data;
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

        public string GetName() => throw null; // TODO(engine) the file name it was loaded from
        public int GetNumVertices() => throw null; // TODO(engine)
        public Vec3 GetVertex(int i) => throw null; // TODO(engine) bind position, model space
        public int GetVertexBone(int i) => throw null; // TODO(engine)
        public int GetNumTriangles() => throw null; // TODO(engine)
        public int FindBone(string name) => throw null; // TODO(engine) -1 when absent
    }

    public unsafe struct GraphicsAnim
    {
        public int data;
        [StructLayout(LayoutKind.Explicit, Size = 28)]
        public struct CallbackPoint { [FieldOffset(0)] public int frame; [FieldOffset(16)] public _STL.basic_string name; }

        public int GetFrameRate() => throw null; // TODO(engine)
        public uint GetNumFrames() => throw null; // TODO(engine)
        public string GetName() => throw null; // TODO(engine)
        public int GetNumBones() => throw null; // TODO(engine) bones the animation drives
        public string GetBoneName(int i) => throw null; // TODO(engine)
        public int GetNumCallbacks() => throw null; // TODO(engine)
        public CallbackPoint* GetCallback(int i) => throw null; // TODO(engine)
        /// <summary>Index of the callback at that frame, or -1.</summary>
        public int FindCallback(int frame) => throw null; // TODO(engine)
        public void RemoveCallback(int index) => throw null; // TODO(engine)
    }

    /// <summary>A set of joints with world transforms (the FFD lattice is one).</summary>
    public unsafe struct Skeleton { public FMat43* joints; public int numJoints; }

    /// <summary>12 bytes: the world transform of each mesh bone, as a vector of FMat43.</summary>
    public unsafe struct SkeletalPose
    {
        public FMat43* start, finish, endOfStorage;
        public int GetNumBones() => throw null; // TODO(engine)
        public FMat43* GetBone(int i) => throw null; // TODO(engine)
        /// <summary>Sizes the pose to the mesh and sets it to the animation at timeMs (frames
        /// interpolated); the bind pose when anim is null. A null mesh empties it.</summary>
        public void Sample(GraphicsMesh* mesh, GraphicsAnim* anim, int timeMs) => throw null; // TODO(engine)
        /// <summary>Where mesh vertex i lies under this pose (its bind position when the pose is empty).</summary>
        public Vec3 Skin(GraphicsMesh* mesh, int i) => throw null; // TODO(engine)
    }
}

internal unsafe partial class Module
{
    /// <summary>The engine global; NativeMethods.gEngine reads the same slot.</summary>
    public static GAME.Engine** __imp_gEngine;

    public static int GraphicsAnimGetFrameRate(GAME.GraphicsAnim* anim) => anim->GetFrameRate();
    public static uint GraphicsAnimGetNumFrames(GAME.GraphicsAnim* anim) => throw null; // TODO(engine)
    public static uint GraphicsMeshGetNumBones(GAME.GraphicsMesh* mesh) => throw null; // TODO(engine)
    public static void RegionUpdate(GAME.Region* region, int elapsedMs) => throw null; // TODO(engine)
    public static void SkeletonGetJointPosition(GAME.Skeleton* skeleton, int i, GAME.Vec3* result) => throw null; // TODO(engine)
    /// <summary>Pausing stops the clock; resuming restarts it from now.</summary>
    public static void TimerPause(GAME.Timer* timer, bool pause) => throw null; // TODO(engine)
    /// <summary>Milliseconds since the last read.</summary>
    public static int TimerRead(GAME.Timer* timer) => throw null; // TODO(engine)
    public static void* bez(uint* engine) => throw null; // TODO(engine) Engine -> GraphicsSystem*
    public static GAME.GraphicsShader2** bgh(GAME.GraphicsMesh* mesh, uint i) => throw null; // TODO(engine)
    public static GAME.GraphicsMesh.FaceSet* bgi(GAME.GraphicsMesh* mesh, uint i) => throw null; // TODO(engine)
    public static uint bgj(GAME.GraphicsMesh* mesh) => throw null; // TODO(engine)
    public static GAME.ABBox* bki(GAME.GraphicsMesh* mesh) => throw null; // TODO(engine)
    public static void bkm(GAME.GraphicsSystem* system, uint anim) => throw null; // TODO(engine) release an animation
    public static void blm(GAME.GraphicsSystem* system, uint shader) => throw null; // TODO(engine) release a shader (0: nothing)
    public static uint blk(GAME.GraphicsShader2* shader, uint id) => throw null; // TODO(engine) sort value of a style
    public static uint bll(GAME.GraphicsShader2* shader, GAME.Name* style) => throw null; // TODO(engine) style id or uint.MaxValue
    public static GAME.Folder* FolderManager_GetRoot(GAME.Engine* engine) => throw null; // TODO(engine)
    public static void Folder_MarkForReload(GAME.Folder* folder, bool recursive) => throw null; // TODO(engine)
}
