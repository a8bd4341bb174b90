using System;
using System.Runtime.InteropServices;

/// <summary>The managed form's handle, held by the frontend (see Module.bar/bat/bau/bas).</summary>
public struct ie { public int handle; }
public struct HINSTANCE__ { public int unused; }

namespace GAME
{
    /// <summary>The viewer's entity, allocated as 400 bytes (Module.ayj): the engine entity base,
    /// then the viewer's fields at the offsets Module.3.cs reads.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 400)]
    public unsafe struct ViewerEntity
    {
        [FieldOffset(0)] public Entity entity;
        [FieldOffset(312)] public bool lockRoot;
        [FieldOffset(316)] public GraphicsMesh* mesh;
        [FieldOffset(320)] public GraphicsAnim* anim;
        [FieldOffset(324)] public SkeletalPose pose;
        [FieldOffset(336)] public MIFManager* mifManager;
        [FieldOffset(340)] public ViewerEntityRenderInterface renderable;
        [FieldOffset(353)] public bool viewAnimation;
        [FieldOffset(354)] public bool ffdMode;
        [FieldOffset(356)] public FFDGizmo ffd;
    }

    /// <summary>The entity's renderable: +0 the renderer's interface handle, +4 shader, +8 entity.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 12)]
    public unsafe struct ViewerEntityRenderInterface
    {
        [FieldOffset(0)] public GraphicsRenderable renderable;
        [FieldOffset(4)] public GraphicsShader2* shader;
        [FieldOffset(8)] public ViewerEntity* entity;
    }

    public struct ViewerScene { public int unused; }
}

namespace Viewer
{
    public unsafe struct ViewerFrontend { public ie form; }

    [StructLayout(LayoutKind.Explicit, Size = 8 * 148)]
    public unsafe struct FFDManager { [FieldOffset(0)] public GAME.TransformGizmo first; }

    public unsafe struct ViewerBackend
    {
        public GAME.ViewerEntity* entity;
        public _STL.basic_string entityName;
        public GAME.MIFManager attachManager;
        public FFDManager ffdManager;
        public GAME.Camera camera;
        public GAME.Viewport viewport;
        public GAME.Timer timer;
        public GAME.Region* region;
        public GAME.GraphicsSceneRenderer* renderer;
        public GAME.Color backgroundColor;
        public GAME.Vec3 cameraTarget;
        public float cameraYaw, cameraPitch, cameraDistance;
        public int animTime;
        public uint selectedJoint;
        public bool viewMesh, viewHitBoxes, drawAttachments, ffdMode, wireframe;
    }

