/*
 * Runs whole update passes against the instrument script on the loopback address. Each test starts
 * the script with options that set the instrument's state, walks the wizard to the instrument page
 * with a generated .upd, and answers the expected message boxes in order. Assertions check the
 * last box text, the page log, the files that reached the script's drive folder, and which page is
 * left visible.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FirmUpdate.Tests
{
    public class UpdateTests : Wizard
    {
        private const string Header = "ABC100A ABC200A,2.05";
        private readonly string m_strDrive;
        private Instrument m_instrument;

        public UpdateTests()
        {
            // Runs after the Wizard constructor has set the working directory, so the two files
            // written next land in the build output folder that FileSelectForm captures as its
            // start folder.
            m_strDrive = Path.Combine(m_strTempDir, "instrument");
            //what a firmware package puts beside the utility
            File.WriteAllText("Build.xml", "<Build Version=\"2.05\"/>");
            // 30000 bytes of i*7 cut to a byte, for example i = 37 gives 259, stored as 3; unlike
            // the zero-filled .upd image, a byte compare notices shifted or lost data.
            File.WriteAllBytes("NK.bin", Enumerable.Range(0, 30000).Select(i => (byte)(i * 7)).ToArray());
        }

        public override void Dispose()
        {
            // The culture theory sets this for the whole process, and clearing it keeps de-DE out
            // of later tests. The script is stopped before base.Dispose deletes the temp folder
            // that holds its drive.
            CultureInfo.DefaultThreadCurrentCulture = null;
            if (m_instrument != null)
            {
                m_instrument.Dispose();
            }
            base.Dispose();
        }

        private void StartInstrument(string strOptions)
        {
            m_instrument = new Instrument(m_strDrive, strOptions);
        }

        /// <summary>Types the address, clicks Update, answers the message boxes in turn and waits for the update to end.</summary>
        private static string Update(Form frmComm, string strAddress, params (string strCaption, DialogResult result)[] boxes)
        {
            string[] strFields = strAddress.Split('.');
            for (int i = 0; i < strFields.Length; i++)
            {
                Find<TextBox>(frmComm, "m_txtIPAdd" + (i + 1)).Text = strFields[i];
            }
            Click(frmComm, "m_btnNext");
            //under Mono, a message box that the update thread shows disables, from that thread, each open form that is still enabled,
            //while this thread paints them: disabled here first, they are left alone until the boxes are answered
            Form[] frmOpen = Application.OpenForms.Cast<Form>().ToArray();
            Array.ForEach(frmOpen, f => f.Enabled = false);
            string strText = null;
            foreach (var box in boxes)
            {
                strText = Answer(box.strCaption, box.result);
            }
            Array.ForEach(frmOpen, f => f.Enabled = true);
            // The helper treats Next being enabled again as the end of the update; the extra 300
            // ms lets work posted to the UI thread after that point run before the asserts.
            Pump(() => Find<Button>(frmComm, "m_btnNext").Enabled);
            DateTime dtSettled = DateTime.Now.AddMilliseconds(300);
            Pump(() => DateTime.Now > dtSettled);
            return strText;
        }

        private void AssertSent(string strFile, string strFolder)
        {
            // Whole-file byte compare against the copy with the same name in the target folder.
            Assert.Equal(File.ReadAllBytes(strFile), File.ReadAllBytes(Path.Combine(strFolder, Path.GetFileName(strFile))));
        }

        [Fact]
        public void UpdatesTheInstrumentThenAgainOnASecondPass()
        {
            StartInstrument("");
            Form frmComm = Start(UpdFile(Header));

            // A successful pass shows three boxes; the last has an empty caption, and its text is
            // the result.
            string strText = Update(frmComm, "127.0.0.1", ("Confirm Firmware Update", DialogResult.Yes), ("Information", DialogResult.OK), ("", DialogResult.OK));

            Assert.Equal("Firmware Update was successful. Instrument will reboot...", strText);
            AssertSent("Build.xml", m_strDrive);
            AssertSent("NK.bin", m_strDrive);
            string strMessages = Find<TextBox>(frmComm, "m_txtMessage").Text;
            Assert.Contains("Writing Started...", strMessages);
            Assert.EndsWith("Rebooting...\r\nUpdate Complete.", strMessages);
            // After success the instrument page is hidden and the Welcome page is shown again.
            Assert.False(frmComm.Visible);

            // Removed so that the check after the second pass proves NK.bin was sent again.
            File.Delete(Path.Combine(m_strDrive, "NK.bin"));
            Click(Page("Firmware Update Utility - Welcome"), "m_btnNext");
            // The file page still holds the same path, and the instrument page must be the same
            // instance, reset rather than rebuilt.
            Click(Page(FilePage), "m_btnNext");
            Assert.Same(frmComm, Page(InstrumentPage));
            // The second pass starts with the address cleared.
            Assert.Equal("", Find<TextBox>(frmComm, "m_txtIPAdd1").Text);
            strText = Update(frmComm, "127.0.0.1", ("Confirm Firmware Update", DialogResult.Yes), ("Information", DialogResult.OK), ("", DialogResult.OK));
            Assert.Equal("Firmware Update was successful. Instrument will reboot...", strText);
            AssertSent("NK.bin", m_strDrive);
        }

        [Fact]
        public void SendsTheFilesToUsbWhenTheInternalDriveIsFull()
        {
            // With only 1000 bytes free, the internal drive cannot take the 30000-byte NK.bin, so
            // the Error box is answered Yes to send the files to USB.
            StartInstrument("--internal-free 1000");
            Form frmComm = Start(UpdFile(Header));

            Update(frmComm, "127.0.0.1", ("Confirm Firmware Update", DialogResult.Yes), ("Information", DialogResult.OK),
                ("Error", DialogResult.Yes), ("Insert USB", DialogResult.OK), ("", DialogResult.OK));

            AssertSent("Build.xml", Path.Combine(m_strDrive, "USB"));
            AssertSent("NK.bin", Path.Combine(m_strDrive, "USB"));
            Assert.False(File.Exists(Path.Combine(m_strDrive, "NK.bin")));
        }

        [Theory]
        [InlineData("", "")]
        [InlineData("de-DE", "")]
        [InlineData("", "--build-date \"Jan 10 2009\"")]
        public void ReplacesTheUpdFilesOfAnOldFirmwareInstrument(string strCulture, string strOptions)
        {
            // Applies to threads without a culture of their own, the update thread included; de-DE
            // writes decimals with a comma, so version text is read under a culture other than the
            // invariant one.
            CultureInfo.DefaultThreadCurrentCulture = strCulture == "" ? null : new CultureInfo(strCulture);
            StartInstrument("--model L4532A --version 1.02 " + strOptions);
            Directory.CreateDirectory(m_strDrive);
            // An older .upd on the drive, which the pass must delete while copying the new one in
            // its place.
            File.WriteAllText(Path.Combine(m_strDrive, "old.upd"), "L4532A,1.02\n");
            string strUpdPath = UpdFile("L4532A L4534A,1.05");
            Form frmComm = Start(strUpdPath);

            string strText = Update(frmComm, "127.0.0.1", ("Confirm Firmware Update", DialogResult.Yes), ("Information", DialogResult.OK), ("", DialogResult.OK));

            Assert.Equal("Firmware Update was successful. Instrument will reboot...", strText);
            Assert.False(File.Exists(Path.Combine(m_strDrive, "old.upd")));
            AssertSent(strUpdPath, m_strDrive);
        }

        [Theory]
        [InlineData(Header, "")]
        [InlineData("L4532A L4534A,1.05", "--model L4532A --version 1.02")]
        public void StopsWhenTheInstrumentReportsAnUpdateError(string strHeader, string strOptions)
        {
            StartInstrument("--fail-update " + strOptions);
            Form frmComm = Start(UpdFile(strHeader));

            // There is no final box: after an instrument error the pass stops with the log line,
            // and the page stays.
            Update(frmComm, "127.0.0.1", ("Confirm Firmware Update", DialogResult.Yes), ("Information", DialogResult.OK));

            Assert.EndsWith("Error occured while updating\r\n", Find<TextBox>(frmComm, "m_txtMessage").Text);
            Assert.Same(frmComm, Page(InstrumentPage));
        }

        [Theory]
        [InlineData("--cal-secure 1", "Error", "CAL SECURITY is ENABLED")]
        [InlineData("--model XYZ900A", "Error", "not appropriate for this firmware file")]
        [InlineData("--version 3.00", "Confirm installing older version ", "older than current installed version")]
        [InlineData("--version 2.05", "Confirm installing older version ", "same as current installed version")]
        public void SendsNothingWhenAPreUpdateCheckFails(string strOptions, string strCaption, string strText)
        {
            StartInstrument(strOptions);
            Form frmComm = Start(UpdFile(Header));

            // In the version rows, 3.00 installed is newer than the file's 2.05 and 2.05 is equal;
            // their caption ends in a space, which Answer must match exactly. Answering No sends
            // nothing.
            Assert.Contains(strText, Update(frmComm, "127.0.0.1", ("Confirm Firmware Update", DialogResult.Yes), (strCaption, DialogResult.No)));
            Assert.False(File.Exists(Path.Combine(m_strDrive, "NK.bin")));
        }

        [Fact]
        public void SendsNothingWhileAnUpdateAlreadyRuns()
        {
            StartInstrument("--updating");
            Form frmComm = Start(UpdFile(Header));

            // The second Information box carries the refusal.
            string strText = Update(frmComm, "127.0.0.1", ("Confirm Firmware Update", DialogResult.Yes), ("Information", DialogResult.OK), ("Information", DialogResult.OK));

            Assert.Equal("Selected instrument is already being updated", strText);
            Assert.False(File.Exists(Path.Combine(m_strDrive, "NK.bin")));
        }

        [Theory]
        [InlineData("", "Information Required", "Please enter the instrument IP address or hostname")]
        [InlineData("127.0.0.1", "Error", "Socket Error")]
        public void StaysOnThePageWithoutAnInstrument(string strAddress, string strCaption, string strText)
        {
            Form frmComm = Start(UpdFile(Header));

            Assert.Contains(strText, Update(frmComm, strAddress, (strCaption, DialogResult.OK)));
            Assert.Same(frmComm, Page(InstrumentPage));
        }
    }
}
