using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Melvirix.AutoWeighingSystem.Tests
{
    /// <summary>
    /// A serial barcode scanner, played over a pseudo-terminal pair from socat: the program opens
    /// PortName as its serial port, and Scan types a barcode into the other end as the scanner
    /// does (text, then CR LF). Under Mono the pty opens only with ptyshim.so preloaded (.ci/run).
    /// </summary>
    internal sealed class SerialScanner : IDisposable
    {
        private readonly Process socat;
        private readonly string scannerEnd;

        public SerialScanner()
        {
            string name = Path.Combine(Path.GetTempPath(), "aws-scanner-" + Guid.NewGuid().ToString("N"));
            PortName = name + "-port";
            scannerEnd = name + "-scanner";
            socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={PortName} pty,raw,echo=0,link={scannerEnd}")
            {
                UseShellExecute = false
            });
            if (!Line.WaitFor(() => File.Exists(PortName) && File.Exists(scannerEnd)))
            {
                throw new InvalidOperationException("socat made no pseudo-terminal pair");
            }
        }

        public string PortName { get; }

        public void Scan(string barcode)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(barcode + "\r\n");
            using (FileStream end = new FileStream(scannerEnd, FileMode.Open, FileAccess.Write))
            {
                end.Write(bytes, 0, bytes.Length);
            }
        }

        public void Dispose()
        {
            if (!socat.HasExited)
            {
                socat.Kill();
            }
            socat.WaitForExit();
            socat.Dispose();
            // Killed, socat leaves its links behind.
            File.Delete(PortName);
            File.Delete(scannerEnd);
        }
    }
}
