// Stand-in for the game engine's renderer, camera and gizmos: draws into a System.Drawing
// canvas (the viewer's pane) with a simple projection; translate/rotate gizmos and the FFD
// lattice. It is not the engine's renderer; it draws what the viewer's jobs need to see.
using System;
using System.Runtime.InteropServices;

namespace GAME
{
    /// <summary>Mouse input: buttons 0 left, 1 right, 2 middle; state 1 pressed, 0 released.</summary>
    public static class Input { public const int Left = 0, Right = 1, Middle = 2, Released = 0, Pressed = 1; }

    public unsafe struct Camera
    {
        public FMat43 transform;   // camera to world; looks along +zAxis, yAxis up
        public float fov;          // vertical, radians
        public void LookAt(Vec3 eye, Vec3 target) => throw null; // TODO(render)
    }

    public unsafe struct Viewport
    {
        public int x, y, width, height;
        /// <summary>World point to pane pixels; false when it is behind the camera.</summary>
        public bool Project(Camera* camera, Vec3 world, Vec2* pixel) => throw null; // TODO(render)
        /// <summary>The ray from the camera through a pane pixel.</summary>
        public Ray MakeRay(Camera* camera, Vec2 pixel) => throw null; // TODO(render)
    }

    /// <summary>A pane being drawn: holds the System.Drawing.Graphics by handle.</summary>
    public unsafe struct GraphicsCanvas
    {
        public int graphics; public int width, height;
        public static GraphicsCanvas* Create(System.Drawing.Graphics g, int width, int height) => throw null; // TODO(render)
        public static void Destroy(GraphicsCanvas* canvas) => throw null; // TODO(render)
        public void Clear(Color c) => throw null; // TODO(render)
        public void DrawLine(Camera* camera, Viewport* viewport, Vec3 a, Vec3 b, Color c) => throw null; // TODO(render)
        /// <summary>A wire box from min to max in the space of transform (world when null).</summary>
        public void DrawBox(Camera* camera, Viewport* viewport, FMat43* transform, Vec3 min, Vec3 max, Color c) => throw null; // TODO(render)
        public void DrawMarker(Camera* camera, Viewport* viewport, Vec3 p, float pixels, Color c) => throw null; // TODO(render)
    }

    /// <summary>What a renderable gives the renderer; slot 0 of a GraphicsRenderable holds a Ref handle to one.</summary>
    public unsafe interface IGraphicsRenderable
    {
        int GetNumPasses(GraphicsRenderable* r, Name* style, int generationId);
        GraphicsShader2* GetShader(GraphicsRenderable* r, int pass, Name* style);
        /// <summary>Pass i draws face set i of this mesh.</summary>
        GraphicsMesh* GetMesh(GraphicsRenderable* r);
        SkeletalPose* GetPose(GraphicsRenderable* r);
        /// <summary>The lattice that deforms the posed vertices, or null.</summary>
        FFDGizmo* GetDeformer(GraphicsRenderable* r);
    }
    public unsafe struct GraphicsRenderable { public int vtable; }

    public unsafe struct GraphicsSceneRenderer
    {
        public int data;
        [StructLayout(LayoutKind.Explicit, Size = 36)]
        public struct RenderableEntry { [FieldOffset(0)] public GraphicsRenderable* renderable; [FieldOffset(4)] public FMat43* transform; }
        public static GraphicsSceneRenderer* Create() => throw null; // TODO(render)
        /// <summary>Draws what was submitted since the last draw, then forgets it: the posed (and
        /// deformed) meshes filled and lit by the region's lights (a default light without one),
        /// or as wireframe.</summary>
        public void Draw(GraphicsCanvas* canvas, Camera* camera, Viewport* viewport, Region* region, bool wireframe) => throw null; // TODO(render)
    }
    public unsafe struct GraphicsNormalRenderer { public GraphicsSceneRenderer renderer; }

    /// <summary>The engine's entity base: 312 bytes, its world transform first.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 312)]
    public unsafe struct Entity { [FieldOffset(0)] public FMat43 transform; }

