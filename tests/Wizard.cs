using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FirmUpdate.Tests
{
    /// <summary>
    /// Drives the utility as a person would: its pages, their buttons and fields, and the message boxes they show.
    /// </summary>
    public abstract class Wizard : IDisposable
    {
        public const string FilePage = "Firmware Update Utility - Select Firmware File";
        public const string InstrumentPage = "Firmware Update Utility - Instrument Detection And Update";

        protected readonly string m_strTempDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        protected Wizard()
        {
            Directory.CreateDirectory(m_strTempDir);
            //the utility starts in its build output folder
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        }

        public virtual void Dispose()
        {
            foreach (Form frm in Application.OpenForms.Cast<Form>().ToArray())
            {
                frm.Dispose();
            }
            Directory.Delete(m_strTempDir, true);
        }

        public static void Pump(Func<bool> until)
        {
            DateTime dtEnd = DateTime.Now.AddSeconds(60);
            while (!until())
            {
                Assert.True(DateTime.Now < dtEnd, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static Form Page(string strTitle)
        {
            return Application.OpenForms.Cast<Form>().SingleOrDefault(f => f.Visible && f.Text == strTitle);
        }

        public static T Find<T>(Form frm, string strName) where T : Control
        {
            return (T)frm.Controls.Find(strName, true).Single();
        }

        public static void Click(Form frm, string strButton)
        {
            Find<Button>(frm, strButton).PerformClick();
        }

        /// <summary>Does what shows a message box, answers the box with that caption, and returns its text.</summary>
        public static string Answer(string strCaption, DialogResult result, Action actShow = null)
        {
            Form frmBox = null;
            string strText = null;
            using (System.Windows.Forms.Timer tmrAnswer = new System.Windows.Forms.Timer())
            {
                //ticks on this thread, also while a box that this thread shows waits for its answer
                tmrAnswer.Interval = 20;
                tmrAnswer.Tick += delegate
                {
                    try
                    {
                        frmBox = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                    }
                    catch (InvalidOperationException)
                    {
                        return;
                    }
                    if (frmBox != null)
                    {
                        tmrAnswer.Stop();
                        strText = (string)frmBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frmBox);
                        frmBox.BeginInvoke((MethodInvoker)(() => frmBox.DialogResult = result));
                    }
                };
                tmrAnswer.Start();
                if (actShow != null)
                {
                    actShow();
                }
                Pump(() => strText != null && !frmBox.Visible);
            }
            Assert.True(frmBox.Text == strCaption, "Expected " + strCaption + ", shown " + frmBox.Text + ": " + strText);
            return strText;
        }

        /// <summary>Starts the utility as Program.Main does and goes from Welcome to the file page.</summary>
        public static Form ToFilePage()
        {
            Welcome frmWelcome = new Welcome();
            frmWelcome.Show();
            Click(frmWelcome, "m_btnNext");
            return Page(FilePage);
        }

        /// <summary>Starts the utility and goes through the file page with that firmware file.</summary>
        public static Form Start(string strUpdPath)
        {
            Form frmFile = ToFilePage();
            Find<TextBox>(frmFile, "m_txtFilePath").Text = strUpdPath;
            Click(frmFile, "m_btnNext");
            return Page(InstrumentPage);
        }

        public string UpdFile(string strHeader)
        {
            string strPath = Path.Combine(m_strTempDir, "firmware.upd");
            File.WriteAllBytes(strPath, System.Text.Encoding.ASCII.GetBytes(strHeader + "\n").Concat(new byte[30000]).ToArray());
            return strPath;
        }
    }
}
