namespace Viewer
{
    static unsafe class Program
    {
        /// <summary>args[0] is the data folder (default: "data" beside the program).</summary>
        [System.STAThread]
        static int Main(string[] args)
        {
            ViewerForm.DataFolder = args.Length > 0 ? args[0] : System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "data");
            Module.InitThirtyDegreesInRadians();
            Module.ReinitThirtyDegreesInRadians();
            return Module.WinMain(null, null, null, 1);
        }
    }
}