    /// <summary>A translate (mode 0) or rotate (mode 1) handle over the transform it moves.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 148)]
    public unsafe struct TransformGizmo
    {
        [FieldOffset(0)] public FMat43* target;   // what it moves; its own transform unless set
        [FieldOffset(4)] public FMat43 own;
        [FieldOffset(52)] public int mode;
        [FieldOffset(56)] public int axis;        // grabbed axis 0..2, -1 none
        [FieldOffset(60)] public int hover;       // axis under the pointer, -1 none
        [FieldOffset(64)] public Vec2 pressed;    // where the press was
    }

    /// <summary>An 8-corner lattice (corner i: x max if bit 0, y max if bit 1, z max if bit 2)
    /// over a box; its corners are the joints of a skeleton.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 44)]
    public unsafe struct FFDGizmo
    {
        [FieldOffset(0)] public Skeleton lattice;
        [FieldOffset(8)] public ABBox box;
        /// <summary>Trilinear map of a point in the box through the moved corners.</summary>
        public Vec3 Deform(Vec3 p) => throw null; // TODO(render)
    }
}

internal unsafe partial class Module
{
    public static void GraphicsSceneRendererDestruct(GAME.GraphicsSceneRenderer* renderer) => throw null; // TODO(render)
    public static void TransformGizmoConstruct(GAME.TransformGizmo* gizmo) => throw null; // TODO(render)
    public static void TransformGizmoSetTransform(GAME.TransformGizmo* gizmo, GAME.FMat43* target) => throw null; // TODO(render)
    public static void TransformGizmoDraw(GAME.TransformGizmo* gizmo, GAME.GraphicsCanvas* canvas, GAME.Camera* camera, GAME.Viewport* viewport) => throw null; // TODO(render)
    public static GAME.FMat43* TransformGizmoGetTransform(GAME.TransformGizmo* gizmo) => throw null; // TODO(render)
    /// <summary>A press on an axis handle grabs it; the release moves (or turns) the target
    /// along (about) that axis by the pointer's travel. True when the gizmo used the input.</summary>
    public static bool TransformGizmoOnInput(GAME.TransformGizmo* gizmo, GAME.Camera* camera, GAME.Viewport* viewport, int button, int state, GAME.Vec2* position) => throw null; // TODO(render)
    /// <summary>Hover test: sets gizmo->hover; true when an axis is under the pointer.</summary>
    public static bool TransformGizmoRaycast(GAME.TransformGizmo* gizmo, GAME.Camera* camera, GAME.Viewport* viewport, GAME.Vec2* position) => throw null; // TODO(render)
    public static void bdk(GAME.TransformGizmo* gizmo, int mode) => throw null; // TODO(render)
    public static void FFDGizmoConstruct(GAME.FFDGizmo* ffd) => throw null; // TODO(render) allocates the 8 joints
    /// <summary>Puts the 8 corners on the corners of the box.</summary>
    public static void FFDGizmoInit(GAME.FFDGizmo* ffd, GAME.ABBox* box) => throw null; // TODO(render)
    public static void bfv(GAME.FFDGizmo* ffd, GAME.Vec3* result, int index) => throw null; // TODO(render) corner position
    public static void bkl(GAME.FFDGizmo* ffd, int index, GAME.Vec3* value) => throw null; // TODO(render) set corner position
    public static void bfw(GAME.FFDGizmo* ffd, int index, GAME.Vec3* value) => throw null; // TODO(render) set corner as 0..1 within the box
    public static void bkk(GAME.FFDGizmo* ffd) => throw null; // TODO(render) update before a draw
    public static GAME.FMat43* bkr(GAME.Entity* entity) => throw null; // TODO(render)
    public static void bks(GAME.GraphicsSceneRenderer* renderer, GAME.GraphicsRenderable* renderable, GAME.FMat43* transform) => throw null; // TODO(render)
    public static void bkt(GAME.Entity* entity, GAME.GraphicsSceneRenderer* renderer, GAME.Frustum* frustum) => throw null; // TODO(render)
}
