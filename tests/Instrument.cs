/*
 * The constructor blocks until the script prints its ready line, so a test connects only after the
 * script is listening. Dispose kills the script and waits for it to exit.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace FirmUpdate.Tests
{
    /// <summary>
    /// Runs stubs/instrument.py, the stand-in for the instrument, on 127.0.0.1 with its drives in a folder.
    /// </summary>
    public sealed class Instrument : IDisposable
    {
        private readonly Process m_procStub;

        public Instrument(string strRoot, string strOptions)
        {
            string strRepo = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(strRepo, "stubs")))
            {
                // Walks up from the build output folder; TrimEnd makes GetDirectoryName drop a
                // whole level, so /r/tests/bin/ becomes /r/tests rather than /r/tests/bin.
                strRepo = Path.GetDirectoryName(strRepo.TrimEnd('/'));
            }
            ProcessStartInfo psiStub = new ProcessStartInfo("/usr/bin/python3", "\"" + Path.Combine(strRepo, "stubs", "instrument.py") + "\" --root \"" + strRoot + "\" " + strOptions);
            psiStub.UseShellExecute = false;
            psiStub.RedirectStandardOutput = true;
            m_procStub = Process.Start(psiStub);
            Assert.Equal("instrument ready", m_procStub.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            m_procStub.Kill();
            m_procStub.WaitForExit();
        }
    }
}
