// Stand-in for the game engine's renderer, camera and gizmos: draws into a System.Drawing
// canvas (the viewer's pane) with a simple projection; translate/rotate gizmos and the FFD
// lattice. It is not the engine's renderer; it draws what the viewer's jobs need to see.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GAME
{
    /// <summary>Mouse input: buttons 0 left, 1 right, 2 middle; state 1 pressed, 0 released.</summary>
    public static class Input { public const int Left = 0, Right = 1, Middle = 2, Released = 0, Pressed = 1; }

    public unsafe struct Camera
    {
        public FMat43 transform;   // camera to world; looks along +zAxis, yAxis up
        public float fov;          // vertical, radians
        public void LookAt(Vec3 eye, Vec3 target)
        {
            Vec3 z = (target - eye).Normalized();
            if (z.Length() == 0) z = new Vec3(0, 0, 1);
            Vec3 x = Vec3.Cross(new Vec3(0, 1, 0), z);
            x = x.Length() < 1e-6f ? new Vec3(1, 0, 0) : x.Normalized();   // looking straight up or down
            transform = new FMat43 { xAxis = x, yAxis = Vec3.Cross(z, x), zAxis = z, position = eye };
            if (fov == 0) fov = Module.Pi / 3;
        }
    }

    public unsafe struct Viewport
    {
        public int x, y, width, height;
        internal const float Near = 0.01f;
        float Focal(Camera* camera) => height * 0.5f / (float)Math.Tan((camera->fov > 0 ? camera->fov : Module.Pi / 3) * 0.5f);
        /// <summary>A camera-space point (z > 0) to pane pixels.</summary>
        internal Vec2 ToPixel(Camera* camera, Vec3 c)
        {
            float f = Focal(camera) / c.z;
            return new Vec2 { x = x + width * 0.5f + c.x * f, y = y + height * 0.5f - c.y * f };
        }
        /// <summary>World point to pane pixels; false when it is behind the camera.</summary>
        public bool Project(Camera* camera, Vec3 world, Vec2* pixel)
        {
            Vec3 c = camera->transform.InverseRigid().Transform(world);
            if (c.z <= Near) return false;
            *pixel = ToPixel(camera, c);
            return true;
        }
        /// <summary>A world segment in pane pixels, cut at the near plane; false when all of it is behind.</summary>
        internal bool Segment(Camera* camera, Vec3 a, Vec3 b, out Vec2 s, out Vec2 e)
        {
            FMat43 inv = camera->transform.InverseRigid();
            Vec3 p = inv.Transform(a), q = inv.Transform(b);
            s = e = default;
            if (p.z <= Near && q.z <= Near) return false;
            if (p.z < Near) p = q + (p - q) * ((q.z - Near) / (q.z - p.z));
            else if (q.z < Near) q = p + (q - p) * ((p.z - Near) / (p.z - q.z));
            s = ToPixel(camera, p); e = ToPixel(camera, q);
            return true;
        }
    }

    /// <summary>A pane being drawn: holds the System.Drawing.Graphics by handle.</summary>
    public unsafe struct GraphicsCanvas
    {
        public int graphics; public int width, height;
        System.Drawing.Graphics G => Ref.Get<System.Drawing.Graphics>(graphics);
        static int Byte(float v) => (int)(Math.Max(0f, Math.Min(1f, v)) * 255 + 0.5f);
        /// <summary>Opaque: the alpha is not used.</summary>
        internal static System.Drawing.Color Gdi(Color c) => System.Drawing.Color.FromArgb(Byte(c.r), Byte(c.g), Byte(c.b));
        public static GraphicsCanvas* Create(System.Drawing.Graphics g, int width, int height)
        {
            var c = (GraphicsCanvas*)Module.Allocate((uint)sizeof(GraphicsCanvas));
            c->graphics = Ref.Alloc(g); c->width = width; c->height = height;
            return c;
        }
        public static void Destroy(GraphicsCanvas* canvas) { Ref.Free(canvas->graphics); Module.delete(canvas); }
        public void Clear(Color c) => G.Clear(Gdi(c));
        public void DrawLine(Camera* camera, Viewport* viewport, Vec3 a, Vec3 b, Color c)
        {
            if (!viewport->Segment(camera, a, b, out Vec2 s, out Vec2 e)) return;
            using (var pen = new System.Drawing.Pen(Gdi(c))) G.DrawLine(pen, s.x, s.y, e.x, e.y);
        }
        /// <summary>A wire box from min to max in the space of transform (world when null).</summary>
        public void DrawBox(Camera* camera, Viewport* viewport, FMat43* transform, Vec3 min, Vec3 max, Color c)
        {
            FMat43 t = transform != null ? *transform : FMat43.Identity;
            for (int i = 0; i < 8; i++)
                for (int bit = 1; bit < 8; bit <<= 1)
                    if ((i & bit) == 0) DrawLine(camera, viewport, t.Transform(FFDGizmo.Corner(min, max, i)), t.Transform(FFDGizmo.Corner(min, max, i | bit)), c);
        }
        public void DrawMarker(Camera* camera, Viewport* viewport, Vec3 p, float pixels, Color c)
        {
            Vec2 s;
            if (!viewport->Project(camera, p, &s)) return;
            using (var brush = new System.Drawing.SolidBrush(Gdi(c))) G.FillRectangle(brush, s.x - pixels / 2, s.y - pixels / 2, pixels, pixels);
        }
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
        public int data;   // Ref handle to the List<RenderableEntry> submitted since the last draw
        [StructLayout(LayoutKind.Explicit, Size = 36)]
        public struct RenderableEntry { [FieldOffset(0)] public GraphicsRenderable* renderable; [FieldOffset(4)] public FMat43* transform; }
        internal List<RenderableEntry> Entries => Ref.Get<List<RenderableEntry>>(data);
        public static GraphicsSceneRenderer* Create()
        {
            var r = (GraphicsSceneRenderer*)Module.Allocate((uint)sizeof(GraphicsSceneRenderer));
            r->data = Ref.Alloc(new List<RenderableEntry>());
            return r;
        }
        /// <summary>The stand-in shader's colour: its data is 0xRRGGBB.</summary>
        static Vec3 ShaderColor(GraphicsShader2* s) => s == null ? new Vec3(0.7f, 0.7f, 0.7f)
            : new Vec3((s->data >> 16 & 255) / 255f, (s->data >> 8 & 255) / 255f, (s->data & 255) / 255f);
        /// <summary>Light reaching a point with normal n: the region's lights, or a light at the camera.</summary>
        static Vec3 Light(Region* region, Camera* camera, Vec3 n, Vec3 p)
        {
            int count = region != null ? region->GetNumLights() : 0;
            if (count == 0) { float d = 0.3f + 0.7f * Math.Max(0, -Vec3.Dot(n, camera->transform.zAxis)); return new Vec3(d, d, d); }
            Vec3 sum = default;
            for (int i = 0; i < count; i++)
            {
                GraphicsLight* l = region->GetLight(i);
                Vec3 to = l->position - p;
                float f = l->type == 0 ? 1 : l->type == 1 ? Math.Max(0, -Vec3.Dot(n, l->direction.Normalized()))
                    : Math.Max(0, Vec3.Dot(n, to.Normalized())) * (l->range > 0 ? Math.Max(0, 1 - to.Length() / l->range) : 1);
                sum = sum + new Vec3(l->color.r, l->color.g, l->color.b) * f;
            }
            return sum;
        }
        /// <summary>Draws what was submitted since the last draw, then forgets it: the posed (and
        /// deformed) meshes filled and lit by the region's lights (a default light without one),
        /// or as wireframe.</summary>
        public void Draw(GraphicsCanvas* canvas, Camera* camera, Viewport* viewport, Region* region, bool wireframe)
        {
            var faces = new List<(float depth, System.Drawing.PointF[] points, System.Drawing.Color color)>();
            FMat43 inv = camera->transform.InverseRigid();
            Name style = default;
            Module.StringConstruct(&style.str, "default");
            foreach (RenderableEntry e in Entries)
            {
                IGraphicsRenderable r = Ref.Get<IGraphicsRenderable>(e.renderable->vtable);
                GraphicsMesh* mesh = r.GetMesh(e.renderable);
                if (mesh == null) continue;
                SkeletalPose* pose = r.GetPose(e.renderable);
                FFDGizmo* ffd = r.GetDeformer(e.renderable);
                FMat43 place = e.transform != null ? *e.transform : FMat43.Identity;
                var v = new Vec3[mesh->GetNumVertices()];
                for (int i = 0; i < v.Length; i++)
                {
                    Vec3 p = pose != null ? pose->Skin(mesh, i) : mesh->GetVertex(i);
                    v[i] = place.Transform(ffd != null ? ffd->Deform(p) : p);
                }
                for (int pass = 0; pass < r.GetNumPasses(e.renderable, &style, 0); pass++)
                {
                    Vec3 shade = ShaderColor(r.GetShader(e.renderable, pass, &style));
                    Color flat = new Color { r = shade.x, g = shade.y, b = shade.z, a = 1 };
                    GraphicsMesh.FaceSet* set = Module.GraphicsMeshGetFaceSet(mesh, (uint)pass);
                    for (int t = set->firstTriangle; t < set->firstTriangle + set->numTriangles; t++)
                    {
                        Vec3 a = v[mesh->GetTriangleVertex(t, 0)], b = v[mesh->GetTriangleVertex(t, 1)], c = v[mesh->GetTriangleVertex(t, 2)];
                        if (wireframe)
                        {
                            canvas->DrawLine(camera, viewport, a, b, flat); canvas->DrawLine(camera, viewport, b, c, flat); canvas->DrawLine(camera, viewport, c, a, flat);
                            continue;
                        }
                        Vec3 ca = inv.Transform(a), cb = inv.Transform(b), cc = inv.Transform(c);
                        if (ca.z <= Viewport.Near || cb.z <= Viewport.Near || cc.z <= Viewport.Near) continue;
                        Vec3 n = Vec3.Cross(b - a, c - a).Normalized(), centre = (a + b + c) * (1f / 3);
                        if (Vec3.Dot(n, camera->transform.position - centre) < 0) n = n * -1;   // the side facing the camera
                        Vec3 light = Light(region, camera, n, centre);
                        Vec2 pa = viewport->ToPixel(camera, ca), pb = viewport->ToPixel(camera, cb), pc = viewport->ToPixel(camera, cc);
                        faces.Add((ca.z + cb.z + cc.z, new[] { new System.Drawing.PointF(pa.x, pa.y), new System.Drawing.PointF(pb.x, pb.y), new System.Drawing.PointF(pc.x, pc.y) },
                            GraphicsCanvas.Gdi(new Color { r = shade.x * light.x, g = shade.y * light.y, b = shade.z * light.z })));
                    }
                }
            }
            Module.StringDestruct(&style.str);
            Entries.Clear();
            faces.Sort((p, q) => q.depth.CompareTo(p.depth));   // painter's order: far to near
            var g = Ref.Get<System.Drawing.Graphics>(canvas->graphics);
            using (var brush = new System.Drawing.SolidBrush(System.Drawing.Color.Black))
                foreach (var f in faces) { brush.Color = f.color; g.FillPolygon(brush, f.points); }
        }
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
        [FieldOffset(32)] public Vec3 extent;     // box.max - box.min, kept by FFDGizmoInit and FFDGizmoUpdate
        internal static Vec3 Corner(Vec3 min, Vec3 max, int i) => new Vec3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z);
        static float Along(float p, float min, float size) => size != 0 ? (p - min) / size : 0;
        /// <summary>Trilinear map of a point in the box through the moved corners.</summary>
        public Vec3 Deform(Vec3 p)
        {
            float u = Along(p.x, box.min.x, extent.x), v = Along(p.y, box.min.y, extent.y), w = Along(p.z, box.min.z, extent.z);
            Vec3 r = default;
            for (int i = 0; i < 8; i++)
                r = r + lattice.joints[i].position * (((i & 1) != 0 ? u : 1 - u) * ((i & 2) != 0 ? v : 1 - v) * ((i & 4) != 0 ? w : 1 - w));
            return r;
        }
    }
}

