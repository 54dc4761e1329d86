using System.Windows;

namespace Melvirix.AutoWeighingSystem
{
    /// <summary>
    /// The start of the program: its resources hold the texts the machine control looks up.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The machine control runs foreground threads that never end: the process ends with the application.
        /// </summary>
        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            System.Environment.Exit(e.ApplicationExitCode);
        }
    }
}