    /// <summary>The forms' bridge to the backend (Module).</summary>
    public static unsafe class NativeMethods
    {
        public static GAME.Engine* gEngine => throw null; // TODO(viewer)
        public static float DEG2RAD(float degrees) => throw null; // TODO(viewer)
        public static string WrapCStringToSystemString(_STL.basic_string* s) => throw null; // TODO(viewer)
        public static GAME.Folder* FolderManager_GetRoot(GAME.Engine* engine) => throw null; // TODO(viewer)
        public static void Folder_MarkForReload(GAME.Folder* folder, bool recursive) => throw null; // TODO(viewer)
        public static void Viewer_SetDrawingMesh(ViewerBackend* b, bool on) => throw null; // TODO(viewer)
        public static void Viewer_SetDrawingAnimation(ViewerBackend* b, bool on) => throw null; // TODO(viewer)
        public static void Viewer_DoRootLocking(ViewerBackend* b, bool on) => throw null; // TODO(viewer)
        public static void Viewer_SetDrawFFDGizmo(ViewerBackend* b, bool on) => throw null; // TODO(viewer)
        public static void Viewer_SetRenderAttachPoints(ViewerBackend* b, bool on) => throw null; // TODO(viewer)
        public static void Viewer_SetDrawHitBoxes(ViewerBackend* b, bool on) => throw null; // TODO(viewer)
        public static void Viewer_SetWireframe(ViewerBackend* b, bool on) => throw null; // TODO(viewer)
        public static float Viewer_GetCameraRotation(ViewerBackend* b) => throw null; // TODO(viewer)
        public static void Viewer_SetCameraRotation(ViewerBackend* b, float v) => throw null; // TODO(viewer)
        public static float Viewer_GetCameraVerticalPosition(ViewerBackend* b) => throw null; // TODO(viewer)
        public static void Viewer_SetCameraVerticalPosition(ViewerBackend* b, float v) => throw null; // TODO(viewer)
        public static float Viewer_GetCameraDistance(ViewerBackend* b) => throw null; // TODO(viewer)
        public static void Viewer_SetCameraDistance(ViewerBackend* b, float v) => throw null; // TODO(viewer)
        public static void Viewer_SetCameraPanX(ViewerBackend* b, float pixels) => throw null; // TODO(viewer)
        public static void Viewer_SetCameraPanY(ViewerBackend* b, float pixels) => throw null; // TODO(viewer)
        public static GAME.GraphicsMesh* Viewer_GetGraphicsMesh(ViewerBackend* b) => throw null; // TODO(viewer)
        public static GAME.GraphicsAnim* Viewer_GetGraphicsAnim(ViewerBackend* b) => throw null; // TODO(viewer)
        public static void Viewer_SetTimeMSec(ViewerBackend* b, int ms) => throw null; // TODO(viewer)
        public static bool Viewer_ContainsAnimationCallback(ViewerBackend* b, int frame) => throw null; // TODO(viewer)
        public static void Viewer_DeleteCurrentAnimationCallback(ViewerBackend* b, int frame) => throw null; // TODO(viewer)
        public static void Viewer_SetEditMode(ViewerBackend* b, int mode) => throw null; // TODO(viewer)
        public static GAME.AttachPoint* Viewer_GetSelectedAttachPoint(ViewerBackend* b) => throw null; // TODO(viewer)
        public static void Viewer_SetSelectedAttachPointIndex(ViewerBackend* b, int i) => throw null; // TODO(viewer)
        public static int Viewer_GetActiveAttachPointCount(ViewerBackend* b) => throw null; // TODO(viewer)
        public static GAME.AttachPoint* Viewer_GetActiveAttachPoint(ViewerBackend* b, uint i) => throw null; // TODO(viewer)
        public static void Viewer_SetSelectedAttachPoint(ViewerBackend* b, float x, float y) => throw null; // TODO(viewer)
        public static void Viewer_NewAttachPoint(ViewerBackend* b) => throw null; // TODO(viewer)
        public static void Viewer_DeleteSelection(ViewerBackend* b) => throw null; // TODO(viewer)
        public static GAME.MIFManager* Viewer_GetPhysicsData(ViewerBackend* b) => throw null; // TODO(viewer)
        public static void Viewer_ComputeDefaultRigidBodyProperties(ViewerBackend* b) => throw null; // TODO(viewer)
        public static bool Viewer_ComputeDefaultJointConstraints(ViewerBackend* b) => throw null; // TODO(viewer)
    }
}

internal unsafe partial class Module
{
    public static GAME.ViewerEntity* ayl(GAME.ViewerEntity* c) => throw null; // TODO(viewer)
    public static void ViewerEntitySetAnimTime(GAME.ViewerEntity* c, int timeMs) => throw null; // TODO(viewer)
    public static void ViewerEntitySetFFDMode(GAME.ViewerEntity* c, bool on) => throw null; // TODO(viewer)
    public static GAME.Skeleton* ViewerEntityGetSkeleton(GAME.ViewerEntity* c) => throw null; // TODO(viewer)
    public static void FFDManagerSetup(Viewer.FFDManager* c, GAME.ViewerEntity* entity) => throw null; // TODO(viewer)
    public static void UpdateCamera(Viewer.ViewerBackend* c) => throw null; // TODO(viewer)
}
