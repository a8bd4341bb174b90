/*
 * Lays out the viewer's native data and the calls the forms use to drive it. ViewerEntity and its
 * render interface use explicit offsets, so each field is read at a fixed byte position.
 * ViewerBackend holds the camera, viewport, attach manager, FFD gizmos and view flags.
 * NativeMethods maps form calls onto Module and adds the small pieces of logic for panning,
 * callback lookup and attach-point picking. The Module part constructs the entity, samples its
 * pose, places the camera from yaw, pitch and distance, and computes default rigid-body extents
 * and joint stops from the mesh's bind pose.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>The managed form's handle, held by the frontend (see Module.ViewerFormHandleConstruct/Assign/GetTarget/Destruct).</summary>
public struct ViewerFormHandle { public int handle; }
public struct HINSTANCE__ { public int unused; }

namespace GAME
{
    /// <summary>The viewer's entity, allocated as 400 bytes (Module.ViewerEntityCreate): the engine entity base,
    /// then the viewer's fields at the offsets Module.Entity.cs reads.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 400)]
    public unsafe struct ViewerEntity
    {
        [FieldOffset(0)] public Entity entity;
        /// <summary>
        /// These offsets are byte positions inside the 400-byte block; moving any of them changes
        /// where that field is read.
        /// </summary>
        [FieldOffset(312)] public bool lockRoot;
        [FieldOffset(316)] public GraphicsMesh* mesh;
        [FieldOffset(320)] public GraphicsAnim* anim;
        [FieldOffset(324)] public SkeletalPose pose;
        [FieldOffset(336)] public MIFManager* mifManager;
        [FieldOffset(340)] public ViewerEntityRenderInterface renderable;
        /// <summary>
        /// The renderable starts at 340 and is 12 bytes long, so it ends at 352, before
        /// viewAnimation.
        /// </summary>
        [FieldOffset(353)] public bool viewAnimation;
        [FieldOffset(354)] public bool ffdMode;
        [FieldOffset(356)] public FFDGizmo ffd;
    }

    /// <summary>The entity's renderable: +0 the renderer's interface handle, +4 shader, +8 entity.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 12)]
    public unsafe struct ViewerEntityRenderInterface
    {
        /// <summary>
        /// The renderer passes back a pointer to this struct's start, which EntityRenderable casts
        /// to reach entity at +8.
        /// </summary>
        [FieldOffset(0)] public GraphicsRenderable renderable;
        [FieldOffset(4)] public GraphicsShader2* shader;
        [FieldOffset(8)] public ViewerEntity* entity;
    }

    public struct ViewerScene { public int unused; }
}

namespace Viewer
{
    public unsafe struct ViewerFrontend { public ViewerFormHandle form; }

    /// <summary>
    /// Eight TransformGizmo blocks of 148 bytes each; only the first is named, and FFDManagerSetup
    /// reaches the rest by pointer arithmetic from it.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8 * 148)]
    public unsafe struct FFDManager { [FieldOffset(0)] public GAME.TransformGizmo first; }

    public unsafe struct ViewerBackend
    {
        public GAME.ViewerEntity* entity;
        public _STL.basic_string entityName;
        /// <summary>
        /// Embedded by value; NativeMethods passes its address to the MIF manager calls.
        /// </summary>
        public GAME.MIFManager attachManager;
        public FFDManager ffdManager;
        public GAME.Camera camera;
        public GAME.Viewport viewport;
        public GAME.Timer timer;
        public GAME.Region* region;
        public GAME.GraphicsSceneRenderer* renderer;
        public GAME.Color backgroundColor;
        public GAME.Vec3 cameraTarget;
        /// <summary>
        /// Yaw and pitch are radians, because UpdateCamera passes them straight to Math.Sin and
        /// Math.Cos. Distance is how far the eye sits from cameraTarget.
        /// </summary>
        public float cameraYaw, cameraPitch, cameraDistance;
        public int animTime;
        public uint selectedJoint;
        public bool viewMesh, viewHitBoxes, drawAttachments, ffdMode, wireframe;
    }

    /// <summary>The forms' bridge to the backend (Module).</summary>
    public static unsafe class NativeMethods
    {
        /// <summary>
        /// Dereferences the imported pointer on every access, so it returns whatever the import
        /// holds at call time.
        /// </summary>
        public static GAME.Engine* gEngine => *Module.__imp_gEngine;
        /// <summary>
        /// Degrees times Module.Pi over 180, so 180 degrees gives Module.Pi.
        /// </summary>
        public static float DEG2RAD(float degrees) => degrees * (Module.Pi / 180f);
        public static string WrapCStringToSystemString(_STL.basic_string* s) => Module.StringValue(s);
        public static GAME.Folder* FolderManager_GetRoot(GAME.Engine* engine) => Module.FolderManager_GetRoot(engine);
        public static void Folder_MarkForReload(GAME.Folder* folder, bool recursive) => Module.Folder_MarkForReload(folder, recursive);
        public static void Viewer_SetDrawingMesh(ViewerBackend* b, bool on) => Module.SetViewMesh(b, on);
        public static void Viewer_SetDrawingAnimation(ViewerBackend* b, bool on) => Module.SetViewAnimation(b, on);
        public static void Viewer_DoRootLocking(ViewerBackend* b, bool on) => Module.SetEntityFlag(b, on);
        public static void Viewer_SetDrawFFDGizmo(ViewerBackend* b, bool on) => Module.SetFFDMode(b, on);
        public static void Viewer_SetRenderAttachPoints(ViewerBackend* b, bool on) => Module.SetViewAttachments(b, on);
        public static void Viewer_SetDrawHitBoxes(ViewerBackend* b, bool on) => Module.SetViewHitBoxes(b, on);
        public static void Viewer_SetWireframe(ViewerBackend* b, bool on) => Module.SetWireframe(b, on);
        public static float Viewer_GetCameraRotation(ViewerBackend* b) => Module.GetCameraYaw(b);
        public static void Viewer_SetCameraRotation(ViewerBackend* b, float yaw) => Module.SetCameraYaw(b, yaw);
        public static float Viewer_GetCameraVerticalPosition(ViewerBackend* b) => Module.GetCameraPitch(b);
        public static void Viewer_SetCameraVerticalPosition(ViewerBackend* b, float pitch) => Module.SetCameraPitch(b, pitch);
        public static float Viewer_GetCameraDistance(ViewerBackend* b) => Module.GetCameraDistance(b);
        public static void Viewer_SetCameraDistance(ViewerBackend* b, float distance) => Module.SetCameraDistance(b, distance);
        // A drag of the pane's height moves the target by the camera distance: the scene follows the pointer.
        public static void Viewer_SetCameraPanX(ViewerBackend* b, float pixels) => Pan(b, b->camera.transform.xAxis * -pixels);
        public static void Viewer_SetCameraPanY(ViewerBackend* b, float pixels) => Pan(b, b->camera.transform.yAxis * pixels);
        static void Pan(ViewerBackend* b, GAME.Vec3 move)
        {
            // With distance 10 and a 500-pixel-high viewport, a 50-pixel drag moves the target 1
            // unit along the camera axis. Max(height, 1) avoids dividing by zero before the
            // viewport has a size. UpdateCamera then moves the eye with the target.
            b->cameraTarget = b->cameraTarget + move * (b->cameraDistance / System.Math.Max(b->viewport.height, 1));
            Module.UpdateCamera(b);
        }
        public static GAME.GraphicsMesh* Viewer_GetGraphicsMesh(ViewerBackend* b) => Module.GetMesh(b);
        public static GAME.GraphicsAnim* Viewer_GetGraphicsAnim(ViewerBackend* b) => Module.GetAnim(b);
        public static void Viewer_SetTimeMSec(ViewerBackend* b, int ms) => Module.SetAnimTime(b, ms);
        public static bool Viewer_ContainsAnimationCallback(ViewerBackend* b, int frame)
        {
            GAME.GraphicsAnim* anim = Module.GetAnim(b);
            // FindCallback returns -1 when no callback is at the frame; with no animation the
            // answer is false.
            return anim != null && anim->FindCallback(frame) != -1;
        }
        public static void Viewer_DeleteCurrentAnimationCallback(ViewerBackend* b, int frame)
        {
            GAME.GraphicsAnim* anim = Module.GetAnim(b);
            // With no animation or no callback at the frame nothing happens; otherwise only the
            // one callback found is removed.
            int i = anim == null ? -1 : anim->FindCallback(frame);
            if (i != -1) anim->RemoveCallback(i);
        }
        public static void Viewer_SetEditMode(ViewerBackend* b, int mode) => Module.SetAttachMode(b, mode);
        public static GAME.AttachPoint* Viewer_GetSelectedAttachPoint(ViewerBackend* b) => Module.GetSelectedAttachPoint(b);
        public static void Viewer_SetSelectedAttachPointIndex(ViewerBackend* b, int i) => Module.SelectAttachPoint(b, i);
        public static int Viewer_GetActiveAttachPointCount(ViewerBackend* b) => Module.GetNumAttachPoints(b);
        public static GAME.AttachPoint* Viewer_GetActiveAttachPoint(ViewerBackend* b, uint i) => Module.GetAttachPoint(b, i);
        /// <summary>Selects the point under (x, y), given as 0..1 across the pane; nothing there keeps the selection.</summary>
        public static void Viewer_SetSelectedAttachPoint(ViewerBackend* b, float x, float y)
        {
            // For example, x 0.5 and y 0.25 on an 800 by 600 viewport pick at pixel (400, 150).
            GAME.Vec2 pixel = new GAME.Vec2 { x = x * b->viewport.width, y = y * b->viewport.height };
            int i = Module.MIFManagerPick(&b->attachManager, &b->camera, &b->viewport, &pixel);
            // A miss (-1) or a hit on the point already selected makes no call.
            if (i != -1 && i != Module.MIFManagerGetSelectedAttachPointIndex(&b->attachManager))
                Module.MIFManagerSelectAttachPoint(&b->attachManager, i);
        }
        public static void Viewer_NewAttachPoint(ViewerBackend* b) => Module.MIFManagerNewAttachPoint(&b->attachManager);
        public static void Viewer_DeleteSelection(ViewerBackend* b)
        {
            int i = Module.MIFManagerGetSelectedAttachPointIndex(&b->attachManager);
            // -1 means no point is selected, and the delete is skipped.
            if (i != -1) Module.MIFManagerDeleteAttachPoint(&b->attachManager, i);
        }
        /// <summary>
        /// The address of the embedded manager, valid only while the backend itself is.
        /// </summary>
        public static GAME.MIFManager* Viewer_GetPhysicsData(ViewerBackend* b) => &b->attachManager;
        public static void Viewer_ComputeDefaultRigidBodyProperties(ViewerBackend* b) => Module.ComputeDefaultRigidBodyProperties(&b->attachManager);
        public static bool Viewer_ComputeDefaultJointConstraints(ViewerBackend* b) => Module.ComputeDefaultJointConstraints(&b->attachManager);
    }
}

internal unsafe partial class Module
{
    /// <summary>The renderer's view of a ViewerEntity: r is the entity's renderable at +340.</summary>
    sealed class EntityRenderable : GAME.IGraphicsRenderable
    {
        /// <summary>
        /// Works because the renderable sits at offset 0 of ViewerEntityRenderInterface, so the
        /// same pointer addresses the whole interface and its entity at +8.
        /// </summary>
        static GAME.ViewerEntity* Entity(GAME.GraphicsRenderable* r) => ((GAME.ViewerEntityRenderInterface*)r)->entity;
        public int GetNumPasses(GAME.GraphicsRenderable* r, GAME.Name* style, int generationId) => ViewerEntityRenderInterfaceGetNumPasses((GAME.ViewerEntityRenderInterface*)r, style, generationId);
        public GAME.GraphicsShader2* GetShader(GAME.GraphicsRenderable* r, int pass, GAME.Name* style) => ViewerEntityRenderInterfaceGetShader((GAME.ViewerEntityRenderInterface*)r, pass, style);
        public GAME.GraphicsMesh* GetMesh(GAME.GraphicsRenderable* r) => Entity(r)->mesh;
        public GAME.SkeletalPose* GetPose(GAME.GraphicsRenderable* r) => &Entity(r)->pose;
        /// <summary>
        /// No deformer is returned unless FFD mode is on.
        /// </summary>
        public GAME.FFDGizmo* GetDeformer(GAME.GraphicsRenderable* r) => Entity(r)->ffdMode ? &Entity(r)->ffd : null;
    }

    /// <summary>
    /// Sets each viewer field explicitly: view-animation and lock-root start on, FFD starts off.
    /// The renderable gets a handle to a new EntityRenderable, then the interface is pointed back
    /// at this entity so the renderer's calls can reach it.
    /// </summary>
    public static GAME.ViewerEntity* ViewerEntityConstruct(GAME.ViewerEntity* c)
    {
        c->entity.transform = GAME.FMat43.Identity;
        c->mesh = null;
        c->anim = null;
        c->pose = default;
        c->mifManager = null;
        c->viewAnimation = true;
        c->lockRoot = true;
        c->ffdMode = false;
        c->renderable.renderable.vtable = GAME.Ref.Alloc(new EntityRenderable());
        ViewerEntityRenderInterfaceSetEntity(&c->renderable, c);
        FFDGizmoConstruct(&c->ffd);
        return c;
    }

    /// <summary>Samples the pose at timeMs (the bind pose when view-animation is off); with lock-root on,
    /// shifts the whole pose so the root bone stays at its bind position.</summary>
    public static void ViewerEntitySetAnimTime(GAME.ViewerEntity* c, int timeMs)
    {
        c->pose.Sample(c->mesh, c->viewAnimation ? c->anim : null, timeMs);
        // Returns early when root locking is off or the pose is empty; otherwise bone 0 is taken
        // as the root.
        if (!c->lockRoot || c->pose.GetNumBones() == 0) return;
        // For example, a bind root at (0,1,0) and a sampled root at (2,1.2,0) give a shift of
        // (-2,-0.2,0). Every bone gets the same shift, so the root returns to (0,1,0) and the
        // bones keep their relative positions.
        GAME.Vec3 shift = c->mesh->bones[0].position - c->pose.GetBone(0)->position;
        for (int i = 0; i < c->pose.GetNumBones(); i++)
            c->pose.GetBone(i)->position = c->pose.GetBone(i)->position + shift;
    }

    public static void ViewerEntitySetFFDMode(GAME.ViewerEntity* c, bool on)
    {
        c->ffdMode = on;
        // The gizmo is set up from the mesh bounds each time the mode turns on. Turning it off, or
        // turning it on with no mesh, only changes the flag.
        if (on && c->mesh != null) FFDGizmoInit(&c->ffd, GraphicsMeshGetBounds(c->mesh));
    }

    /// <summary>
    /// The skeleton returned is the FFD lattice, not the mesh's bones.
    /// </summary>
    public static GAME.Skeleton* ViewerEntityGetSkeleton(GAME.ViewerEntity* c) => &c->ffd.lattice;

    /// <summary>Hands gizmo i the entity lattice's joint i, so a drag moves that corner.</summary>
    public static void FFDManagerSetup(Viewer.FFDManager* c, GAME.ViewerEntity* entity)
    {
        // Relies on the eight gizmos lying back to back after first; i runs 0..7 against the
        // lattice's joints 0..7.
        GAME.TransformGizmo* gizmo = &c->first;
        for (int i = 0; i < 8; i++)
            TransformGizmoSetTransform(gizmo + i, &entity->ffd.lattice.joints[i]);
    }

    public static void UpdateCamera(Viewer.ViewerBackend* c)
    {
        float yaw = c->cameraYaw, pitch = c->cameraPitch;
        // Yaw 0 and pitch 0 give direction (0,0,1), so the eye sits distance units along +Z from
        // the target; pitch π/2 gives (0,1,0), straight above it.
        GAME.Vec3 dir = new GAME.Vec3((float)(System.Math.Cos(pitch) * System.Math.Sin(yaw)), (float)System.Math.Sin(pitch), (float)(System.Math.Cos(pitch) * System.Math.Cos(yaw)));
        c->camera.LookAt(c->cameraTarget + dir * c->cameraDistance, c->cameraTarget);
    }

    /// <summary>Extents from the vertices bound to each body's bones (x, y: radius across the link, z: half its length); density 1000.</summary>
    public static void ComputeDefaultRigidBodyProperties(GAME.MIFManager* m)
    {
        GAME.GraphicsMesh* mesh = m->mesh;
        // With no mesh, every body is left unchanged.
        if (mesh == null) return;
        for (uint i = 0; i < get_size(m); i++)
        {
            var body = GetRigidBodyDescription(m, i);
            GAME.Vec3 from = MifBind(m, body->fFromBone), axis = MifLinkFrame(from, MifBind(m, body->fToBone)).zAxis;
            float length = (MifBind(m, body->fToBone) - from).Length(), radius = 0;
            for (int v = 0; v < mesh->GetNumVertices(); v++)
            {
                int bone = mesh->GetVertexBone(v);
                GAME.Vec3 offset = mesh->GetVertex(v) - from;
                float along = GAME.Vec3.Dot(offset, axis);
                // Only vertices bound to one of the body's two bones and lying between its ends
                // along the axis count. The radius is the largest distance of those vertices from
                // the axis.
                if ((bone == body->fFromBone || bone == body->fToBone) && along >= 0 && along <= length) radius = System.Math.Max(radius, (offset - axis * along).Length());
            }
            // For example, if no vertex qualifies on a link of length 2, the radius becomes
            // max(0.5, 0.01) = 0.5 and the extents (0.5, 0.5, 1).
            if (radius <= 0) radius = System.Math.Max(length * 0.25f, 0.01f);
            body->fExtents = new GAME.Vec3(radius, radius, System.Math.Max(length * 0.5f, radius));
            body->fDensity = 1000;
        }
    }
    /// <summary>Rebuilds the joints; swing stops leave 45 degrees around the bind-pose bend, twist +-30.</summary>
    public static bool ComputeDefaultJointConstraints(GAME.MIFManager* m)
    {
        // With no bodies it returns false and leaves the joints alone. Otherwise the joint data is
        // rebuilt from the bodies first, so the loop runs over the new joint list.
        if (get_size(m) == 0) return false;
        m->build_joint_data();
        for (uint i = 0; i < GetJointCount(m); i++)
        {
            var j = GetJointDescription(m, i);
            var b0 = GetRigidBodyDescription(m, (uint)j->fBody0);
            var b1 = GetRigidBodyDescription(m, (uint)j->fBody1);
            float dot = GAME.Vec3.Dot(MifLinkFrame(MifBind(m, b0->fFromBone), MifBind(m, b0->fToBone)).zAxis,
                MifLinkFrame(MifBind(m, b1->fFromBone), MifBind(m, b1->fToBone)).zAxis);
            // The dot product is clamped to -1..1 before Acos, because rounding can push it just
            // past 1 and Acos would then return NaN.
            float bend = (float)(System.Math.Acos(System.Math.Max(-1f, System.Math.Min(1f, dot))) * 180 / System.Math.PI);
            j->fLoStop0 = -45;
            // Links at 30 degrees give stops of -45 and 75; a 150-degree bend is capped at 180.
            j->fHiStop0 = System.Math.Min(45 + bend, 180);
            // Only the four stops are written here; type, axes and break settings are not touched.
            j->fLoStop1 = -30;
            j->fHiStop1 = 30;
        }
        return true;
    }
}
