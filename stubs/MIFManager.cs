// Stand-in for the game engine's MIF manager: a model's attach points (with their gizmo),
// rigid bodies, joints and fused bones, and the load and save of that data in the
// stand-in's plain text MIF format (see README). It keeps the offsets that the viewer's
// inline accessors read.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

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
        [FieldOffset(92)] public _STL.StringVectorVal mEmitters;     // vector of strings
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

    [StructLayout(LayoutKind.Explicit, Size = 332)]
    public unsafe struct MIFManager
    {
        [StructLayout(LayoutKind.Explicit, Size = 120)]
        public struct EditorAttachPoint { [FieldOffset(0)] public byte flag; [FieldOffset(4)] public AttachPoint point; }

        [FieldOffset(4)] public Entity* entity;
        [FieldOffset(60)] public _STL.EditorAttachPointVector attachPoints;
        [FieldOffset(72)] public int selected;
        [FieldOffset(80)] public TransformGizmo gizmo;
        [FieldOffset(228)] public _STL.RigidBodyDescriptionVector rigidBodies;
        [FieldOffset(240)] public _STL.JointDescriptionVector joints;
        [FieldOffset(252)] public _STL.FusedBoneVectorVal fusedBones;
        [FieldOffset(264)] public GraphicsMesh* mesh;
        [FieldOffset(268)] public SkeletalPose* pose;
        [FieldOffset(272)] public Viewer.ViewerFrontend* frontend;   // told of selection changes (Module.ViewerFrontendOnAttachPointSelectionChanged)
        [FieldOffset(276)] public FMat43* previewWorld;              // GeneratePreviewAttach's markers, or null
        [FieldOffset(280)] public int previewCount;
        [FieldOffset(284)] public FMat43 scratch;                    // the gizmo's target: the selected point in world space

        public Count rigid_body_count { get { fixed (MIFManager* self = &this) return new Count { value = (int)Module.get_size(self) }; } }
        public Count joint_count { get { fixed (MIFManager* self = &this) return new Count { value = (int)Module.GetJointCount(self) }; } }
        /// <summary>Empties rigid bodies and joints (Module.MIFManagerClearRigidBodiesAndJoints).</summary>
        public void clear() { fixed (MIFManager* self = &this) Module.MIFManagerClearRigidBodiesAndJoints(self); }
        /// <summary>One rigid body per bone link (parent -> child) of the mesh.</summary>
        public void build_default_rigid_bodies() { fixed (MIFManager* self = &this) Module.MifBuildBodies(self); }
        /// <summary>One joint between each two bodies that share a bone.</summary>
        public void build_joint_data() { fixed (MIFManager* self = &this) Module.MifBuildJoints(self); }
    }
}