internal unsafe partial class Module
{
    /// <summary>Frees the submission list; the caller frees the renderer's memory (Module.delete).</summary>
    public static void GraphicsSceneRendererDestruct(GAME.GraphicsSceneRenderer* renderer)
    {
        if (renderer->data != 0) GAME.Ref.Free(renderer->data);
        renderer->data = 0;
    }
    public static void TransformGizmoConstruct(GAME.TransformGizmo* gizmo)
    {
        gizmo->own = GAME.FMat43.Identity;
        gizmo->target = &gizmo->own;
        gizmo->mode = 0; gizmo->axis = gizmo->hover = -1;
        gizmo->pressed = default;
    }
    public static void TransformGizmoSetTransform(GAME.TransformGizmo* gizmo, GAME.FMat43* target) => gizmo->target = target != null ? target : &gizmo->own;
    public static GAME.FMat43* TransformGizmoGetTransform(GAME.TransformGizmo* gizmo) => gizmo->target;
    static float GizmoLength(GAME.TransformGizmo* gizmo, GAME.Camera* camera) => 0.15f * (gizmo->target->position - camera->transform.position).Length();
    /// <summary>The target's axis k, unit length (the world axis when the target's is zero).</summary>
    static GAME.Vec3 GizmoAxis(GAME.FMat43* t, int k)
    {
        var w = new GAME.Vec3(k == 0 ? 1 : 0, k == 1 ? 1 : 0, k == 2 ? 1 : 0);
        GAME.Vec3 v = t->Rotate(w);
        return v.Length() > 1e-6f ? v.Normalized() : w;
    }
    /// <summary>The handle of axis k as a polyline: the axis (translate) or a circle about it (rotate),
    /// 0.15 of the camera distance long.</summary>
    static GAME.Vec3[] GizmoHandle(GAME.TransformGizmo* gizmo, GAME.Camera* camera, int k)
    {
        GAME.Vec3 o = gizmo->target->position, d = GizmoAxis(gizmo->target, k);
        float l = GizmoLength(gizmo, camera);
        if (gizmo->mode == 0) return new[] { o, o + d * l };
        GAME.Vec3 u = GizmoAxis(gizmo->target, (k + 1) % 3), v = GizmoAxis(gizmo->target, (k + 2) % 3);
        var p = new GAME.Vec3[25];
        for (int i = 0; i < p.Length; i++) p[i] = o + (u * (float)Math.Cos(i * Math.PI / 12) + v * (float)Math.Sin(i * Math.PI / 12)) * l;
        return p;
    }
    static float PixelDistance(GAME.Vec2 p, GAME.Vec2 a, GAME.Vec2 b)
    {
        float dx = b.x - a.x, dy = b.y - a.y, q = dx * dx + dy * dy;
        float t = q > 0 ? Math.Max(0, Math.Min(1, ((p.x - a.x) * dx + (p.y - a.y) * dy) / q)) : 0;
        float ex = a.x + dx * t - p.x, ey = a.y + dy * t - p.y;
        return (float)Math.Sqrt(ex * ex + ey * ey);
    }
    public static void TransformGizmoDraw(GAME.TransformGizmo* gizmo, GAME.GraphicsCanvas* canvas, GAME.Camera* camera, GAME.Viewport* viewport)
    {
        for (int k = 0; k < 3; k++)
        {
            GAME.Color c = k == gizmo->axis || k == gizmo->hover ? new GAME.Color { r = 1, g = 1, a = 1 }
                : new GAME.Color { r = k == 0 ? 1 : 0, g = k == 1 ? 1 : 0, b = k == 2 ? 1 : 0, a = 1 };
            GAME.Vec3[] h = GizmoHandle(gizmo, camera, k);
            for (int i = 1; i < h.Length; i++) canvas->DrawLine(camera, viewport, h[i - 1], h[i], c);
        }
    }
    /// <summary>A press on an axis handle grabs it; the release moves (or turns) the target
    /// along (about) that axis by the pointer's travel. True when the gizmo used the input.</summary>
    public static bool TransformGizmoOnInput(GAME.TransformGizmo* gizmo, GAME.Camera* camera, GAME.Viewport* viewport, int button, int state, GAME.Vec2* position)
    {
        if (state == GAME.Input.Pressed)
        {
            if (button != GAME.Input.Left || !TransformGizmoRaycast(gizmo, camera, viewport, position)) return false;
            gizmo->axis = gizmo->hover;
            gizmo->pressed = *position;
            return true;
        }
        if (state != GAME.Input.Released || gizmo->axis < 0) return false;
        GAME.FMat43* t = gizmo->target;
        GAME.Vec3 o = t->position, d = GizmoAxis(t, gizmo->axis);
        float tx = position->x - gizmo->pressed.x, ty = position->y - gizmo->pressed.y;
        GAME.Vec2 s, e;
        if (viewport->Project(camera, o, &s))
        {
            if (gizmo->mode == 0)
            {
                // pixels along the axis's screen direction, in handle lengths, to world units
                float l = GizmoLength(gizmo, camera);
                if (viewport->Project(camera, o + d * l, &e))
                {
                    float sx = e.x - s.x, sy = e.y - s.y, q = sx * sx + sy * sy;
                    if (q >= 1) t->position = o + d * (l * (tx * sx + ty * sy) / q);
                }
            }
            else
            {
                // the travel around the projected centre, as an arc angle; screen y points down
                float rx = gizmo->pressed.x - s.x, ry = gizmo->pressed.y - s.y;
                float angle = -(rx * ty - ry * tx) / Math.Max(rx * rx + ry * ry, 1) * (GAME.Vec3.Dot(d, camera->transform.zAxis) > 0 ? 1 : -1);
                GAME.FMat43 r = GAME.FMat43.Rotation(d, angle);
                t->xAxis = r.Rotate(t->xAxis); t->yAxis = r.Rotate(t->yAxis); t->zAxis = r.Rotate(t->zAxis);
            }
        }
        gizmo->axis = gizmo->hover = -1;
        return true;
    }
    /// <summary>Hover test: sets gizmo->hover to the axis whose handle is nearest and within 6 pixels;
    /// true when an axis is under the pointer.</summary>
    public static bool TransformGizmoRaycast(GAME.TransformGizmo* gizmo, GAME.Camera* camera, GAME.Viewport* viewport, GAME.Vec2* position)
    {
        float best = 6;
        gizmo->hover = -1;
        for (int k = 0; k < 3; k++)
        {
            GAME.Vec3[] h = GizmoHandle(gizmo, camera, k);
            for (int i = 1; i < h.Length; i++)
                if (viewport->Segment(camera, h[i - 1], h[i], out GAME.Vec2 s, out GAME.Vec2 e) && PixelDistance(*position, s, e) < best)
                {
                    best = PixelDistance(*position, s, e);
                    gizmo->hover = k;
                }
        }
        return gizmo->hover >= 0;
    }
    public static void TransformGizmoSetMode(GAME.TransformGizmo* gizmo, int mode) => gizmo->mode = mode;
    public static void FFDGizmoConstruct(GAME.FFDGizmo* ffd)
    {
        ffd->lattice.joints = (GAME.FMat43*)Allocate(8 * (uint)sizeof(GAME.FMat43));
        for (int i = 0; i < 8; i++) ffd->lattice.joints[i] = GAME.FMat43.Identity;
        ffd->box = default; ffd->extent = default;
    }
    /// <summary>Puts the 8 corners on the corners of the box.</summary>
    public static void FFDGizmoInit(GAME.FFDGizmo* ffd, GAME.ABBox* box)
    {
        ffd->box = *box;
        for (int i = 0; i < 8; i++) ffd->lattice.joints[i].position = GAME.FFDGizmo.Corner(box->min, box->max, i);
        FFDGizmoUpdate(ffd);
    }
    public static void FFDGizmoGetControlPoint(GAME.FFDGizmo* ffd, GAME.Vec3* result, int index) => *result = ffd->lattice.joints[index].position;
    public static void FFDGizmoSetControlPoint(GAME.FFDGizmo* ffd, int index, GAME.Vec3* value) => ffd->lattice.joints[index].position = *value;
    public static void FFDGizmoSetControlPointNormalized(GAME.FFDGizmo* ffd, int index, GAME.Vec3* value) =>
        ffd->lattice.joints[index].position = ffd->box.min + new GAME.Vec3(value->x * ffd->extent.x, value->y * ffd->extent.y, value->z * ffd->extent.z);
    /// <summary>Before a draw: the box extents Deform uses.</summary>
    public static void FFDGizmoUpdate(GAME.FFDGizmo* ffd) => ffd->extent = ffd->box.max - ffd->box.min;
    public static GAME.FMat43* EntityGetWorldTransform(GAME.Entity* entity) => &entity->transform;
    public static void GraphicsSceneRendererSubmit(GAME.GraphicsSceneRenderer* renderer, GAME.GraphicsRenderable* renderable, GAME.FMat43* transform) =>
        renderer->Entries.Add(new GAME.GraphicsSceneRenderer.RenderableEntry { renderable = renderable, transform = transform });
    /// <summary>Entity base render: draws nothing itself; a new render of the entity replaces what
    /// it submitted since the last draw.</summary>
    public static void EntityRender(GAME.Entity* entity, GAME.GraphicsSceneRenderer* renderer, GAME.Frustum* frustum)
    {
        GAME.FMat43* t = &entity->transform;
        renderer->Entries.RemoveAll(e => e.transform == t);
    }
}
