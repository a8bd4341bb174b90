/*
 * Drives the viewer's physics and attach-point data for the soldier mesh through the main window's
 * handlers and the native backend, then reads the results back through Module accessors. Each test
 * starts with Soldier, which opens the mesh and returns the backend's MIFManager pointer. The
 * rigid bodies, joints, attach points and fused bones read afterwards all live in that manager.
 * Bodies and joints are compared by bone names joined as "from>to" rather than by index, so the
 * checks still hold after deletes and fusions renumber them. The save test writes a .mif beside
 * the mesh before opening it so the load reads it, and deletes the file afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Viewer.Tests
{
    /// <summary>The MIF manager's attach points, physics data and file, through the main window and the backend functions the forms call.</summary>
    public unsafe class MifTests
    {
        /// <summary>
        /// Reopening the mesh is also how the save test reloads the file it has just written.
        /// </summary>
        static GAME.MIFManager* Soldier()
        {
            App.Open("characters/soldier.msh");
            return NativeMethods.Viewer_GetPhysicsData(App.Backend);
        }
        static string Str(_STL.basic_string* s) => NativeMethods.WrapCStringToSystemString(s);
        /// <summary>
        /// A body's name is its fToName string, so a joint reads as the names of the bones its two
        /// bodies end at.
        /// </summary>
        static string Name(GAME.MIFManager* m, int i) => Str(&Module.GetRigidBodyDescription(m, (uint)i)->fToName);
        /// <summary>
        /// Returns an ANSI copy of the text in unmanaged memory, the form the native setters take
        /// as their argument.
        /// </summary>
        static sbyte* C(string s) => (sbyte*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(s);
        /// <summary>
        /// Lists each joint as "body0&gt;body1" in joint order, using Name on both ends; the fusion
        /// test checks membership by these strings because body indices shift once a body is
        /// removed.
        /// </summary>
        static List<string> JointNames(GAME.MIFManager* m)
        {
            var r = new List<string>();
            for (uint i = 0; i < Module.GetJointCount(m); i++)
                r.Add(Name(m, Module.GetJointDescription(m, i)->fBody0) + ">" + Name(m, Module.GetJointDescription(m, i)->fBody1));
            return r;
        }

        [Fact]
        public void BuildDefaultPhysicsDataMakesABodyPerBoneLinkThenClearEmptiesIt()
        {
            var m = Soldier();
            GAME.GraphicsMesh* mesh = m->mesh;
            // Runs the same menu handler a user click would; Start returns the main window, and
            // the handler fills the manager that m points at.
            App.Call(App.Start(), "menuItemBuildDefaultPhysicsData_Click", null, EventArgs.Empty);
            var links = new List<string>();
            // Expected links come from the mesh itself: every bone with a parent (a negative
            // parent marks the root) gives one "parent>bone" pair, in bone order, and body i must
            // match pair i.
            for (int i = 0; i < mesh->numBones; i++)
                if (mesh->bones[i].parent >= 0) links.Add(Str(&mesh->bones[mesh->bones[i].parent].name) + ">" + Str(&mesh->bones[i].name));
            Assert.True(links.Count >= 8);
            Assert.Equal(links.Count, m->rigid_body_count.get());
            for (int i = 0; i < links.Count; i++)
            {
                var b = Module.GetRigidBodyDescription(m, (uint)i);
                Assert.Equal(links[i], Str(&b->fFromName) + ">" + Str(&b->fToName));
                // Each default body has nonzero width and depth, a density of 1000 and collision
                // on; fExtents.y is not checked.
                Assert.True(b->fExtents.x > 0 && b->fExtents.z > 0 && b->fDensity == 1000 && b->fCollides);
            }
            Assert.True(m->joint_count.get() > 0);
            // Joints must chain the bodies: the bone where body0 ends is the bone where body1
            // starts, so a "parent>bone" body is joined to a "bone>child" body.
            for (uint i = 0; i < Module.GetJointCount(m); i++)
            {
                var j = Module.GetJointDescription(m, i);
                Assert.Equal(Module.GetRigidBodyDescription(m, (uint)j->fBody0)->fToBone, Module.GetRigidBodyDescription(m, (uint)j->fBody1)->fFromBone);
            }
            // clear drops both lists, leaving both counts at zero.
            m->clear();
            Assert.Equal(0, m->rigid_body_count.get());
            Assert.Equal(0, m->joint_count.get());
        }

        [Fact]
        public void NewAndDeleteKeepTheSelectedIndexAndSettersIgnoreNoSelection()
        {
            var m = Soldier();
            var b = App.Backend;
            // Each new point becomes the selection, so after three the last one, at index 2, is
            // selected.
            for (int i = 0; i < 3; i++) NativeMethods.Viewer_NewAttachPoint(b);
            Assert.Equal(2, Module.MIFManagerGetSelectedAttachPointIndex(m));
            // New names count up from AttachPoint1, the bone defaults to bones[0] and the frame to
            // 0.
            Assert.Equal("AttachPoint3", Str(&Module.GetSelectedAttachPoint(b)->mAttachPointName));
            Assert.Equal(Str(&m->mesh->bones[0].name), Str(&Module.GetSelectedAttachPoint(b)->mBoneName));
            Assert.Equal(0, Module.GetSelectedAttachPointFrame(b));

            Module.MIFManagerDeleteAttachPoint(m, 0);   // before the selected one: it moves down
            Assert.Equal(1, Module.MIFManagerGetSelectedAttachPointIndex(m));
            Assert.Equal("AttachPoint3", Str(&Module.GetSelectedAttachPoint(b)->mAttachPointName));
            // Deleting the selection removes AttachPoint3, now at index 1, and leaves only
            // AttachPoint2; the selection becomes -1 rather than moving to a neighbour.
            NativeMethods.Viewer_DeleteSelection(b);
            Assert.Equal(-1, Module.MIFManagerGetSelectedAttachPointIndex(m));
            Assert.Equal(1, Module.GetNumAttachPoints(b));
            NativeMethods.Viewer_NewAttachPoint(b);     // the first free name
            // AttachPoint2 is still taken, so the number 1, freed by the first delete, is reused,
            // and the new point is appended at index 1.
            Assert.Equal("AttachPoint1", Str(&Module.GetAttachPoint(b, 1)->mAttachPointName));

            // With no selection every setter must leave all points as they were; the loop checks
            // that both points kept their AttachPoint names and a zero frame and blend.
            Module.UnselectAttachPoint(b);
            Module.SetSelectedAttachPointName(b, C("X"));
            Module.SetSelectedAttachPointBone(b, C(Str(&m->mesh->bones[1].name)));
            Module.SetSelectedAttachPointBlend(b, 9);
            for (uint i = 0; i < 2; i++)
            {
                var p = Module.GetAttachPoint(b, i);
                Assert.StartsWith("AttachPoint", Str(&p->mAttachPointName));
                Assert.True(p->mFrame == 0 && p->mBlend == 0);
            }
            // With no selection the getters report a frame of -1 and a null emitter.
            Assert.Equal(-1, Module.GetSelectedAttachPointFrame(b));
            Assert.True(Module.GetSelectedAttachPointEmitter(b, 0) == null);
        }

        [Fact]
        public void HoverPicksAPointForThePropertiesFormAndADragOnItsGizmoMovesIt()
        {
            var m = Soldier();
            var b = App.Backend;
            // Two new points leave the second one selected, so the head bone set next goes to
            // point 1 and point 0 stays on bones[0].
            NativeMethods.Viewer_NewAttachPoint(b);
            NativeMethods.Viewer_NewAttachPoint(b);
            Module.SetSelectedAttachPointBone(b, C("head"));
            // A tick updates the world transforms that the next line reads.
            App.Tick();
            GAME.Vec3 at = Module.MIFManagerGetAttachPointWorld(m, 0).position;
            GAME.Vec2 p, a, e;
            // The hover needs point 0's screen position, so Project must succeed before its pixel
            // coordinates are used.
            Assert.True(b->viewport.Project(&b->camera, at, &p));
            // A move with no button held only hovers, yet it selects point 0 and loads its name
            // into the properties form's NameBox.
            Mouse("displayPane_MouseMove", MouseButtons.None, (int)p.x, (int)p.y);
            Assert.Equal(0, Module.MIFManagerGetSelectedAttachPointIndex(m));
            Assert.Equal("AttachPoint1", App.Field<TextBox>(App.Field<AttachPointForm>(App.Start(), "attachPointForm"), "NameBox").Text);

            // Press on the middle of the point's x handle, release 40 pixels further along it.
            float length = 0.15f * (at - b->camera.transform.position).Length();
            Assert.True(b->viewport.Project(&b->camera, at + new GAME.Vec3(length * 0.5f, 0, 0), &a));
            Assert.True(b->viewport.Project(&b->camera, at + new GAME.Vec3(length, 0, 0), &e));
            // The x handle is taken to be 0.15 times the camera distance long; a is its midpoint
            // on screen and e its tip. scale stretches the half-handle's screen vector to 40
            // pixels: if a to e spans 20 pixels, scale is 2 and the release lands 40 pixels from a
            // along the handle.
            float dx = e.x - a.x, dy = e.y - a.y, scale = 40f / (float)Math.Sqrt(dx * dx + dy * dy);
            Mouse("displayPane_MouseDown", MouseButtons.Left, (int)a.x, (int)a.y);
            // The press landed on the handle, so the window is not dragging the camera.
            Assert.False(App.Field<bool>(App.Start(), "movingCamera"));
            Mouse("displayPane_MouseUp", MouseButtons.Left, (int)(a.x + dx * scale), (int)(a.y + dy * scale));
            GAME.Vec3 moved = Module.MIFManagerGetAttachPointWorld(m, 0).position;
            // The point moves more than 0.1 along world x while y stays within 0.01, so the drag
            // follows the handle's axis.
            Assert.True(moved.x > at.x + 0.1f && Math.Abs(moved.y - at.y) < 0.01f);
        }

        /// <summary>
        /// Hover events carry zero clicks and button events one.
        /// </summary>
        static void Mouse(string handler, MouseButtons button, int x, int y) =>
            App.Call(App.Start(), handler, null, new MouseEventArgs(button, button == MouseButtons.None ? 0 : 1, x, y, 0));

        [Fact]
        public void FusionDropsTheJointBetweenTheBodiesAndMovesTheOthersToTheKeptBody()
        {
            var m = Soldier();
            m->build_default_rigid_bodies();
            m->build_joint_data();
            // Counts before fusing; a, mid and c will hold a chain of three bodies.
            int n = m->rigid_body_count.get(), joints = m->joint_count.get(), a = -1, mid = -1, c = -1;
            // Looks for joints i and k where joint i ends at the body joint k starts from, giving
            // the chain a>mid>c; the break leaves only the inner loop, and the c < 0 test stops
            // the outer one.
            for (uint i = 0; i < joints && c < 0; i++)
                for (uint k = 0; k < joints; k++)
                    if (Module.GetJointDescription(m, k)->fBody0 == Module.GetJointDescription(m, i)->fBody1)
                    {
                        a = Module.GetJointDescription(m, i)->fBody0; mid = Module.GetJointDescription(m, i)->fBody1; c = Module.GetJointDescription(m, k)->fBody1;
                        break;
                    }
            string A = Name(m, a), B = Name(m, mid), C = Name(m, c);
            Assert.Contains(A + ">" + B, JointNames(m));

            // Fuses mid into a: one body and the joint a>mid go away, and the joint mid>c now
            // reads a>c.
            Module.MIFManagerFuseRigidBodies(m, mid, a);
            Assert.Equal(n - 1, m->rigid_body_count.get());
            Assert.Equal(joints - 1, m->joint_count.get());
            var names = JointNames(m);
            Assert.Contains(A + ">" + C, names);
            // Each name is split on '>' so B must not appear as a whole name at either end; a
            // plain substring test could match another name that contains B.
            Assert.DoesNotContain(names, s => Array.IndexOf(s.Split('>'), B) >= 0);
            // The fusion is recorded with the removed body's bone as fBoneName and the kept body's
            // bone as fIntoName.
            Assert.Equal(B, Str(&m->fusedBones.__start->fBoneName));
            Assert.Equal(A, Str(&m->fusedBones.__start->fIntoName));
        }

        [Fact]
        public void SavedDataLoadsBackWithTheMesh()
        {
            App.Start();
            string path = Path.Combine(App.Data, "characters/soldier.mif");
            // Written before Soldier opens the mesh, so the load reads it; the assertions below
            // expect one attach point whose only emitter is sparks.
            File.WriteAllText(path, "attach\tGun\tnone\trec\t0\t1\t0\t0\t0\t1\t0\t0\t0\t1\t0\t0\t0\nemitter\tsparks\n");
            try
            {
                var m = Soldier();
                var b = App.Backend;
                Assert.Equal("sparks", Str(Module.MIFManagerGetAttachPointEmitter(m, 0, 0)));
                // Emitter indices outside the point's list, above or below, return null, and the
                // loaded point's frame reads -1.
                Assert.True(Module.MIFManagerGetAttachPointEmitter(m, 0, 1) == null && Module.MIFManagerGetAttachPointEmitter(m, 0, -1) == null);
                Assert.Equal(-1, Module.MIFManagerGetAttachPointFrame(m, 0));

                // Selects point 0 so that the setters below edit the loaded point.
                NativeMethods.Viewer_SetSelectedAttachPointIndex(b, 0);
                string bone = Str(&m->mesh->bones[2].name);
                Module.SetSelectedAttachPointName(b, C("Hand"));
                Module.SetSelectedAttachPointBone(b, C(bone));
                // The record setter takes a native string and must keep its own copy: the record
                // is destructed before the save, yet fx/muzzle comes back after the reload.
                _STL.basic_string record;
                Module.StringConstruct(&record, "fx/muzzle");
                Module.SetSelectedAttachPointRecordName(b, &record);
                Module.StringDestruct(&record);
                Module.SetSelectedAttachPointBlend(b, 7);
                // All three components are exact binary fractions, so a plain equality check after
                // the text round trip can hold.
                Module.GetSelectedAttachPoint(b)->mTransform.position = new GAME.Vec3(0.25f, -1.5f, 3);
                m->build_default_rigid_bodies();
                // Bodies are built first, and the constraint pass must succeed, so body 1 and
                // joint 0 exist for the edits below.
                Assert.True(NativeMethods.Viewer_ComputeDefaultJointConstraints(App.Backend));
                var body = Module.GetRigidBodyDescription(m, 1);
                // Body 1 and joint 0 get values unlike the defaults, so any field lost in the save
                // shows after the reload.
                body->fExtents = new GAME.Vec3(0.5f, 0.25f, 0.125f);
                body->fDensity = 3.5f; body->fCollides = false; body->fShowFallSound = true;
                *Module.GetJointDescription(m, 0) = new GAME.JointDescription { fBody0 = 1, fBody1 = 0, fType = 2, fAxis0 = 1, fLoStop0 = -12.5f, fHiStop0 = 80,
                    fAxis1 = 2, fLoStop1 = -5, fHiStop1 = 6, fBreakable = true, fBreakPercent = 40 };
                // Fusing body 3 into body 2 gives the save one fused-bone entry to write.
                Module.MIFManagerFuseRigidBodies(m, 3, 2);
                App.Call(App.Start(), "menuItemFileSaveMIF_Click", null, EventArgs.Empty);
                string saved = File.ReadAllText(path);

                // Reopening the mesh reloads the file just saved.
                m = Soldier();
                var a = Module.GetAttachPoint(App.Backend, 0);
                // All five attach-point fields are joined into one string, so a single assert
                // shows every mismatch at once.
                Assert.Equal("Hand|" + bone + "|fx/muzzle|7|2", Str(&a->mAttachPointName) + "|" + Str(&a->mBoneName) + "|" + Str(&a->mRecordName) + "|" + a->mBlend + "|" + a->mFrame);
                Assert.Equal(-1.5f, a->mTransform.position.y);
                Assert.Equal("sparks", Str(Module.MIFManagerGetAttachPointEmitter(m, 0, 0)));
                body = Module.GetRigidBodyDescription(m, 1);
                Assert.True(body->fExtents.z == 0.125f && body->fDensity == 3.5f && !body->fCollides && body->fShowFallSound);
                var j = Module.GetJointDescription(m, 0);
                Assert.True(j->fBody0 == 1 && j->fType == 2 && j->fLoStop0 == -12.5f && j->fHiStop1 == 6 && j->fBreakable && j->fBreakPercent == 40);
                // Only the one fusion made above comes back.
                Assert.Equal(1u, Module.FusedBoneVectorValSize(&m->fusedBones));
                App.Call(App.Start(), "menuItemFileSaveMIF_Click", null, EventArgs.Empty);
                // Saving the reloaded data again must give the same text byte for byte, so
                // everything written survives a load and a second save.
                Assert.Equal(saved, File.ReadAllText(path));
            }
            finally { File.Delete(path); }
        }
    }
}
