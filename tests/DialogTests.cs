/*
 * Drives the physics and attach-point dialogs through their private controls and checks each edit
 * in the native data behind them. Tests that need a model call Soldier, which reopens the sample
 * soldier and builds default physics data on the shared backend. Each test then builds a dialog,
 * sets control values as a user would, and reads the rigid body, joint or attach-point structs
 * through pointers. Some fields are read at raw byte offsets. Every test uses the one shared form
 * from App, so their state lives in the same backend.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Viewer.Tests
{
    /// <summary>The attach-point and ragdoll dialogs, driven through their controls on the sample soldier.</summary>
    public unsafe class DialogTests
    {
        /// <summary>
        /// Reopens the soldier and runs the default-physics menu handler with a null sender, then
        /// returns the backend's MIF manager pointer.
        /// </summary>
        static GAME.MIFManager* Soldier()
        {
            App.Open("characters/soldier.msh");
            App.Call(App.Start(), "menuItemBuildDefaultPhysicsData_Click", null, EventArgs.Empty);
            return Module.GetMIFManager(App.Backend);
        }
        static string Str(_STL.basic_string* s) => NativeMethods.WrapCStringToSystemString(s);
        static GAME.RigidBodyDescription* Body(GAME.MIFManager* m, int i) => Module.GetRigidBodyDescription(m, (uint)i);
        static T F<T>(object o, string name) => App.Field<T>(o, name);

        [Fact]
        public void RigidBodyExtentsFormWritesEachEditIntoTheSelectedBodyAndHighlightsIt()
        {
            var m = Soldier();
            var f = new RigidBodyExtentsForm(App.Backend);
            f.Show();
            var list = F<ListBox>(f, "RigidBodyListBox");
            // One list row per rigid body.
            Assert.Equal(m->rigid_body_count.get(), list.Items.Count);
            // Selecting a row marks that body as being edited (fEdit).
            list.SelectedIndex = 1;
            Assert.True(Body(m, 1)->fEdit);
            // The float goes through double before decimal, and the up-down's Value must equal
            // exactly that conversion.
            Assert.Equal((decimal)(double)Body(m, 1)->fExtents.z, F<NumericUpDown>(f, "ExtentsZUpDown").Value);
            // 2.5, 0.5, 0.25 and 0.125 are exact in binary, so the float equality checks below
            // hold after the text and decimal conversions.
            F<TextBox>(f, "DensityBox").Text = "2.5";
            F<NumericUpDown>(f, "ExtentsXUpDown").Value = 0.5m;
            F<NumericUpDown>(f, "ExtentsYUpDown").Value = 0.25m;
            F<NumericUpDown>(f, "ExtentsZUpDown").Value = 0.125m;
            F<CheckBox>(f, "CollidesCheckBox").Checked = false;
            F<CheckBox>(f, "FallSoundCheckBox").Checked = true;
            var b = Body(m, 1);
            Assert.True(b->fDensity == 2.5f && b->fExtents.x == 0.5f && b->fExtents.y == 0.25f && b->fExtents.z == 0.125f);
            Assert.True(!b->fCollides && b->fShowFallSound);

            // Moving the selection clears fEdit on the old body and sets it on the new one;
            // closing the form clears it too.
            list.SelectedIndex = 0;
            Assert.True(!Body(m, 1)->fEdit && Body(m, 0)->fEdit);
            f.Close();
            Assert.False(Body(m, 0)->fEdit);

            var view = new ViewRigidBodiesForm(App.Backend);
            // Row 1 describes body 1, whose edits above must show up here: from/to names, the
            // density and a trailing "fall sound".
            string row = (string)F<ListBox>(view, "BodyList").Items[1];
            Assert.StartsWith(Str(&b->fFromName) + " -> " + Str(&b->fToName), row);
            Assert.Contains("density 2.5", row);
            Assert.EndsWith("fall sound", row);
            view.Dispose();
        }

        [Fact]
        public void ViewJointsFormWritesEachEditAndMovesTheHighlightWithTheSelection()
        {
            var m = Soldier();
            var backend = App.Backend;
            var f = new ViewJointsForm(backend);
            f.Show();
            var list = F<ListBox>(f, "JointsListBox");
            GAME.JointDescription* j = Module.GetJointDescription(m, 0);
            Assert.Equal((int)Module.GetJointCount(m), list.Items.Count);
            // A joint's row names the fToName of its two bodies.
            Assert.Equal(Str(&Body(m, j->fBody0)->fToName) + " -> " + Str(&Body(m, j->fBody1)->fToName), list.Items[0]);
            // Reads a raw byte of a body description; the test expects it nonzero exactly for the
            // bodies of the selected joint.
            Func<int, bool> lit = i => *((byte*)Body(m, i) + 185) != 0;

            list.SelectedIndex = 0;
            Assert.True(lit(j->fBody0) && lit(j->fBody1));
            Assert.Equal(0u, backend->selectedJoint);
            F<ComboBox>(f, "JointTypeCombo").SelectedIndex = 2;
            F<ComboBox>(f, "JointAxis0Combo").SelectedIndex = 1;
            F<ComboBox>(f, "JointAxis1Combo").SelectedIndex = 2;
            F<TextBox>(f, "LoStop0Box").Text = "-12.5";
            F<TextBox>(f, "HiStop0Box").Text = "80";
            F<TextBox>(f, "LoStop1Box").Text = "-5";
            F<TextBox>(f, "HiStop1Box").Text = "6";
            F<CheckBox>(f, "BreakableBox").Checked = true;
            F<TextBox>(f, "BreakBox").Text = "49.9";
            byte* p = (byte*)j;
            // At these raw offsets the test expects the type and axis combo indexes, and the break
            // text "49.9" stored as the int 49.
            Assert.Equal(new[] { 2, 1, 2, 49 }, new[] { *(int*)(p + 8), *(int*)(p + 16), *(int*)(p + 28), *(int*)(p + 44) });
            Assert.Equal(new[] { -12.5f, 80, -5, 6 }, new[] { *(float*)(p + 20), *(float*)(p + 24), *(float*)(p + 32), *(float*)(p + 36) });
            // The breakable check box lands as a bool at this offset.
            Assert.True(*(bool*)(p + 40));

            // Picks the first other joint that shares no body with joint 0, so turning highlights
            // off and on is visible on distinct bodies; First throws if no such joint exists.
            int k = Enumerable.Range(1, list.Items.Count - 1).First(i => new[] { j->fBody0, j->fBody1 }.Intersect(new[] {
                Module.GetJointDescription(m, (uint)i)->fBody0, Module.GetJointDescription(m, (uint)i)->fBody1 }).Count() == 0);
            GAME.JointDescription* jk = Module.GetJointDescription(m, (uint)k);
            list.SelectedIndex = k;
            Assert.True(!lit(j->fBody0) && !lit(j->fBody1) && lit(jk->fBody0) && lit(jk->fBody1));
            Assert.Equal((uint)k, backend->selectedJoint);

            // Reselecting joint 0 refills the controls from the struct: -12.5 in round-trip format
            // and the break value as "49", not the "49.9" typed.
            list.SelectedIndex = 0;
            Assert.Equal(2, F<ComboBox>(f, "JointTypeCombo").SelectedIndex);
            Assert.Equal((-12.5f).ToString("R"), F<TextBox>(f, "LoStop0Box").Text);
            Assert.Equal("49", F<TextBox>(f, "BreakBox").Text);
            f.Close();
            Assert.True(!lit(j->fBody0) && !lit(j->fBody1) && !lit(jk->fBody0));
            // After Close no joint is selected, which shows as uint.MaxValue.
            Assert.Equal(uint.MaxValue, backend->selectedJoint);
        }

        [Fact]
        public void AttachPointFormShowsTheNewPointWritesItsEditsAndEmptiesOnDelete()
        {
            var m = Soldier();
            var backend = App.Backend;
            // The new-attach-point menu handler creates a point, selects it and shows the form
            // held in attachPointForm.
            App.Call(App.Start(), "menuItemAttachPointNew_Click", null, EventArgs.Empty);
            var f = F<AttachPointForm>(App.Start(), "attachPointForm");
            var p = Module.GetSelectedAttachPoint(backend);
            var bones = F<ComboBox>(f, "BoneCombo");
            Assert.True(f.Visible && F<TextBox>(f, "NameBox").Enabled);
            Assert.Equal(Str(&p->mAttachPointName), F<TextBox>(f, "NameBox").Text);
            // The bone combo lists every bone of the mesh.
            Assert.Equal((int)m->mesh->numBones, bones.Items.Count);
            Assert.Equal(Str(&p->mBoneName), bones.Text);

            F<TextBox>(f, "NameBox").Text = "Gun";
            bones.SelectedIndex = 2;
            F<TextBox>(f, "RecordNameBox").Text = "fx/muzzle";
            F<NumericUpDown>(f, "BlendUpDown").Value = 7;
            // Each control edit goes straight into the selected attach point; the four fields are
            // joined with '|' for one comparison.
            Assert.Equal("Gun|" + Str(&m->mesh->bones[2].name) + "|fx/muzzle|7",
                Str(&p->mAttachPointName) + "|" + Str(&p->mBoneName) + "|" + Str(&p->mRecordName) + "|" + p->mBlend);
            Assert.Equal(p->mFrame.ToString(), F<TextBox>(f, "FrameBox").Text);

            // Deleting the selection must empty and disable the form, not leave stale values.
            NativeMethods.Viewer_DeleteSelection(backend);
            Assert.Equal("", F<TextBox>(f, "NameBox").Text);
            Assert.False(F<TextBox>(f, "NameBox").Enabled || F<Button>(f, "PreviewButton").Enabled);
            f.Close();
            // Close only hides this form; it stays undisposed so the main window can show it
            // again.
            Assert.False(f.Visible || f.IsDisposed);
        }

        [Fact]
        public void SelectAttachPointFormReturnsTheChosenRow()
        {
            var f = new SelectAttachPointForm();
            f.AddName("Gun");
            f.AddName("Hat");
            f.Show();
            // -1 means no row is chosen yet.
            Assert.Equal(-1, f.GetSelectedIndex());
            F<ListBox>(f, "NameList").SelectedIndex = 1;
            Assert.Equal(1, f.GetSelectedIndex());
            Assert.Equal(DialogResult.OK, ((Button)f.AcceptButton).DialogResult);
            Assert.Equal(DialogResult.Cancel, ((Button)f.CancelButton).DialogResult);
            f.Close();
        }

        [Fact]
        public void RigidBodyFusionFormFusesTheChosenBodyIntoAnother()
        {
            var m = Soldier();
            int n = m->rigid_body_count.get();
            var f = new RigidBodyFusionForm(App.Backend);
            f.Show();
            ListBox fuse = F<ListBox>(f, "FuseList"), into = F<ListBox>(f, "IntoList");
            var button = F<Button>(f, "FuseButton");
            Assert.Equal(n, into.Items.Count);
            // Fusing a body into itself is refused, so the button stays disabled.
            fuse.SelectedIndex = into.SelectedIndex = 2;
            Assert.False(button.Enabled);
            // Built before the click, because the fusion removes a body and shifts the indexes.
            string fused = Str(&Body(m, 2)->fToName) + " -> " + Str(&Body(m, 1)->fToName);
            into.SelectedIndex = 1;
            button.PerformClick();
            Assert.Equal(n - 1, m->rigid_body_count.get());
            Assert.Equal(n - 1, fuse.Items.Count);
            // The fused pair appears as the only entry, and the button is disabled again until a
            // new valid pair is chosen.
            Assert.Equal(new object[] { fused }, F<ListBox>(f, "FusedList").Items.Cast<object>());
            Assert.False(button.Enabled);
            f.Close();
        }
    }
}
