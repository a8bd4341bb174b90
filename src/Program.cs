namespace Viewer
{
    static unsafe class Program
    {
        /// <summary>args[0] is the data folder (default: "data" beside the program).</summary>
        [System.STAThread]
        static int Main(string[] args)
        {
            ViewerForm.DataFolder = args.Length > 0 ? args[0] : System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "data");
            Module.bac();
            Module.bao();
            try
            {
                return Module.WinMain(null, null, null, 1);
            }
            catch (System.Threading.ThreadStateException)
            {
                // Mono cannot set the apartment of a running thread (WinMain's first line); [STAThread] has set it.
                System.Windows.Forms.Application.Run(new ViewerForm());
                return 0;
            }
        }
    }
}
