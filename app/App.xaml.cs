using System.Windows;

namespace Melvirix.AutoWeighingSystem
{
    /// <summary>
    /// The start of the program: its resources hold the texts the machine control looks up.
    /// </summary>
    public partial class App : Application
    {
    }
}
