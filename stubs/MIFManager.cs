// Stand-in for the game engine's MIF manager: a model's attach points (with their gizmo),
// rigid bodies, joints and fused bones, and the load and save of that data in the
// stand-in's plain text MIF format (see README). It keeps the offsets that the viewer's
// inline accessors read.
using System;
using System.Runtime.InteropServices;

namespace GAME
{
    [StructLayout(LayoutKind.Explicit, Size = 116)]
    public unsafe struct AttachPoint
    {
        [FieldOffset(0)] public _STL.basic_string mAttachPointName;
        [FieldOffset(12)] public _STL.basic_string mBoneName;
        [FieldOffset(24)] public _STL.basic_string mRecordName;
        [FieldOffset(36)] public int mBlend;
        [FieldOffset(40)] public int mFrame;            // index of the bone it hangs from, -1 none
        [FieldOffset(44)] public FMat43 mTransform;     // relative to that bone
        [FieldOffset(92)] public _STL.bl mEmitters;     // vector of strings
    }

    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public unsafe struct AttachedEntity { [FieldOffset(0)] public _STL.basic_string name; [FieldOffset(12)] public Entity* entity; }

    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public unsafe struct CreateEntity { [FieldOffset(0)] public _STL.basic_string name; }

    [StructLayout(LayoutKind.Explicit, Size = 188)]
    public unsafe struct RigidBodyDescription
    {
        [FieldOffset(0)] public _STL.basic_string fFromName;   // bone the body starts at
        [FieldOffset(12)] public _STL.basic_string fToName;    // bone it reaches to
        [FieldOffset(24)] public Vec3 fExtents;
        [FieldOffset(36)] public float fDensity;
        [FieldOffset(40)] public bool fCollides;
        [FieldOffset(41)] public bool fShowFallSound;
        [FieldOffset(44)] public int fFromBone;
        [FieldOffset(48)] public int fToBone;
        [FieldOffset(185)] public bool fEdit;                  // highlighted in the view
    }

    [StructLayout(LayoutKind.Explicit, Size = 48)]
    public unsafe struct JointDescription
    {
        [FieldOffset(0)] public int fBody0;
        [FieldOffset(4)] public int fBody1;
        [FieldOffset(8)] public int fType;
        [FieldOffset(16)] public int fAxis0;
        [FieldOffset(20)] public float fLoStop0;
        [FieldOffset(24)] public float fHiStop0;
        [FieldOffset(28)] public int fAxis1;
        [FieldOffset(32)] public float fLoStop1;
        [FieldOffset(36)] public float fHiStop1;
        [FieldOffset(40)] public bool fBreakable;
        [FieldOffset(44)] public int fBreakPercent;
    }

    [StructLayout(LayoutKind.Explicit, Size = 76)]
    public unsafe struct FusedBone
    {
        [FieldOffset(0)] public _STL.basic_string fBoneName;   // body (by its from bone) that is fused
        [FieldOffset(12)] public _STL.basic_string fIntoName;  // body it is fused into
    }

    /// <summary>A count read as `manager->rigid_body_count.get()`.</summary>
    public struct Count { public int value; public int get() => value; }

    [StructLayout(LayoutKind.Explicit, Size = 288)]
    public unsafe struct MIFManager
    {
        [StructLayout(LayoutKind.Explicit, Size = 120)]
        public struct EditorAttachPoint { [FieldOffset(0)] public byte flag; [FieldOffset(4)] public AttachPoint point; }

        [FieldOffset(4)] public Entity* entity;
        [FieldOffset(60)] public _STL.el attachPoints;
        [FieldOffset(72)] public int selected;
        [FieldOffset(80)] public TransformGizmo gizmo;
        [FieldOffset(228)] public _STL.eg rigidBodies;
        [FieldOffset(240)] public _STL.ei joints;
        [FieldOffset(252)] public _STL.ed fusedBones;
        [FieldOffset(264)] public GraphicsMesh* mesh;
        [FieldOffset(268)] public SkeletalPose* pose;
        [FieldOffset(272)] public Viewer.ViewerFrontend* frontend;   // told of selection changes (Module.baq)
        [FieldOffset(276)] public FMat43* previewWorld;              // GeneratePreviewAttach's markers, or null