internal unsafe partial class Module
{
    // ---- helpers ----
    /// <summary>Appends a zeroed element of size bytes to any {start, finish, end} vector (elements move as raw bytes).</summary>
    internal static byte* MifPush(void* v, uint size)
    {
        byte** p = (byte**)v;
        if (p[1] == p[2])
        {
            uint n = (uint)(p[1] - p[0]), cap = n == 0 ? size * 4 : n * 2;
            byte* b = (byte*)Allocate(cap);
            if (p[0] != null) { memmove(b, p[0], n); Deallocate(p[0], (uint)(p[2] - p[0])); }
            p[0] = b; p[1] = b + n; p[2] = b + cap;
        }
        byte* e = p[1];
        for (uint i = 0; i < size; i++) e[i] = 0;
        p[1] += size;
        return e;
    }
    /// <summary>Removes the (already destroyed) element e, moving the tail down.</summary>
    static void MifErase(void* v, void* e, uint size)
    {
        byte** p = (byte**)v;
        memmove(e, (byte*)e + size, (uint)(p[1] - ((byte*)e + size)));
        p[1] -= size;
    }
    static void MifAssign(_STL.basic_string* s, string value) { StringDestruct(s); StringConstruct(s, value); }
    static float MifF(string s) { float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v); return v; }
    static int MifI(string s) { int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v); return v; }
    static int MifFindBone(GAME.MIFManager* m, string name) => m->mesh == null ? -1 : m->mesh->FindBone(name);
    static GAME.Color MifColor(float r, float g, float b) => new GAME.Color { r = r, g = g, b = b, a = 1 };
    static GAME.Vec3 MifBind(GAME.MIFManager* m, int bone) => m->mesh != null && (uint)bone < m->mesh->numBones ? m->mesh->bones[bone].position : default;
    /// <summary>World transform of a bone: the pose's, else its bind position, else identity.</summary>
    static GAME.FMat43 MifBoneWorld(GAME.MIFManager* m, int bone)
    {
        if (m->pose != null && bone >= 0 && bone < m->pose->GetNumBones()) return *m->pose->GetBone(bone);
        var t = GAME.FMat43.Identity;
        t.position = MifBind(m, bone);
        return t;
    }
    /// <summary>A frame at the middle of a..b whose z axis runs along the link.</summary>
    static GAME.FMat43 MifLinkFrame(GAME.Vec3 a, GAME.Vec3 b)
    {
        GAME.Vec3 z = (b - a).Length() > 1e-6f ? (b - a).Normalized() : new GAME.Vec3(0, 1, 0);
        GAME.Vec3 x = GAME.Vec3.Cross(Math.Abs(z.y) < 0.9f ? new GAME.Vec3(0, 1, 0) : new GAME.Vec3(1, 0, 0), z).Normalized();
        return new GAME.FMat43 { xAxis = x, yAxis = GAME.Vec3.Cross(z, x), zAxis = z, position = (a + b) * 0.5f };
    }
    static void MifFollow(GAME.MIFManager* m)
    {
        if (MIFManagerGetAttachPoint(m, (uint)m->selected) != null) m->scratch = MIFManagerGetAttachPointWorld(m, m->selected);
    }
    static void MifLine(StringBuilder w, params object[] v)
    {
        for (int i = 0; i < v.Length; i++)
            w.Append(i == 0 ? "" : "\t").Append(v[i] is float f ? f.ToString("R", CultureInfo.InvariantCulture)
                : v[i] is bool b ? (b ? "1" : "0") : Convert.ToString(v[i], CultureInfo.InvariantCulture));
        w.Append('\n');
    }

    // ---- AttachPoint ----
    public static void AttachPointConstruct(GAME.AttachPoint* point)
    {
        StringDefaultConstruct(&point->mAttachPointName); StringDefaultConstruct(&point->mBoneName); StringDefaultConstruct(&point->mRecordName);
        point->mBlend = 0;
        point->mFrame = -1;
        point->mTransform = GAME.FMat43.Identity;
        point->mEmitters = default;
    }
    public static void AttachPointDestruct(GAME.AttachPoint* point)
    {
        StringDestruct(&point->mAttachPointName); StringDestruct(&point->mBoneName); StringDestruct(&point->mRecordName);
        StringVectorValDestruct(&point->mEmitters);
        point->mEmitters = default;
    }
    public static void AttachPointAssign(GAME.AttachPoint* point, GAME.AttachPoint* other)
    {
        if (point == other) return;
        AttachPointDestruct(point);
        StringCopyConstruct(&point->mAttachPointName, &other->mAttachPointName); StringCopyConstruct(&point->mBoneName, &other->mBoneName); StringCopyConstruct(&point->mRecordName, &other->mRecordName);
        point->mBlend = other->mBlend;
        point->mFrame = other->mFrame;
        point->mTransform = other->mTransform;
        for (var e = other->mEmitters.__start; e != other->mEmitters.__finish; e++) StringCopyConstruct((_STL.basic_string*)MifPush(&point->mEmitters, 12), e);
    }

    // ---- manager ----
    public static void MIFManagerConstruct(GAME.MIFManager* m, Viewer.ViewerFrontend* frontend)
    {
        for (int i = 0; i < sizeof(GAME.MIFManager); i++) ((byte*)m)[i] = 0;
        m->selected = -1;
        TransformGizmoConstruct(&m->gizmo);
        m->frontend = frontend;
        m->scratch = GAME.FMat43.Identity;
    }
    public static void MIFManagerLoad(GAME.MIFManager* m, GAME.GraphicsMesh* mesh, string path)
    {
        int was = m->selected;
        m->selected = -1;
        EditorAttachPointVectorClear(&m->attachPoints);
        MIFManagerClearRigidBodiesAndJoints(m);
        FusedBoneVectorValDestruct(&m->fusedBones);
        m->fusedBones = default;
        if (m->previewWorld != null) Deallocate(m->previewWorld, (uint)(m->previewCount * sizeof(GAME.FMat43)));
        m->previewWorld = null;
        m->previewCount = 0;
        m->mesh = mesh;
        if (path != null && File.Exists(path))
            foreach (string line in File.ReadAllLines(path)) MifParse(m, line.Split('\t'));
        if (was != -1) MIFManagerSelectAttachPoint(m, -1);
    }
    static void MifParse(GAME.MIFManager* m, string[] f)
    {
        int n = f.Length;
        if (f[0] == "attach" && n >= 17)
        {
            var p = &((GAME.MIFManager.EditorAttachPoint*)MifPush(&m->attachPoints, 120))->point;
            AttachPointConstruct(p);
            MifAssign(&p->mAttachPointName, f[1]); MifAssign(&p->mBoneName, f[2]); MifAssign(&p->mRecordName, f[3]);
            p->mBlend = MifI(f[4]);
            p->mFrame = MifFindBone(m, f[2]);
            float* t = (float*)&p->mTransform;
            for (int i = 0; i < 12; i++) t[i] = MifF(f[5 + i]);
        }
        else if (f[0] == "emitter" && n >= 2 && m->attachPoints.__finish != m->attachPoints.__start)
            StringConstruct((_STL.basic_string*)MifPush(&(m->attachPoints.__finish - 1)->point.mEmitters, 12), f[1]);
        else if (f[0] == "body" && n >= 9)
        {
            var b = (GAME.RigidBodyDescription*)MifPush(&m->rigidBodies, 188);
            StringConstruct(&b->fFromName, f[1]); StringConstruct(&b->fToName, f[2]);
            b->fFromBone = MifFindBone(m, f[1]);
            b->fToBone = MifFindBone(m, f[2]);
            b->fExtents = new GAME.Vec3(MifF(f[3]), MifF(f[4]), MifF(f[5]));
            b->fDensity = MifF(f[6]);
            b->fCollides = f[7] == "1";
            b->fShowFallSound = f[8] == "1";
        }
        else if (f[0] == "joint" && n >= 12 && (uint)MifI(f[1]) < get_size(m) && (uint)MifI(f[2]) < get_size(m))
        {
            var j = (GAME.JointDescription*)MifPush(&m->joints, 48);
            j->fBody0 = MifI(f[1]); j->fBody1 = MifI(f[2]); j->fType = MifI(f[3]);
            j->fAxis0 = MifI(f[4]); j->fLoStop0 = MifF(f[5]); j->fHiStop0 = MifF(f[6]);
            j->fAxis1 = MifI(f[7]); j->fLoStop1 = MifF(f[8]); j->fHiStop1 = MifF(f[9]);
            j->fBreakable = f[10] == "1";
            j->fBreakPercent = MifI(f[11]);
        }
        else if (f[0] == "fused" && n >= 3)
        {
            var b = (GAME.FusedBone*)MifPush(&m->fusedBones, 76);
            StringConstruct(&b->fBoneName, f[1]); StringConstruct(&b->fIntoName, f[2]);
        }
    }
    public static void MIFManagerSave(GAME.MIFManager* m, string path)
    {
        var w = new StringBuilder("MIF\t1\n");
        for (int i = 0; i < MIFManagerGetNumAttachPoints(m); i++)
        {
            var p = MIFManagerGetAttachPoint(m, (uint)i);
            var v = new object[17];
            v[0] = "attach"; v[1] = StringValue(&p->mAttachPointName); v[2] = StringValue(&p->mBoneName); v[3] = StringValue(&p->mRecordName); v[4] = p->mBlend;
            for (int k = 0; k < 12; k++) v[5 + k] = ((float*)&p->mTransform)[k];
            MifLine(w, v);
            for (var e = p->mEmitters.__start; e != p->mEmitters.__finish; e++) MifLine(w, "emitter", StringValue(e));
        }
        for (uint i = 0; i < get_size(m); i++)
        {
            var b = GetRigidBodyDescription(m, i);
            MifLine(w, "body", StringValue(&b->fFromName), StringValue(&b->fToName), b->fExtents.x, b->fExtents.y, b->fExtents.z, b->fDensity, b->fCollides, b->fShowFallSound);
        }
        for (uint i = 0; i < GetJointCount(m); i++)
        {
            var j = GetJointDescription(m, i);
            MifLine(w, "joint", j->fBody0, j->fBody1, j->fType, j->fAxis0, j->fLoStop0, j->fHiStop0, j->fAxis1, j->fLoStop1, j->fHiStop1, j->fBreakable, j->fBreakPercent);
        }
        for (var b = m->fusedBones.__start; b != m->fusedBones.__finish; b++) MifLine(w, "fused", StringValue(&b->fBoneName), StringValue(&b->fIntoName));
        File.WriteAllText(path, w.ToString());
    }
    public static void MIFManagerSetPose(GAME.MIFManager* m, GAME.SkeletalPose* pose)
    {
        m->pose = pose;
        MifFollow(m);
    }
    public static GAME.FMat43 MIFManagerGetAttachPointWorld(GAME.MIFManager* m, int i)
    {
        var p = MIFManagerGetAttachPoint(m, (uint)i);
        return p == null ? GAME.FMat43.Identity : GAME.FMat43.Mul(MifBoneWorld(m, p->mFrame), p->mTransform);
    }
    public static int MIFManagerPick(GAME.MIFManager* m, GAME.Camera* camera, GAME.Viewport* viewport, GAME.Vec2* pixel)
    {
        int best = -1;
        float bestDistance = 8;
        for (int i = 0; i < MIFManagerGetNumAttachPoints(m); i++)
        {
            GAME.Vec2 p;
            if (!viewport->Project(camera, MIFManagerGetAttachPointWorld(m, i).position, &p)) continue;
            float d = (float)Math.Sqrt((p.x - pixel->x) * (p.x - pixel->x) + (p.y - pixel->y) * (p.y - pixel->y));
            if (d < bestDistance) { bestDistance = d; best = i; }
        }
        return best;
    }
    public static int MIFManagerNewAttachPoint(GAME.MIFManager* m)
    {
        int n = MIFManagerGetNumAttachPoints(m);
        string name = null;
        for (int k = 1; name == null; k++)
        {
            name = "AttachPoint" + k;
            for (int i = 0; i < n; i++)
                if (StringValue(&MIFManagerGetAttachPoint(m, (uint)i)->mAttachPointName) == name) { name = null; break; }
        }
        var p = &((GAME.MIFManager.EditorAttachPoint*)MifPush(&m->attachPoints, 120))->point;
        AttachPointConstruct(p);
        MifAssign(&p->mAttachPointName, name);
        if (m->mesh != null && m->mesh->numBones > 0)
        {
            MifAssign(&p->mBoneName, StringValue(&m->mesh->bones[0].name));
            p->mFrame = 0;
        }
        MIFManagerSelectAttachPoint(m, n);
        return n;
    }
    public static void MIFManagerDeleteAttachPoint(GAME.MIFManager* m, int i)
    {
        if (MIFManagerGetAttachPoint(m, (uint)i) == null) return;
        EditorAttachPointVectorErase(&m->attachPoints, m->attachPoints.__start + i, m->attachPoints.__start + i + 1);
        int s = m->selected;
        MIFManagerSelectAttachPoint(m, s == i ? -1 : s > i ? s - 1 : s);
    }
    public static void MIFManagerSelectAttachPoint(GAME.MIFManager* m, int i)
    {
        m->selected = MIFManagerGetAttachPoint(m, (uint)i) == null ? -1 : i;
        if (m->selected >= 0)
        {
            MifFollow(m);
            TransformGizmoSetTransform(&m->gizmo, &m->scratch);
        }
        if (m->frontend != null) ViewerFrontendOnAttachPointSelectionChanged(m->frontend);
    }
    public static void MIFManagerUnselectAttachPoint(GAME.MIFManager* m) => MIFManagerSelectAttachPoint(m, -1);
    public static void MIFManagerSetAttachPointName(GAME.MIFManager* m, int i, sbyte* name)
    {
        var p = MIFManagerGetAttachPoint(m, (uint)i);
        if (p != null && name != null) MifAssign(&p->mAttachPointName, new string(name));
    }
    public static void MIFManagerSetAttachPointBone(GAME.MIFManager* m, int i, sbyte* bone)
    {
        var p = MIFManagerGetAttachPoint(m, (uint)i);
        if (p == null || bone == null) return;
        MifAssign(&p->mBoneName, new string(bone));
        p->mFrame = MifFindBone(m, StringValue(&p->mBoneName));
        MifFollow(m);
    }
    public static void MIFManagerSetAttachPointRecordName(GAME.MIFManager* m, int i, _STL.basic_string* name)
    {
        var p = MIFManagerGetAttachPoint(m, (uint)i);
        if (p == null || name == null || name == &p->mRecordName) return;
        _STL.basic_string copy;
        StringCopyConstruct(&copy, name);
        StringDestruct(&p->mRecordName);
        p->mRecordName = copy;
    }
    public static void MIFManagerSetAttachPointBlend(GAME.MIFManager* m, int i, int blend)
    {
        var p = MIFManagerGetAttachPoint(m, (uint)i);
        if (p != null) p->mBlend = blend;
    }
    public static int MIFManagerGetAttachPointFrame(GAME.MIFManager* m, int i)
    {
        var p = MIFManagerGetAttachPoint(m, (uint)i);
        return p == null ? -1 : p->mFrame;
    }
    public static _STL.basic_string* MIFManagerGetAttachPointEmitter(GAME.MIFManager* m, int i, int e)
    {
        var p = MIFManagerGetAttachPoint(m, (uint)i);
        return p == null || e < 0 || e >= p->mEmitters.__finish - p->mEmitters.__start ? null : p->mEmitters.__start + e;
    }
    public static void MIFManagerGeneratePreviewAttach(GAME.MIFManager* m)
    {
        int n = MIFManagerGetNumAttachPoints(m);
        if (m->previewWorld != null) Deallocate(m->previewWorld, (uint)(m->previewCount * sizeof(GAME.FMat43)));
        m->previewWorld = n == 0 ? null : (GAME.FMat43*)Allocate((uint)(n * sizeof(GAME.FMat43)));
        m->previewCount = n;
        for (int i = 0; i < n; i++) m->previewWorld[i] = MIFManagerGetAttachPointWorld(m, i);
    }
    public static bool MIFManagerOnInput(GAME.MIFManager* m, GAME.Camera* camera, GAME.Viewport* viewport, int button, int state, GAME.Vec2* position)
    {
        if (button != GAME.Input.Left) return false;
        var p = MIFManagerGetAttachPoint(m, (uint)m->selected);
        MifFollow(m);
        if (state == GAME.Input.Pressed)
        {
            if (p != null && TransformGizmoOnInput(&m->gizmo, camera, viewport, button, state, position)) return true;
            int hit = MIFManagerPick(m, camera, viewport, position);
            if (hit >= 0) MIFManagerSelectAttachPoint(m, hit);
            return hit >= 0;
        }
        if (p == null || !TransformGizmoOnInput(&m->gizmo, camera, viewport, button, state, position)) return false;
        p->mTransform = GAME.FMat43.Mul(MifBoneWorld(m, p->mFrame).InverseRigid(), m->scratch);
        return true;
    }
    public static void MIFManagerDraw(GAME.MIFManager* m, GAME.GraphicsCanvas* canvas, GAME.Camera* camera, GAME.Viewport* viewport)
    {
        for (int i = 0; i < MIFManagerGetNumAttachPoints(m); i++)
            canvas->DrawMarker(camera, viewport, MIFManagerGetAttachPointWorld(m, i).position, 6, i == m->selected ? MifColor(1, 0, 0) : MifColor(1, 1, 0));
        if (MIFManagerGetAttachPoint(m, (uint)m->selected) != null)
        {
            MifFollow(m);
            TransformGizmoDraw(&m->gizmo, canvas, camera, viewport);
        }
        float s = m->mesh != null ? (m->mesh->bounds.max - m->mesh->bounds.min).Length() * 0.02f : 0.05f;
        for (int i = 0; i < m->previewCount; i++)
            canvas->DrawBox(camera, viewport, m->previewWorld + i, new GAME.Vec3(-s, -s, -s), new GAME.Vec3(s, s, s), MifColor(0, 1, 0));
    }
    public static void MIFManagerDrawPhysics(GAME.MIFManager* m, GAME.GraphicsCanvas* canvas, GAME.Camera* camera, GAME.Viewport* viewport, uint selectedJoint)
    {
        uint n = get_size(m);
        for (uint i = 0; i < n; i++)
        {
            var b = GetRigidBodyDescription(m, i);
            var t = MifLinkFrame(MifBoneWorld(m, b->fFromBone).position, MifBoneWorld(m, b->fToBone).position);
            canvas->DrawBox(camera, viewport, &t, b->fExtents * -1, b->fExtents, b->fEdit ? MifColor(1, 0.3f, 0.3f) : MifColor(0.3f, 0.6f, 1));
        }
        if (selectedJoint < GetJointCount(m) && (uint)GetJointDescription(m, selectedJoint)->fBody1 < n)
        {
            int bone = GetRigidBodyDescription(m, (uint)GetJointDescription(m, selectedJoint)->fBody1)->fFromBone;
            canvas->DrawMarker(camera, viewport, MifBoneWorld(m, bone).position, 10, MifColor(1, 0, 1));
        }
    }

    // ---- physics data ----
    internal static void MifBuildBodies(GAME.MIFManager* m)
    {
        MIFManagerClearRigidBodiesAndJoints(m);
        if (m->mesh == null) return;
        for (int i = 0; i < m->mesh->numBones; i++)
        {
            var bone = m->mesh->bones + i;
            if (bone->parent < 0) continue;
            var b = (GAME.RigidBodyDescription*)MifPush(&m->rigidBodies, 188);
            StringCopyConstruct(&b->fFromName, &m->mesh->bones[bone->parent].name);
            StringCopyConstruct(&b->fToName, &bone->name);
            b->fFromBone = bone->parent;
            b->fToBone = i;
            b->fExtents = new GAME.Vec3(0.1f, 0.1f, 0.1f);
            b->fDensity = 1;
            b->fCollides = true;
        }
    }
    /// <summary>Replaces the joints: one from each body to each body that starts where it ends (stops in degrees).</summary>
    internal static void MifBuildJoints(GAME.MIFManager* m)
    {
        JointDescriptionVectorClear(&m->joints);
        uint n = get_size(m);
        for (uint i = 0; i < n; i++)
            for (uint k = 0; k < n; k++)
            {
                if (i == k || GetRigidBodyDescription(m, i)->fToBone < 0 || GetRigidBodyDescription(m, i)->fToBone != GetRigidBodyDescription(m, k)->fFromBone) continue;
                var j = (GAME.JointDescription*)MifPush(&m->joints, 48);
                j->fBody0 = (int)i; j->fBody1 = (int)k;
                j->fAxis1 = 1;
                j->fLoStop0 = j->fLoStop1 = -45;
                j->fHiStop0 = j->fHiStop1 = 45;
            }
    }
    /// <summary>Fuses rigid body `body` into `into`: records the fused bone, removes the body and re-indexes the joints.</summary>
    public static void MIFManagerFuseRigidBodies(GAME.MIFManager* m, int body, int into)
    {
        uint n = get_size(m);
        if (body == into || (uint)body >= n || (uint)into >= n) return;
        var b = GetRigidBodyDescription(m, (uint)body);
        var f = (GAME.FusedBone*)MifPush(&m->fusedBones, 76);
        StringCopyConstruct(&f->fBoneName, &b->fToName);
        StringCopyConstruct(&f->fIntoName, &GetRigidBodyDescription(m, (uint)into)->fToName);
        StringDestruct(&b->fFromName);
        StringDestruct(&b->fToName);
        MifErase(&m->rigidBodies, b, 188);
        for (int k = (int)GetJointCount(m) - 1; k >= 0; k--)
        {
            var j = GetJointDescription(m, (uint)k);
            if ((j->fBody0 == body && j->fBody1 == into) || (j->fBody0 == into && j->fBody1 == body)) { MifErase(&m->joints, j, 48); continue; }
            if (j->fBody0 == body) j->fBody0 = into;
            if (j->fBody1 == body) j->fBody1 = into;
            if (j->fBody0 > body) j->fBody0--;
            if (j->fBody1 > body) j->fBody1--;
        }
    }
}
