/*
 * Drives the update wizard's forms by clicking named buttons and answering message boxes by
 * caption, then checks which page shows or whether the program has exited; the helpers come from
 * Wizard.
 */
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace FirmUpdate.Tests
{
    public class WizardTests : Wizard
    {
        [Fact]
        public void StartsAndGoesToTheInstrumentPageAndBack()
        {
            Form frmComm = Start(UpdFile("ABC100A ABC200A,2.05"));

            Assert.NotNull(frmComm);
            Assert.Null(Page(FilePage));
            Click(frmComm, "m_btnBack");
            Assert.False(frmComm.Visible);
            Form frmFile = Page(FilePage);
            Click(frmFile, "m_btnBack");
            Assert.False(frmFile.Visible);
            Assert.NotNull(Page("Firmware Update Utility - Welcome"));
        }

        [Fact]
        public void FilePageRefusesAMissingFileOrOneWithoutHeader()
        {
            Form frmFile = ToFilePage();
            // The second file lacks the comma that the working files have, so it serves as the
            // file without header.
            foreach (string strPath in new[] { Path.Combine(m_strTempDir, "missing.upd"), UpdFile("ABC100A 2.05") })
            {
                Find<TextBox>(frmFile, "m_txtFilePath").Text = strPath;
                // Answer dismisses the "Invalid Firmware File" box with OK during the click; the
                // file page must stay and no instrument page may open.
                Answer("Invalid Firmware File", DialogResult.OK, () => Click(frmFile, "m_btnNext"));
                Assert.Same(frmFile, Page(FilePage));
                Assert.Null(Page(InstrumentPage));
            }
        }

        [Fact]
        public void CancelAsksAndExits()
        {
            Form frmFile = ToFilePage();
            // No keeps the page open; Yes must close every form.
            Answer("Confirm Closing Utility", DialogResult.No, () => Click(frmFile, "m_btnCancel"));
            Assert.True(frmFile.Visible);
            Answer("Confirm Closing Utility", DialogResult.Yes, () => Click(frmFile, "m_btnCancel"));
            Assert.Empty(Application.OpenForms);
        }

        [Fact]
        public void ClosingAPageEndsTheProgram()
        {
            Form frmComm = Start(UpdFile("ABC100A ABC200A,2.05"));
            frmComm.Close();
            Assert.Empty(Application.OpenForms);
        }

        [Fact]
        public void HelpFileIsWhereTheHelpButtonLooks()
        {
            Form frmComm = Start(UpdFile("ABC100A,2.05"));
            Click(frmComm, "m_btnHelp");

            // The help directory is read from a private field by reflection, so the test checks
            // the same folder the button used.
            string strDir = (string)typeof(CommunicationForm).GetField("m_strCurrentDir", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frmComm);
            // Latin-1 maps each byte to one character, so the binary .chm reads without decoding
            // errors.
            string strChm = File.ReadAllText(Path.Combine(strDir, "Firmware Update Utility Help.chm"), Encoding.GetEncoding("iso-8859-1"));
            Assert.Contains("/Using/UpdateUtilityHtml2.htm", strChm);
        }
    }
}