        public Count rigid_body_count => throw null; // TODO(mif)
        public Count joint_count => throw null; // TODO(mif)
        /// <summary>Empties rigid bodies and joints (Module.acq).</summary>
        public void clear() => throw null; // TODO(mif)
        /// <summary>One rigid body per bone link (parent -> child) of the mesh.</summary>
        public void build_default_rigid_bodies() => throw null; // TODO(mif)
        /// <summary>One joint between each two bodies that share a bone.</summary>
        public void build_joint_data() => throw null; // TODO(mif)
    }
}

internal unsafe partial class Module
{
    public static void abv(GAME.AttachPoint* point) => throw null; // TODO(mif) constructor
    public static void abw(GAME.AttachPoint* point) => throw null; // TODO(mif) destructor
    public static void abc(GAME.AttachPoint* point, GAME.AttachPoint* other) => throw null; // TODO(mif) copy-assign
    public static void MIFManagerConstruct(GAME.MIFManager* m, Viewer.ViewerFrontend* frontend) => throw null; // TODO(mif)
    /// <summary>Sets the mesh, empties all data, and reads the MIF file when it exists.</summary>
    public static void MIFManagerLoad(GAME.MIFManager* m, GAME.GraphicsMesh* mesh, string path) => throw null; // TODO(mif)
    public static void MIFManagerSave(GAME.MIFManager* m, string path) => throw null; // TODO(mif)
    public static void MIFManagerSetPose(GAME.MIFManager* m, GAME.SkeletalPose* pose) => throw null; // TODO(mif)
    /// <summary>World transform of attach point i under the current pose.</summary>
    public static GAME.FMat43 MIFManagerGetAttachPointWorld(GAME.MIFManager* m, int i) => throw null; // TODO(mif)
    /// <summary>The attach point drawn at that pane pixel, or -1.</summary>
    public static int MIFManagerPick(GAME.MIFManager* m, GAME.Camera* camera, GAME.Viewport* viewport, GAME.Vec2* pixel) => throw null; // TODO(mif)
    /// <summary>Adds a point at the root bone, selected; returns its index.</summary>
    public static int MIFManagerNewAttachPoint(GAME.MIFManager* m) => throw null; // TODO(mif)
    public static void MIFManagerDeleteAttachPoint(GAME.MIFManager* m, int i) => throw null; // TODO(mif)
    public static void MIFManagerSelectAttachPoint(GAME.MIFManager* m, int i) => throw null; // TODO(mif)
    public static void MIFManagerUnselectAttachPoint(GAME.MIFManager* m) => throw null; // TODO(mif)
    public static void MIFManagerSetAttachPointName(GAME.MIFManager* m, int i, sbyte* name) => throw null; // TODO(mif)
    public static void MIFManagerSetAttachPointBone(GAME.MIFManager* m, int i, sbyte* bone) => throw null; // TODO(mif)
    public static void MIFManagerSetAttachPointRecordName(GAME.MIFManager* m, int i, _STL.basic_string* name) => throw null; // TODO(mif)
    public static void MIFManagerSetAttachPointBlend(GAME.MIFManager* m, int i, int blend) => throw null; // TODO(mif)
    public static int MIFManagerGetAttachPointFrame(GAME.MIFManager* m, int i) => throw null; // TODO(mif)
    /// <summary>Emitter string e of point i, or null past the last.</summary>
    public static _STL.basic_string* MIFManagerGetAttachPointEmitter(GAME.MIFManager* m, int i, int e) => throw null; // TODO(mif)
    public static void MIFManagerGeneratePreviewAttach(GAME.MIFManager* m) => throw null; // TODO(mif)
    /// <summary>A press picks a point (selects it) or grabs the gizmo of the selected one; the
    /// release applies the gizmo's move or turn to the point.</summary>
    public static bool MIFManagerOnInput(GAME.MIFManager* m, GAME.Camera* camera, GAME.Viewport* viewport, int button, int state, GAME.Vec2* position) => throw null; // TODO(mif)
    /// <summary>Attach points (selected one with its gizmo) and preview markers.</summary>
    public static void MIFManagerDraw(GAME.MIFManager* m, GAME.GraphicsCanvas* canvas, GAME.Camera* camera, GAME.Viewport* viewport) => throw null; // TODO(mif)
    /// <summary>Rigid bodies as boxes under the pose, fEdit ones highlighted; the selected joint marked.</summary>
    public static void MIFManagerDrawPhysics(GAME.MIFManager* m, GAME.GraphicsCanvas* canvas, GAME.Camera* camera, GAME.Viewport* viewport, uint selectedJoint) => throw null; // TODO(mif)
}
