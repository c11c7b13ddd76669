/*
 * Main form given to Application.Run. Next creates the file page once, makes it owned by this
 * form, hides this form and shows the file page at the same position. Cancel asks before exiting,
 * and closing the window exits the whole utility.
 */
using System;
using System.Windows.Forms;

namespace FirmUpdate
{
    /// <summary>
    /// First page of the wizard and the main window of the utility.
    /// </summary>
    public class Welcome : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label m_lblWelcome;
        private System.Windows.Forms.Button m_btnNext;
        private System.Windows.Forms.Button m_btnCancel;

        private FileSelectForm m_frmFileSelect;

        //set after a successful update, so that the next pass starts with the instrument address cleared
        public bool Reset { get; set; }

        public Welcome()
        {
            InitializeComponent();
        }

        private void m_btnNext_Click(object sender, System.EventArgs e)
        {
            if (m_frmFileSelect == null)
            {
                m_frmFileSelect = new FileSelectForm();
                m_frmFileSelect.Owner = this;
            }
            // Hidden rather than closed, because closing the main form would end the message loop.
            Hide();
            m_frmFileSelect.Location = this.Location;
            m_frmFileSelect.Show();
        }

        private void m_btnCancel_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show("Are you sure want to close this utility?", "Confirm Closing Utility", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Application.Exit();
            }
        }

        private void Welcome_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Skipped when Application.Exit is already closing the forms.
            if (e.CloseReason != CloseReason.ApplicationExitCall)
                Application.Exit();
        }

        private void InitializeComponent()
        {
            this.m_lblWelcome = new System.Windows.Forms.Label();
            this.m_btnNext = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_lblWelcome
            // 
            this.m_lblWelcome.Location = new System.Drawing.Point(24, 24);
            this.m_lblWelcome.Name = "m_lblWelcome";
            this.m_lblWelcome.Size = new System.Drawing.Size(424, 280);
            this.m_lblWelcome.TabIndex = 0;
            this.m_lblWelcome.Text = "Welcome to the Firmware Update Utility.\n\nThis utility updates the firmware of an instrument over LAN. " +
                "You need the firmware file (*.upd) and the instrument's IP address or hostname.\n\n" +
                "Do not power off the instrument while it is being updated.\n\nClick Next to continue.";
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
            // Welcome
            // 
            this.AcceptButton = this.m_btnNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(472, 353);
            this.Controls.Add(this.m_lblWelcome);
            this.Controls.Add(this.m_btnNext);
            this.Controls.Add(this.m_btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Welcome";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Firmware Update Utility - Welcome";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Welcome_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
