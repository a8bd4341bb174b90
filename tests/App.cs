/*
 * Gives the tests one shared main window that runs on a private copy of the sample data. Start
 * builds the copy and the form once, and every other helper goes through it. Field and Call use
 * reflection to reach private members. Backend reads the form's native backend pointer. Tick runs
 * one update step by hand, because the form's own timer is stopped.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Viewer;

namespace Viewer.Tests
{
    /// <summary>One main window on a copy of the sample data, shared by the tests.</summary>
    public static unsafe class App
    {
        static ViewerForm form;
        public static string Data;
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static ViewerForm Start()
        {
            // Later calls return the same form, so every test shares one window, one data copy and
            // one backend.
            if (form != null) return form;
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs/data"))) dir = Path.GetDirectoryName(dir);
            // A fresh GUID folder under temp, so tests that write data never touch the stubs.
            Data = Path.Combine(Path.GetTempPath(), "viewer-tests-" + Guid.NewGuid().ToString("N"));
            foreach (var f in Directory.GetFiles(Path.Combine(dir, "stubs/data"), "*", SearchOption.AllDirectories))
            {
                // Keeps the path below stubs/data: with dir "/a" and f "/a/stubs/data/x/y.msh",
                // the cut is at 2 + 11 + 1 = 14, giving "x/y.msh".
                var to = Path.Combine(Data, f.Substring(dir.Length + "stubs/data/".Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            Directory.CreateDirectory(Path.Combine(Data, "machines"));
            File.Copy(Path.Combine(Data, "characters/soldier.msh"), Path.Combine(Data, "machines/Crane.msh"));
            File.WriteAllText(Path.Combine(Data, "machines/still.anm"), "rate 30\nframes 1\n");
            // Points the form's first static string field at the copy; this must come before new
            // ViewerForm() so the value is in place when the form is built.
            typeof(ViewerForm).GetFields(Any).First(f => f.IsStatic && f.FieldType == typeof(string)).SetValue(null, Data);
            form = new ViewerForm();
            form.Show();
            // With the timer stopped, frames advance only when a test calls Tick, so each step is
            // deterministic.
            Field<System.Windows.Forms.Timer>(form, "updateTimer").Stop();
            return form;
        }

        /// <summary>The form's backend field, read by IL: Pointer.Unbox misreads it under the 32-bit Mono.</summary>
        public static ViewerBackend* Backend => (ViewerBackend*)backend(Start());
        /// <summary>
        /// Built once by ReadBackend when the class is first used.
        /// </summary>
        static readonly Func<ViewerForm, IntPtr> backend = ReadBackend();
        static Func<ViewerForm, IntPtr> ReadBackend()
        {
            // Owning the method by ViewerForm with skipVisibility true lets the IL load the
            // private field.
            var d = new System.Reflection.Emit.DynamicMethod("backend", typeof(IntPtr), new[] { typeof(ViewerForm) }, typeof(ViewerForm), true);
            var il = d.GetILGenerator();
            il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
            il.Emit(System.Reflection.Emit.OpCodes.Ldfld, typeof(ViewerForm).GetField("backend", Any));
            il.Emit(System.Reflection.Emit.OpCodes.Ret);
            return (Func<ViewerForm, IntPtr>)d.CreateDelegate(typeof(Func<ViewerForm, IntPtr>));
        }

        /// <summary>
        /// GetField on the runtime type finds no private fields of base classes; a wrong name
        /// yields null and a NullReferenceException.
        /// </summary>
        public static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);
        /// <summary>
        /// Throws if the name is overloaded (ambiguous) or missing.
        /// </summary>
        public static object Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, Any).Invoke(o, args);
        /// <summary>
        /// Invokes the timer handler directly with the form as sender, i.e. one manual update.
        /// </summary>
        public static void Tick() => Call(Start(), "updateTimer_Tick", Start(), EventArgs.Empty);

        /// <summary>Selects the tree node whose Tag is that name and double-clicks it.</summary>
        public static void Open(string name)
        {
            var tree = Field<TreeView>(Start(), "fileView");
            // An unknown tag throws at once instead of double-clicking whatever node was selected
            // before.
            tree.SelectedNode = Find(tree.Nodes, name) ?? throw new ArgumentException(name);
            // A failed load shows a message box: close it, so the test fails instead of waiting.
            using (var close = new Timer { Interval = 500 })
            {
                // This is a Windows Forms timer, so it fires only while a message loop pumps, such
                // as a modal box's own loop; leaving the using block disposes it so it can't close
                // dialogs in later tests.
                close.Tick += (s, e) => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal)?.Close();
                close.Start();
                Call(form, "fileView_DoubleClick", tree, EventArgs.Empty);
            }
            // One update after loading, so the view reflects the opened file.
            Tick();
        }

        /// <summary>
        /// Depth-first, parent before children; the first match wins, and null means no node has
        /// that tag.
        /// </summary>
        static TreeNode Find(TreeNodeCollection nodes, string tag)
        {
            foreach (TreeNode n in nodes)
            {
                if ((n.Tag as string) == tag) return n;
                var c = Find(n.Nodes, tag);
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>The last frame drawn into the view pane.</summary>
        public static Bitmap Frame => (Bitmap)Field<Panel>(Start(), "displayPane").BackgroundImage;
    }
}
