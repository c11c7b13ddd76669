/*
 * Second wizard page. Next reads the header of the typed .upd path and continues only if it
 * parses. It then hands the path, the start folder and the parsed header to the instrument page,
 * creating that page on first use and resetting it on later passes. Back returns to the owning
 * Welcome page, and each page move hides this form and passes its screen position on.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FirmUpdate
{
    /// <summary>
    /// Second page of the wizard: the firmware file (.upd) to send to the instrument.
    /// </summary>
    public class FileSelectForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label m_lblFilePath;
        private System.Windows.Forms.TextBox m_txtFilePath;
        private System.Windows.Forms.Button m_btnBrowse;
        private System.Windows.Forms.Button m_btnBack;
        private System.Windows.Forms.Button m_btnNext;
        private System.Windows.Forms.Button m_btnCancel;

        //folder the utility was started in: it holds NK.bin, Build.xml and the help file
        private string m_strCurrentDir;
        /// <summary>
        /// Created on the first Next and then kept, so every later pass reuses the same instance
        /// through ResetAll.
        /// </summary>
        private CommunicationForm m_frmComm;

        public FileSelectForm()
        {
            InitializeComponent();
            // Captured once, when Welcome first creates this page, so later changes to the working
            // directory do not reach it.
            m_strCurrentDir = Directory.GetCurrentDirectory();
        }

        private void m_btnBrowse_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Filter = "Firmware Files (*.upd)|*.upd";
            // Makes the dialog put the process working directory back when it closes.
            dlgOpen.RestoreDirectory = true;
            if (dlgOpen.ShowDialog(this) == DialogResult.OK)
            {
                m_txtFilePath.Text = dlgOpen.FileName;
            }
        }

        private void m_btnNext_Click(object sender, System.EventArgs e)
        {
            string strFilePath = m_txtFilePath.Text;
            UpdFile hdrFile;
            try
            {
                // Throws on an unreadable path, an empty box included, and on a first line that is
                // not a model list, one comma and a number; for example a header of just ABC100A
                // splits into one part and is rejected.
                hdrFile = new UpdFile(strFilePath);
            }
            catch (Exception)
            {
                MessageBox.Show("Please select a valid firmware file (*.upd).", "Invalid Firmware File", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (m_frmComm == null)
            {
                m_frmComm = new CommunicationForm(strFilePath, m_strCurrentDir, hdrFile);
                m_frmComm.Owner = this;
            }
            else
            {
                m_frmComm.ResetAll(strFilePath, m_strCurrentDir, hdrFile);
            }
            Hide();
            m_frmComm.Location = this.Location;
            m_frmComm.Show();
            ((Welcome)this.Owner).Reset = false;
        }

        private void m_btnBack_Click(object sender, System.EventArgs e)
        {
            Hide();
            this.Owner.Location = this.Location;
            this.Owner.Show();
        }

        private void m_btnCancel_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show("Are you sure want to close this utility?", "Confirm Closing Utility", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Application.Exit();
            }
        }

        private void FileSelectForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing any page with its window button ends the utility; the check skips the call
            // when Application.Exit itself is closing the forms.
            if (e.CloseReason != CloseReason.ApplicationExitCall)
                Application.Exit();
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_lblFilePath = new System.Windows.Forms.Label();
            this.m_txtFilePath = new System.Windows.Forms.TextBox();
            this.m_btnBrowse = new System.Windows.Forms.Button();
            this.m_btnBack = new System.Windows.Forms.Button();
            this.m_btnNext = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_lblFilePath);
            this.groupBox1.Controls.Add(this.m_txtFilePath);
            this.groupBox1.Controls.Add(this.m_btnBrowse);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(448, 82);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select Firmware File";
            // 
            // m_lblFilePath
            // 
            this.m_lblFilePath.AutoSize = true;
            this.m_lblFilePath.Location = new System.Drawing.Point(20, 26);
            this.m_lblFilePath.Name = "m_lblFilePath";
            this.m_lblFilePath.Size = new System.Drawing.Size(100, 13);
            this.m_lblFilePath.TabIndex = 0;
            this.m_lblFilePath.Text = "Firmware file (*.upd):";
            // 
            // m_txtFilePath
            // 
            this.m_txtFilePath.Location = new System.Drawing.Point(23, 45);
            this.m_txtFilePath.Name = "m_txtFilePath";
            this.m_txtFilePath.Size = new System.Drawing.Size(318, 20);
            this.m_txtFilePath.TabIndex = 1;
            // 
            // m_btnBrowse
            // 
            this.m_btnBrowse.Location = new System.Drawing.Point(353, 43);
            this.m_btnBrowse.Name = "m_btnBrowse";
            this.m_btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.m_btnBrowse.TabIndex = 2;
            this.m_btnBrowse.Text = "B&rowse...";
            this.m_btnBrowse.UseVisualStyleBackColor = true;
            this.m_btnBrowse.Click += new System.EventHandler(this.m_btnBrowse_Click);
            // 
            // m_btnBack
            // 
            this.m_btnBack.Location = new System.Drawing.Point(115, 322);
            this.m_btnBack.Name = "m_btnBack";
            this.m_btnBack.Size = new System.Drawing.Size(75, 23);
            this.m_btnBack.TabIndex = 4;
            this.m_btnBack.Text = "< &Back";
            this.m_btnBack.UseVisualStyleBackColor = true;
            this.m_btnBack.Click += new System.EventHandler(this.m_btnBack_Click);
            // 
            // m_btnNext
            // 
            this.m_btnNext.Location = new System.Drawing.Point(190, 322);
            this.m_btnNext.Name = "m_btnNext";
            this.m_btnNext.Size = new System.Drawing.Size(75, 23);
            this.m_btnNext.TabIndex = 1;
            this.m_btnNext.Text = "&Next >";
            this.m_btnNext.UseVisualStyleBackColor = true;
            this.m_btnNext.Click += new System.EventHandler(this.m_btnNext_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(278, 322);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 2;
            this.m_btnCancel.Text = "&Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // FileSelectForm
            // 
            this.AcceptButton = this.m_btnNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(472, 353);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_btnBack);
            this.Controls.Add(this.m_btnNext);
            this.Controls.Add(this.m_btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FileSelectForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Firmware Update Utility - Select Firmware File";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FileSelectForm_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
