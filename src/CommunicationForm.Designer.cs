using System.Globalization;
using System.Threading;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Net;
using System.IO;
using System.Net.NetworkInformation;
using System;
using System.Windows.Forms;


namespace FirmUpdate
{
    public class CommunicationForm : System.Windows.Forms.Form 
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox m_txtIPAdd1;
        private System.Windows.Forms.Label m_lblAddress;
        private System.Windows.Forms.Button m_btnHelp;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Button m_btnNext;
        private System.Windows.Forms.Button m_btnBack;
        private System.Windows.Forms.GroupBox groupBox3;
        public const double OLDVERSION = 1.03;
        private bool bOldJackJack = false;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ProgressBar m_prgBarStatus;
        private System.Windows.Forms.Label m_lblStatus;
        private System.Windows.Forms.Label m_lblMsg;
        private System.Windows.Forms.TextBox m_txtMessage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox m_txtIPAdd4;
        private System.Windows.Forms.TextBox m_txtIPAdd3;
        private System.Windows.Forms.TextBox m_txtIPAdd2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ErrorProvider errorProvider1;

        //flag to indicate if any error occurs

        private bool m_bErrorOccured;
        private System.Windows.Forms.Label m_lblHostName;
        private System.Windows.Forms.TextBox m_txtHostname;
        private System.Windows.Forms.RadioButton m_rbtn2;
        private System.Windows.Forms.RadioButton m_rbtn1;
        //Delegate objects

        private delUpdateCommForm _odelUpdate;
        private delDisableControl _odelDisable;
        private delReset _odelReset;

        private string m_strCurrentDir;
        private string m_strFilePath;
        private UpdFile m_hdrFile;
        private double dInstrFWVersion;

        public CommunicationForm()
        {
            _odelUpdate = new delUpdateCommForm(UpdateForm);
            _odelDisable = new delDisableControl(DisableControl);


            
            InitializeComponent();
        }


        public CommunicationForm(string strFilePath, string strCurrentDir, UpdFile hdrFile)
        {
             _odelUpdate = new delUpdateCommForm(UpdateForm);
            _odelDisable = new delDisableControl(DisableControl);
             _odelReset = new delReset(Reset);
            InitializeComponent();

            m_strFilePath = strFilePath;
            m_strCurrentDir = strCurrentDir;
            m_hdrFile = hdrFile;
            m_rbtn1.Checked = true;
            
            
        }

        public void ResetAll(string strFilePath, string strCurrentDir, UpdFile hdrFile)
        {
            if (((Welcome)(this.Owner.Owner)).Reset)
            {
                m_txtHostname.Clear();
                m_txtIPAdd1.Clear();
                m_txtIPAdd2.Clear();
                m_txtIPAdd3.Clear();
                m_txtIPAdd4.Clear();
            }
            else
            {
                Show();
            }
            m_txtMessage.Text = string.Empty;
            m_lblStatus.Text = string.Empty;
            m_prgBarStatus.Value = 0;
            m_hdrFile = hdrFile;
            m_strCurrentDir = strCurrentDir;
            m_strFilePath = strFilePath;
        }

        private void m_btnNext_Click(object sender, System.EventArgs e)
        {
            System.Threading.Thread thdrOP = new System.Threading.Thread(new System.Threading.ThreadStart(RunThread));
            thdrOP.Start();
        }
        
        private void UpdateForm(Control oCtrl, object val,object property)
        {
            
            if (oCtrl.Name == m_txtMessage.Name)
            {
                m_txtMessage.Text += (val.ToString());
            }
            else if (oCtrl.Name == m_lblStatus.Name)
            {
                m_lblStatus.Text = (val.ToString());
            }
            else if (oCtrl.Name == m_prgBarStatus.Name)
            {
                if ((string)property == "VALUE")
                {
                    m_prgBarStatus.Value = Convert.ToInt32(val);
                }
                else if ((string)property == "INCREMENT")
                {
                    m_prgBarStatus.Increment(Convert.ToInt32(val));
                }
                else if ((string)property == "VISIBLE")
                {
                    m_prgBarStatus.Visible = Convert.ToBoolean(val);
                }
                else if (Convert.ToString(property) == "MAX")
                {
                    m_prgBarStatus.Maximum = Convert.ToInt32(val);
                }
            }

        }

        private void DisableControl(bool IsDisable)
        {
            if (IsDisable)
            {
                m_txtMessage.Text = string.Empty;
                m_lblStatus.Text = string.Empty;
                m_prgBarStatus.Value = 0;

                this.Cursor = Cursors.WaitCursor;
                m_btnBack.Enabled = false;
                m_btnCancel.Enabled = false;
                m_btnNext.Enabled = false;

                m_lblStatus.Visible=true;
                
            }
            else
            {
                m_prgBarStatus.Visible = false;

                this.Cursor = Cursors.Default;
                m_btnBack.Enabled = true;
                m_btnNext.Enabled = true;
                m_btnCancel.Enabled = true;
            }

        }

        private void Reset()
        {
            if (m_bErrorOccured == false)
            {
                ((Welcome)(this.Owner.Owner)).Reset = true;
                this.Hide();
                this.Owner.Owner.Location = this.Location;
                this.Owner.Owner.Show();
            }
        }
        
        ///Main Thread Function used to start Thread and Perform the Update
        private void RunThread()
        {

            m_bErrorOccured = false;
            bOldJackJack = false;

            //to disable all controls on the form while updating

            object[] objArr = new object[1];


            objArr[0] = true;
            this.Invoke(_odelDisable, objArr);

            string sAddress="";

            //get the instrument address from the text field
            if (m_rbtn1.Checked)
            {
                if (m_txtIPAdd1.Text == string.Empty || m_txtIPAdd2.Text == string.Empty || m_txtIPAdd3.Text == string.Empty || m_txtIPAdd4.Text == string.Empty)
                {
                    MessageBox.Show("Please enter the instrument IP address or hostname", "Information Required", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    //enable back all the controls
                    objArr[0] = false;
                    this.Invoke(_odelDisable, objArr);
                    return;
                }
                else
                {
                    sAddress = m_txtIPAdd1.Text + "." + m_txtIPAdd2.Text + "." + m_txtIPAdd3.Text + "." + m_txtIPAdd4.Text;
                }
            }
            else if (m_rbtn2.Checked)
            {
                if (m_txtHostname.Text == string.Empty)
                {
                    MessageBox.Show("Please enter the instrument IP address or hostname", "Information Required", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    //enable back all the controls
                    objArr[0] = false;
                    this.Invoke(_odelDisable, objArr);
                    return; 
                }
                else
                {
                    sAddress = m_txtHostname.Text;
                }
            }
            
         
            //Initialize the stream objects
            FileStream srcFile = null;
            Stream dstStm = null;
            SocketComm socket = null;

            //create the SocketComm object
            try
            {
                   socket = new SocketComm();
                    socket.OpenSocket(sAddress);


                    socket.SendSCPI("*IDN?");
                    string strIdentity = socket.ReadResponse();
                    string[] strIDArray = Regex.Split(strIdentity, ",");
                    dInstrFWVersion = double.Parse(strIDArray[3].Split(new char[] { '-' })[0], CultureInfo.InvariantCulture);

                    this.Invoke(_odelUpdate, new object[] { m_txtMessage, strIdentity.Substring(0,strIdentity.Length-2)+"\r\n", null });
                    if (strIDArray[1].Contains("L4532A") || strIDArray[1].Contains("L4534A"))
                    {
                        if (dInstrFWVersion <= OLDVERSION)
                        {
                            bOldJackJack = true;
                        }
                    }

                    if (MessageBox.Show("Are you sure you want to update the instrument?", "Confirm Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {


                        if (bOldJackJack != true)
                        {
                            socket.SendSCPI("DIAG:UPDate:VERSion?");
                            strIdentity = socket.ReadResponse();

                            //Check if Instrument SW Build is Beyond 1.0 (in which IO Security sdisabled is required)
                            if (double.Parse(strIdentity.Trim(), CultureInfo.InvariantCulture) > 1)
                            {
                                //exit on error
                                socket.SendSCPI("CAL:SEC:STATE?");
                                strIdentity = socket.ReadResponse();
                                if (int.Parse(strIdentity.Trim()) == 1)
                                {
                                    MessageBox.Show("Firmware update operation cannot be started because CAL SECURITY is ENABLED on this instrument. CAL Security must be DISABLED to start the firmware update.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                                    return;
                                }
                            }
                        }

                        if (m_hdrFile.StrModel.Contains(strIDArray[1]) == false)
                        {
                            MessageBox.Show("Instrument specified is not appropriate for this firmware file. Please specify valid instrument.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            m_bErrorOccured = true;
                            return;
                        }

                        //show a warning if the firmware file is older than the version installed on the instrument
                        if (double.Parse(m_hdrFile.StrFwversion, CultureInfo.InvariantCulture) < dInstrFWVersion)
                        {
                            if (MessageBox.Show("Firmware version is older than current installed version. Do you want to install older version?", "Confirm installing older version ", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                return;
                            }

                        }

                        if (double.Parse(m_hdrFile.StrFwversion, CultureInfo.InvariantCulture) == dInstrFWVersion)
                        {
                            if (MessageBox.Show("Firmware version is same as current installed version. Do you want to install same version?", "Confirm installing older version ", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                return;
                            }

                        }


                        // Show Information message to User & get the User approval 
                        string sMessage = "You are about to update the following instrument:\n\n" +
                                            "\t" + strIDArray[0] + " " + strIDArray[1] + " " + strIDArray[2] + "\n" +

                                         "\tFrom FW Revision: " + dInstrFWVersion + "\n" +
                                         "\tTo  FW Revision: " + m_hdrFile.StrFwversion+ "\n\n" +
                                         "Before proceeding, verify that: \n* Power will not be lost to the instrument during the update.\n* IO connection is secure.";

                        MessageBox.Show(sMessage, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        if (bOldJackJack == true)
                        {
                            socket.SendSCPI("DIAG:PEEK? 12,0");
                            strIdentity = socket.ReadResponse();

                            //Parse the reaponse
                            Match match1 = Regex.Match(strIdentity, @"\[([\w]+\s+[0-9]+\s[0-9]+)\]");
                            DateTime date1 = DateTime.Parse(match1.Value.Trim(new char[] { '[',']'}));

                            if (date1.CompareTo(new DateTime(2009, 4, 23)) > 0)
                            {
                                socket.SendSCPI("DIAG:PEEK? 45,1,5");
                                strIdentity = socket.ReadResponse();
                                strIDArray = Regex.Split(strIdentity, ",");
                                // Update is Started, Check if the update has already been started in another session
                                if (int.Parse(strIDArray[0]) == 0)
                                {
                                    //update already in progress
                                    MessageBox.Show("Selected instrument is already being updated", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }


                            //Resolve DNS to get IP Address from Hostname 
                            IPAddress[] ipHostInfo = Dns.GetHostAddresses(sAddress);
                            string sIpHost_Address = ipHostInfo[0].ToString();
                            int numBytes = 0;
                            //copying file to instrument

                            string target = "ftp://" + sIpHost_Address + "/";

                            FtpWebRequest reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(target));
                            reqFTP.UseBinary = true;
                            reqFTP.KeepAlive = false;
                            reqFTP.Proxy = null; 
                            reqFTP.Method = System.Net.WebRequestMethods.Ftp.ListDirectory;

                            WebResponse resp = reqFTP.GetResponse();

                            StreamReader reader = new StreamReader(resp.GetResponseStream());
                            string stringLines = reader.ReadToEnd();
                            resp.Close();

                            string[] stringArray = stringLines.Split(new char[] { '\n' });

                            reqFTP = null;

                            foreach (string temp in stringArray)
                            {
                                if (temp.Contains(".upd"))
                                {
                                    if (temp != string.Empty)
                                    {
                                        reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(target + temp));
                                        reqFTP.UseBinary = true;
                                        reqFTP.KeepAlive = false;
                                        reqFTP.Proxy = null;
                                        reqFTP.Method = WebRequestMethods.Ftp.DeleteFile;
                                        resp = reqFTP.GetResponse();

                                        resp.Close();
                                        reqFTP = null;
                                    }
                                }
                            }

                            //get the information about source file
                            FileInfo srcFileInf = new FileInfo(m_strFilePath);

                            //instantiate the FTP Web Request object

                            target = "ftp://" + sIpHost_Address + "/" + srcFileInf.Name;

                            reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(target));

                            reqFTP.ContentLength = srcFileInf.Length;
                            reqFTP.UseBinary = true;
                            reqFTP.KeepAlive = false;
                            reqFTP.Proxy = null; 
                            reqFTP.Method = WebRequestMethods.Ftp.UploadFile;

                            int BUFF_SIZE = 2048;

                            //declare a buffer size of 2048 bytes
                            byte[] buffer = new byte[BUFF_SIZE];

                            int num_per_copied = 0;

                            //open the stream to be uploaded
                            srcFile = srcFileInf.OpenRead();
                            dstStm = null;

                            //open the instrument stream for writing
                            dstStm = reqFTP.GetRequestStream();
                            numBytes = srcFile.Read(buffer, 0, BUFF_SIZE);
                            delUpdateCommForm delUpdate = _odelUpdate;
                           

                            this.Invoke(delUpdate, new object[] { m_prgBarStatus, ((int)(srcFileInf.Length / BUFF_SIZE)) + 1, "MAX" });

                            this.Invoke(delUpdate, new object[] { m_txtMessage, "Copying Started... \r\n", null });

                            int num_per_1 = m_prgBarStatus.Maximum / 100 + 1;
                            this.Invoke(delUpdate, new object[] { m_prgBarStatus, true, "VISIBLE" });

                            while (numBytes != 0)
                            {

                                //write the data to the stream
                                dstStm.Write(buffer, 0, numBytes);

                                //read the next set of data from file
                                numBytes = srcFile.Read(buffer, 0, BUFF_SIZE);

                                this.Invoke(delUpdate, new object[] { m_prgBarStatus, 1, "INCREMENT" });


                                //Update the status message after finishing each 1%
                                if (num_per_copied % num_per_1 == 0)
                                {
                                    int iPercent = (num_per_copied / num_per_1);
                                    this.Invoke(delUpdate, new object[] { m_lblStatus, "Copying " + iPercent + "% completed.", null });
                                }

                                //increment the count
                                num_per_copied++;

                            }

                            //close the stream
                            reqFTP = null;
                            dstStm.Close();
                            this.Invoke(delUpdate, new object[] { m_txtMessage, "Copying Completed.\r\n", null });


                            try
                            {
                                this.Invoke(delUpdate, new object[] { m_lblStatus, "Verifying Started...", null });
                                this.Invoke(delUpdate, new object[] { m_txtMessage, "Extracting and Verifying Update files...(can take several minutes)\r\n", null });
                                this.Invoke(delUpdate, new object[] { m_prgBarStatus, 10, "VALUE" });
                                this.Invoke(delUpdate, new object[] { m_prgBarStatus, 100, "MAX" });

                                socket.SendSCPI("DIAG:UPD:FIRM? \"LAN\"");
                                socket.SetTimeout(60000);
                                strIdentity = socket.ReadResponse();
                                socket.SetTimeout(10000);
                                strIDArray = Regex.Split(strIdentity, ",");

                                if (strIDArray[0].CompareTo("3") == 0)
                                {
                                    socket.SendSCPI("DIAG:UPD:FIRM? \"LAN\",1");
                                    socket.SetTimeout(60000);
                                    strIdentity = socket.ReadResponse();
                                    socket.SetTimeout(10000);
                                    strIDArray = Regex.Split(strIdentity, ",");
                                }

                                if (strIDArray[0].CompareTo("0") == 0)
                                {
                                    this.Invoke(delUpdate, new object[] { m_lblStatus, "Verifying 100% completed.", null });
                                    this.Invoke(delUpdate, new object[] { m_prgBarStatus, 100, "VALUE" });
                                    this.Invoke(delUpdate, new object[] { m_txtMessage, "Extracting and Verifying Update files Completed\r\n", null });

                                    bool bUpdComplete = false;

                                    this.Invoke(delUpdate, new object[] { m_txtMessage, "Firmware Image Update Started...\r\n", null });
                                    this.Invoke(delUpdate, new object[] { m_prgBarStatus, 100, "MAX" });
                                    string sStage = "";

                                    do
                                    {
                                        System.Threading.Thread.Sleep(200);
                                        socket.SendSCPI("DIAG:UPD:FIRM:PROG?");
                                        strIdentity = socket.ReadResponse();
                                        strIDArray = Regex.Split(strIdentity, ",");
                                        if (String.Compare(strIDArray[0], "Done", true) == 0)
                                        {

                                            this.Invoke(delUpdate, new object[] { m_prgBarStatus, false, "VISIBLE" });
                                            this.Invoke(delUpdate, new object[] { m_lblStatus, "Done", null });

                                            
                                            bUpdComplete = true;
                                        }
                                        else if (String.Compare(strIDArray[0], "ERROR", true) == 0)
                                        {
                                            this.Invoke(delUpdate, new object[] { m_txtMessage, "Error occured while updating\r\n", null });
                                            m_bErrorOccured = true;
                                            bUpdComplete = true;

                                        }
                                        else if (strIDArray.Length > 1)
                                        {
                                            if (sStage.ToLower() != strIDArray[0].ToLower())
                                            {
                                                TextInfo ti = Thread.CurrentThread.CurrentCulture.TextInfo;

                                                if (sStage != "" && sStage != "STARTED")
                                                {
                                                    this.Invoke(delUpdate, new object[] { m_txtMessage, ti.ToTitleCase(sStage) + " Completed.\r\n", null });
                                                }
                                                if (sStage == "Verifying" && strIDArray[0].ToLower() == "erasing")
                                                {

                                                    this.Invoke(delUpdate, new object[] { m_txtMessage, "Updating Second Image...\r\n", null });
                                                }
                                                this.Invoke(delUpdate, new object[] { m_txtMessage, ti.ToTitleCase(strIDArray[0].ToLower()) + " Started...\r\n", null });
                                            }
                                            if (String.Compare(strIDArray[0], "VERIFYING", true) == 0)
                                                sStage = "Verifying";
                                            else if (String.Compare(strIDArray[0], "WRITING", true) == 0)
                                                sStage = "Writing";
                                            else if (String.Compare(strIDArray[0], "ERASING", true) == 0)
                                                sStage = "Erasing";


                                            string strVal = strIDArray[1].Remove(strIDArray[1].IndexOf("\n"), 2);
                                            this.Invoke(delUpdate, new object[] { m_prgBarStatus, Convert.ToInt32(strVal), "VALUE" });
                                            this.Invoke(delUpdate, new object[] { m_lblStatus, sStage + " " + strVal + "% Completed", null });
                                        }

                                    } while (bUpdComplete == false);
                                }
                                else
                                {
                                    this.Invoke(delUpdate, new object[] { m_lblStatus, "Error Occured", null });
                                    this.Invoke(delUpdate, new object[] { m_txtMessage, strIDArray[1] + "\r\n", null });
                                    m_bErrorOccured = true;
                                    socket.SendSCPI("DIAG:PEEK? 46,1,5");
                                }
                            }
                            catch (Exception objExcp)
                            {

                                m_bErrorOccured = true;
                                socket.SendSCPI("DIAG:PEEK? 46,1,5");
                                this.Invoke(delUpdate, new object[] { m_lblStatus, "Done", null });
                                this.Invoke(delUpdate, new object[] { m_txtMessage, objExcp.Message + "\r\n", null });
                                MessageBox.Show("Please DO NOT POWER CYCLE ON if instrument's front panel says \"UPDATING...\" \n Instrument's Front Panel will indicate the completion of UPDATE operation\n and then ask for REBOOT", "Lost connection to Instrument", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            }

                            if (m_bErrorOccured != true)
                            {
                                this.Invoke(delUpdate, new object[] { m_txtMessage, "Rebooting...\r\n", null });
                                socket.SendSCPI("DIAG:REBOOT 0");


                                socket.CloseSocket();

                                this.Invoke(delUpdate, new object[] { m_txtMessage, "Update Complete.", null });
                                MessageBox.Show("Firmware Update was successful. Instrument will reboot...", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                        }
                        else
                        {
                            socket.SendSCPI("DIAGnostic:UPDate:STARt?");
                            strIdentity = socket.ReadResponse();
                            strIDArray = Regex.Split(strIdentity, ",");

                            // Update is Started, Check if the update has already been started in another session
                            if (int.Parse(strIDArray[0]) == 0)
                            {
                                //update already in progress
                                MessageBox.Show("Selected instrument is already being updated", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }

                            socket.SendSCPI("DIAG:UPDate:DIRectory?");
                            strIdentity = socket.ReadResponse();
                            string drive = (strIdentity.TrimEnd(new char[] { '\\', '\n', '\0' })).TrimStart(new char[] { '\\' });
                            socket.SendSCPI("DIAG:UPDate:FSPace? \"" + drive + "\"");

                            strIdentity = socket.ReadResponse();

                            FileInfo srcFileInf1 = new FileInfo(m_strCurrentDir + "\\NK.bin");


                            bool bUSB = false;

                            if (srcFileInf1.Length > long.Parse(strIdentity))
                            {
                                DialogResult dRes = MessageBox.Show("Not Enough Space Available in your instrument. Do you want to use USB drive for update?", "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                                if (dRes == DialogResult.Yes)
                                {
                                    DialogResult dRes1 = MessageBox.Show("After inserting a USB drive with at least 100 MB free space, Press OK. Press cancel if you want to update later", "Insert USB", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                                    if (dRes1 == DialogResult.OK)
                                    {
                                        drive = "hard disk";
                                        socket.SendSCPI("DIAG:UPDate:FSPace? \"" + drive + "\"");

                                        strIdentity = socket.ReadResponse();


                                        if (srcFileInf1.Length < long.Parse(strIdentity))
                                        {
                                            bUSB = true;
                                        }
                                        else
                                        {
                                            MessageBox.Show("USB drive with atleast 100 MB free space could not be found in instrument.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }

                                    }
                                }
                                if (bUSB == false)
                                {
                                    socket.SendSCPI("DIAG:UPD:STOP");
                                    return;
                                }
                            }



                            //Resolve DNS to get IP Address from Hostname 
                            IPAddress[] ipHostInfo = Dns.GetHostAddresses(sAddress);
                            string sIpHost_Address = ipHostInfo[0].ToString();

                            int numBytes = 0;
                            //copying file to instrument

                            FileInfo srcFileInf = new FileInfo(m_strCurrentDir + "\\Build.xml");

                            string target = string.Empty;
                            if (bUSB == true)
                            {
                                target = "ftp://" + sIpHost_Address + "/USB/" + srcFileInf.Name;
                            }
                            else
                            {
                                target = "ftp://" + sIpHost_Address + "/" + srcFileInf.Name;
                            }

                            //instantiate the FTP Web Request object
                            FtpWebRequest reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(target));

                            reqFTP.ContentLength = srcFileInf.Length;
                            reqFTP.UseBinary = true;
                            reqFTP.KeepAlive = false;
                            reqFTP.Proxy = null; 
                            reqFTP.Method = WebRequestMethods.Ftp.UploadFile;




                            int BUFF_SIZE = 2048;

                            //declare a buffer size of 2048 bytes
                            byte[] buffer = new byte[BUFF_SIZE];

                            int num_per_copied = 0;

                            //open the stream to be uploaded
                            srcFile = srcFileInf.OpenRead();
                            dstStm = null;

                            //open the instrument stream for writing
                            dstStm = reqFTP.GetRequestStream();
                            numBytes = srcFile.Read(buffer, 0, BUFF_SIZE);
                            delUpdateCommForm delUpdate = _odelUpdate;
                            this.Invoke(delUpdate, new object[] { m_txtMessage, "Copying Started... \r\n", null });



                            while (numBytes != 0)
                            {

                                //write the data to the stream
                                dstStm.Write(buffer, 0, numBytes);

                                //read the next set of data from file
                                numBytes = srcFile.Read(buffer, 0, BUFF_SIZE);
                            }
                            //close the stream
                            dstStm.Close();
                            srcFile.Close();

                            //get the information about source file

                            if (bUSB == false)
                            {
                                target = "ftp://" + sIpHost_Address + "/" + srcFileInf1.Name;
                            }
                            else
                            {
                                target = "ftp://" + sIpHost_Address + "/USB/" + srcFileInf1.Name;
                            }

                            //instantiate the FTP Web Request object
                            reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(target));

                            reqFTP.ContentLength = srcFileInf1.Length;
                            reqFTP.UseBinary = true;
                            reqFTP.KeepAlive = false;
                            reqFTP.Proxy = null; 
                            reqFTP.Method = WebRequestMethods.Ftp.UploadFile;

                            this.Invoke(delUpdate, new object[] { m_prgBarStatus, ((int)(srcFileInf1.Length / BUFF_SIZE)) + 1, "MAX" });

                            int num_per_1 = m_prgBarStatus.Maximum/ 100 + 1;
                            
                            this.Invoke(delUpdate, new object[] { m_prgBarStatus, true, "VISIBLE" });

                           

                            dstStm = null;

                            //open the instrument stream for writing
                            srcFile = srcFileInf1.OpenRead();
                            dstStm = reqFTP.GetRequestStream();
                            numBytes = srcFile.Read(buffer, 0, BUFF_SIZE);
                            while (numBytes != 0)
                            {
                                //write the data to the stream
                                dstStm.Write(buffer, 0, numBytes);

                                //read the next set of data from file
                                numBytes = srcFile.Read(buffer, 0, BUFF_SIZE);

                                this.Invoke(delUpdate, new object[] { m_prgBarStatus, 1, "INCREMENT" });


                                //Update the status message after finishing each 1%
                                if (num_per_copied % num_per_1 == 0)
                                {
                                    int iPercent = (num_per_copied / num_per_1);
                                    this.Invoke(delUpdate, new object[] { m_lblStatus, "Copying " + iPercent + "% completed.", null });
                                }

                                //increment the count
                                num_per_copied++;
                            }

                            reqFTP = null;

                            //close the stream
                            srcFile.Close();
                            dstStm.Flush();
                            dstStm.Close();
                            this.Invoke(delUpdate, new object[] { m_txtMessage, "Copying Completed.\r\n", null });

                            try
                            {
                                this.Invoke(delUpdate, new object[] { m_lblStatus, "Verifying Started...", null });
                                this.Invoke(delUpdate, new object[] { m_txtMessage, "Extracting and Verifying Update files...(can take several minutes)\r\n", null });
                                this.Invoke(delUpdate, new object[] { m_prgBarStatus, 10, "VALUE" });
                                this.Invoke(delUpdate, new object[] { m_prgBarStatus, 100, "MAX" });

                                socket.SendSCPI("DIAG:UPD:NKBIN \"\\" + drive + "\\Nk.bin\"");
                                socket.SendSCPI("DIAG:UPD:FIRM:ERR?");


                                socket.SetTimeout(60000);
                                strIdentity = socket.ReadResponse();
                                socket.SetTimeout(10000);
                                strIDArray = Regex.Split(strIdentity, ",");

                                

                                if (strIDArray[0].CompareTo("0") == 0)
                                {
                                    this.Invoke(delUpdate, new object[] { m_lblStatus, "Verifying 100% completed.", null });
                                    this.Invoke(delUpdate, new object[] { m_prgBarStatus, 100, "VALUE" });
                                    this.Invoke(delUpdate, new object[] { m_txtMessage, "Extracting and Verifying Update files Completed\r\n", null });

                                    bool bUpdComplete = false;

                                    this.Invoke(delUpdate, new object[] { m_txtMessage, "Firmware Image Update Started...\r\n", null });
                                    this.Invoke(delUpdate, new object[] { m_prgBarStatus, 100, "MAX" });
                                    string sStage = "";

                                    

                                    do
                                    {
                                        System.Threading.Thread.Sleep(200);
                                        socket.SendSCPI("DIAG:UPD:FIRM:PROG?");
                                        strIdentity = socket.ReadResponse();
                                        strIDArray = Regex.Split(strIdentity, ",");
                                        if (String.Compare(strIDArray[0], "DONE", true) == 0)
                                        {
                                            this.Invoke(delUpdate, new object[] { m_prgBarStatus, false, "VISIBLE" });
                                            this.Invoke(delUpdate, new object[] { m_lblStatus, "Done", null });

                                            bUpdComplete = true;
                                        }
                                        else if (String.Compare(strIDArray[0], "ERROR", true) == 0)
                                        {
                                            this.Invoke(delUpdate, new object[] { m_txtMessage, "Error occured while updating\r\n", null });
                                            m_bErrorOccured = true;
                                            bUpdComplete = true;

                                        }
                                        else if (strIDArray.Length > 1)
                                        {
                                            if (sStage.ToLower() != strIDArray[0].ToLower())
                                            {
                                                TextInfo ti = Thread.CurrentThread.CurrentCulture.TextInfo;

                                                if (sStage != "" && sStage != "STARTED")
                                                {
                                                    this.Invoke(delUpdate, new object[] { m_txtMessage, ti.ToTitleCase(sStage) + " Completed.\r\n", null });
                                                }
                                                if (sStage == "Verifying" && strIDArray[0].ToLower() == "erasing")
                                                {

                                                    this.Invoke(delUpdate, new object[] { m_txtMessage, "Updating Second Image...\r\n", null });
                                                }
                                                this.Invoke(delUpdate, new object[] { m_txtMessage, ti.ToTitleCase(strIDArray[0].ToLower()) + " Started...\r\n", null });
                                            }
                                            if (String.Compare(strIDArray[0], "VERIFYING", true) == 0)
                                                sStage = "Verifying";
                                            else if (String.Compare(strIDArray[0], "WRITING", true) == 0)
                                                sStage = "Writing";
                                            else if (String.Compare(strIDArray[0], "ERASING", true) == 0)
                                                sStage = "Erasing";


                                            string strVal = strIDArray[1].Remove(strIDArray[1].IndexOf("\n"), 2);
                                            double dPercent = 0;
                                            try
                                            {
                                                 dPercent = Convert.ToDouble(strVal, CultureInfo.InvariantCulture);

                                                int i = Convert.ToInt32(dPercent);
                                                this.Invoke(delUpdate, new object[] { m_prgBarStatus, i, "VALUE" });

                                                this.Invoke(delUpdate, new object[] { m_lblStatus, sStage + " " + i + "% Completed", null });
                                            }
                                            catch (Exception)
                                            {
                                                //do nothing
                                            }

                                            
                                        }

                                    } while (bUpdComplete == false);
                                }
                                else
                                {
                                    this.Invoke(delUpdate, new object[] { m_lblStatus, "Error Occured", null });
                                    this.Invoke(delUpdate, new object[] { m_txtMessage, strIDArray[1] + "\r\n", null });
                                    m_bErrorOccured = true;
                                    socket.SendSCPI("DIAGnostic:UPDate:STOP");
                                }
                            }
                            catch (Exception objExcp)
                            {

                                m_bErrorOccured = true;
                                socket.SendSCPI("DIAGnostic:UPDate:STOP");
                                this.Invoke(delUpdate, new object[] { m_lblStatus, "Done", null });
                                this.Invoke(delUpdate, new object[] { m_txtMessage, objExcp.Message + "\r\n", null });
                                MessageBox.Show("Please DO NOT POWER CYCLE ON if instrument's front panel says \"UPDATING...\" \n Instrument's Front Panel will indicate the completion of UPDATE operation\n and then ask for REBOOT", "Lost connection to Instrument", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            }
                            if (m_bErrorOccured != true)
                            {
                                this.Invoke(delUpdate, new object[] { m_txtMessage, "Rebooting...\r\n", null });
                                socket.SendSCPI("DIAG:UPD:REBOOT");


                                socket.CloseSocket();

                                this.Invoke(delUpdate, new object[] { m_txtMessage, "Update Complete.", null });
                                MessageBox.Show("Firmware Update was successful. Instrument will reboot...", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                        }
                    }
                }
                catch (System.Net.Sockets.SocketException socketExcep)
                {
                    m_bErrorOccured = true;
                    MessageBox.Show(socketExcep.Message + " Socket Error", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch (System.Net.WebException webExcept)
                {
                    m_bErrorOccured = true;
                    MessageBox.Show(webExcept.Message + " FTP Error", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch (Exception)
                {
                    m_bErrorOccured = true;
                    MessageBox.Show("Connection to the Instrument Lost at IP Address: " + sAddress + "\nCheck power and IO connections.\nRe-run Firmware update and be certain connections are secure.\nIf problems persist, see the Support web page for this product.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                finally
                {
                    if (dstStm!=null)
                    {
                        dstStm.Close();
                    }
                    if (srcFile != null)
                    {
                        srcFile.Close();
                    }
                    if (socket != null)
                    {
                        socket.CloseSocket();
                    }


                    

                    //eanble the form controls

                    objArr[0] = false;
                    this.Invoke(_odelDisable, objArr);
                    this.Invoke(_odelReset);

                }
            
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

        
        private void m_btnHelp_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Help.ShowHelp(this,m_strCurrentDir+"\\Firmware Update Utility Help.chm",HelpNavigator.Topic,"Using/UpdateUtilityHtml2.htm");
       
        }

       
        private void CommunicationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_btnNext.Enabled == true)
            {
                if (e.CloseReason != CloseReason.ApplicationExitCall)
                    Application.Exit();
            }
            else
            {
                e.Cancel = true;
            }
            
        }

        private void m_txtAddress_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (((TextBox)sender).Text != string.Empty)
            {
                UInt32 uValue = Convert.ToUInt32(((TextBox)sender).Text);
                if (uValue > 255u)
                {
                    errorProvider1.SetError(((TextBox)sender), "IP Address fields must be 1 to 3 digits. The range is 0-255");
                }
                else
                {
                    errorProvider1.SetError(((TextBox)sender), "");
                }

            }
        }

        private void m_txtAddress_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            bool isNumpadKey = (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9);
            if (e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Decimal)
            {
                ((TextBox)sender).Text += '\t';
            }

            if (Char.IsDigit((char)e.KeyValue) && !e.Shift || isNumpadKey)
            {
                return;
            }
            else
            {
                if (!isNumpadKey && !Char.IsControl((char)e.KeyValue) && !Char.IsPunctuation((char)e.KeyValue))
                {
                    e.SuppressKeyPress = true;
                }
            }

        }

        private void m_rbtn1_CheckedChanged(object sender, EventArgs e)
        {
            m_txtIPAdd1.Enabled = m_rbtn1.Checked;
            m_txtIPAdd2.Enabled = m_rbtn1.Checked;
            m_txtIPAdd3.Enabled = m_rbtn1.Checked;
            m_txtIPAdd4.Enabled = m_rbtn1.Checked;
            m_txtHostname.Enabled = !m_rbtn1.Checked;
        }

        private void m_rbtn2_CheckedChanged(object sender, EventArgs e)
        {
            m_txtIPAdd1.Enabled = !m_rbtn2.Checked;
            m_txtIPAdd2.Enabled = !m_rbtn2.Checked;
            m_txtIPAdd3.Enabled = !m_rbtn2.Checked;
            m_txtIPAdd4.Enabled = !m_rbtn2.Checked;
            m_txtHostname.Enabled = m_rbtn2.Checked;
        }

        private void m_txtIPAdd1_TextChanged(object sender, EventArgs e)
        {
            if (m_txtIPAdd1.Text.Length == 3)
            {
                m_txtIPAdd2.Focus();
                m_txtIPAdd1.Text=m_txtIPAdd1.Text.TrimStart(new char[] { '0' });
                m_txtIPAdd1.Text = m_txtIPAdd1.Text.Trim(new char[] { '\t' });
            }
        }

        private void m_txtIPAdd2_TextChanged(object sender, EventArgs e)
        {
            if (m_txtIPAdd2.Text.Length == 3)
            {
                m_txtIPAdd3.Focus();
                m_txtIPAdd2.Text = m_txtIPAdd2.Text.TrimStart(new char[] { '0' });
                m_txtIPAdd2.Text = m_txtIPAdd2.Text.Trim(new char[] { '\t' });
            }
        }

        private void m_txtIPAdd3_TextChanged(object sender, EventArgs e)
        {
            if (m_txtIPAdd3.Text.Length == 3)
            {
                m_txtIPAdd4.Focus();
                m_txtIPAdd3.Text = m_txtIPAdd3.Text.TrimStart(new char[] { '0' });
                m_txtIPAdd3.Text = m_txtIPAdd3.Text.Trim(new char[] { '\t' });
            }
        }

        private void m_txtIPAdd4_TextChanged(object sender, EventArgs e)
        {
            if (m_txtIPAdd4.Text.Length == 3)
            {
                m_btnNext.Focus();
                m_txtIPAdd4.Text = m_txtIPAdd4.Text.TrimStart(new char[] { '0' });
                m_txtIPAdd4.Text = m_txtIPAdd4.Text.Trim(new char[] { '\t' });
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommunicationForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_rbtn2 = new System.Windows.Forms.RadioButton();
            this.m_rbtn1 = new System.Windows.Forms.RadioButton();
            this.m_txtHostname = new System.Windows.Forms.TextBox();
            this.m_lblHostName = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.m_txtIPAdd4 = new System.Windows.Forms.TextBox();
            this.m_txtIPAdd3 = new System.Windows.Forms.TextBox();
            this.m_txtIPAdd2 = new System.Windows.Forms.TextBox();
            this.m_txtIPAdd1 = new System.Windows.Forms.TextBox();
            this.m_lblAddress = new System.Windows.Forms.Label();
            this.m_btnHelp = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnNext = new System.Windows.Forms.Button();
            this.m_btnBack = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_prgBarStatus = new System.Windows.Forms.ProgressBar();
            this.m_lblStatus = new System.Windows.Forms.Label();
            this.m_lblMsg = new System.Windows.Forms.Label();
            this.m_txtMessage = new System.Windows.Forms.TextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.m_rbtn2);
            this.groupBox1.Controls.Add(this.m_rbtn1);
            this.groupBox1.Controls.Add(this.m_txtHostname);
            this.groupBox1.Controls.Add(this.m_lblHostName);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.m_txtIPAdd4);
            this.groupBox1.Controls.Add(this.m_txtIPAdd3);
            this.groupBox1.Controls.Add(this.m_txtIPAdd2);
            this.groupBox1.Controls.Add(this.m_txtIPAdd1);
            this.groupBox1.Controls.Add(this.m_lblAddress);
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(448, 82);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select Instrument";
            // 
            // m_rbtn2
            // 
            this.m_rbtn2.AutoSize = true;
            this.m_rbtn2.Location = new System.Drawing.Point(42, 53);
            this.m_rbtn2.Name = "m_rbtn2";
            this.m_rbtn2.Size = new System.Drawing.Size(14, 13);
            this.m_rbtn2.TabIndex = 6;
            this.m_rbtn2.UseVisualStyleBackColor = true;
            this.m_rbtn2.CheckedChanged += new System.EventHandler(this.m_rbtn2_CheckedChanged);
            // 
            // m_rbtn1
            // 
            this.m_rbtn1.AutoSize = true;
            this.m_rbtn1.Location = new System.Drawing.Point(42, 26);
            this.m_rbtn1.Name = "m_rbtn1";
            this.m_rbtn1.Size = new System.Drawing.Size(14, 13);
            this.m_rbtn1.TabIndex = 1;
            this.m_rbtn1.UseVisualStyleBackColor = true;
            this.m_rbtn1.CheckedChanged += new System.EventHandler(this.m_rbtn1_CheckedChanged);
            // 
            // m_txtHostname
            // 
            this.m_txtHostname.Location = new System.Drawing.Point(145, 53);
            this.m_txtHostname.MaxLength = 2000;
            this.m_txtHostname.Name = "m_txtHostname";
            this.m_txtHostname.Size = new System.Drawing.Size(181, 20);
            this.m_txtHostname.TabIndex = 7;
            // 
            // m_lblHostName
            // 
            this.m_lblHostName.AutoSize = true;
            this.m_lblHostName.Location = new System.Drawing.Point(62, 53);
            this.m_lblHostName.Name = "m_lblHostName";
            this.m_lblHostName.Size = new System.Drawing.Size(58, 13);
            this.m_lblHostName.TabIndex = 8;
            this.m_lblHostName.Text = "Hostname:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(230, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(13, 17);
            this.label3.TabIndex = 9;
            this.label3.Text = ".";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(181, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(13, 17);
            this.label2.TabIndex = 8;
            this.label2.Text = ".";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(278, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 17);
            this.label1.TabIndex = 10;
            this.label1.Text = ".";
            // 
            // m_txtIPAdd4
            // 
            this.m_txtIPAdd4.Location = new System.Drawing.Point(293, 23);
            this.m_txtIPAdd4.MaxLength = 3;
            this.m_txtIPAdd4.Name = "m_txtIPAdd4";
            this.m_txtIPAdd4.Size = new System.Drawing.Size(33, 20);
            this.m_txtIPAdd4.TabIndex = 5;
            this.m_txtIPAdd4.TextChanged += new System.EventHandler(this.m_txtIPAdd4_TextChanged);
            this.m_txtIPAdd4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_txtAddress_KeyDown);
            this.m_txtIPAdd4.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtAddress_Validating);
            // 
            // m_txtIPAdd3
            // 
            this.m_txtIPAdd3.Location = new System.Drawing.Point(244, 23);
            this.m_txtIPAdd3.MaxLength = 3;
            this.m_txtIPAdd3.Name = "m_txtIPAdd3";
            this.m_txtIPAdd3.Size = new System.Drawing.Size(33, 20);
            this.m_txtIPAdd3.TabIndex = 4;
            this.m_txtIPAdd3.TextChanged += new System.EventHandler(this.m_txtIPAdd3_TextChanged);
            this.m_txtIPAdd3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_txtAddress_KeyDown);
            this.m_txtIPAdd3.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtAddress_Validating);
            // 
            // m_txtIPAdd2
            // 
            this.m_txtIPAdd2.Location = new System.Drawing.Point(196, 23);
            this.m_txtIPAdd2.MaxLength = 3;
            this.m_txtIPAdd2.Name = "m_txtIPAdd2";
            this.m_txtIPAdd2.Size = new System.Drawing.Size(33, 20);
            this.m_txtIPAdd2.TabIndex = 3;
            this.m_txtIPAdd2.TextChanged += new System.EventHandler(this.m_txtIPAdd2_TextChanged);
            this.m_txtIPAdd2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_txtAddress_KeyDown);
            this.m_txtIPAdd2.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtAddress_Validating);
            // 
            // m_txtIPAdd1
            // 
            this.m_txtIPAdd1.Location = new System.Drawing.Point(145, 23);
            this.m_txtIPAdd1.MaxLength = 3;
            this.m_txtIPAdd1.Name = "m_txtIPAdd1";
            this.m_txtIPAdd1.Size = new System.Drawing.Size(33, 20);
            this.m_txtIPAdd1.TabIndex = 2;
            this.m_txtIPAdd1.TextChanged += new System.EventHandler(this.m_txtIPAdd1_TextChanged);
            this.m_txtIPAdd1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_txtAddress_KeyDown);
            this.m_txtIPAdd1.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtAddress_Validating);
            // 
            // m_lblAddress
            // 
            this.m_lblAddress.AutoSize = true;
            this.m_lblAddress.Location = new System.Drawing.Point(62, 26);
            this.m_lblAddress.Name = "m_lblAddress";
            this.m_lblAddress.Size = new System.Drawing.Size(58, 13);
            this.m_lblAddress.TabIndex = 0;
            this.m_lblAddress.Text = "IP Address";
            // 
            // m_btnHelp
            // 
            this.m_btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnHelp.Location = new System.Drawing.Point(380, 322);
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_btnHelp.Size = new System.Drawing.Size(75, 23);
            this.m_btnHelp.TabIndex = 3;
            this.m_btnHelp.Text = "Help";
            this.m_btnHelp.UseVisualStyleBackColor = true;
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(278, 322);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 2;
            this.m_btnCancel.Text = "&Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_btnNext
            // 
            this.m_btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnNext.Location = new System.Drawing.Point(190, 322);
            this.m_btnNext.Name = "m_btnNext";
            this.m_btnNext.Size = new System.Drawing.Size(75, 23);
            this.m_btnNext.TabIndex = 1;
            this.m_btnNext.Text = "U&pdate";
            this.m_btnNext.UseVisualStyleBackColor = true;
            this.m_btnNext.Click += new System.EventHandler(this.m_btnNext_Click);
            // 
            // m_btnBack
            // 
            this.m_btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnBack.Location = new System.Drawing.Point(115, 322);
            this.m_btnBack.Name = "m_btnBack";
            this.m_btnBack.Size = new System.Drawing.Size(75, 23);
            this.m_btnBack.TabIndex = 4;
            this.m_btnBack.Text = "< &Back";
            this.m_btnBack.UseVisualStyleBackColor = true;
            this.m_btnBack.Click += new System.EventHandler(this.m_btnBack_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.panel1);
            this.groupBox3.Controls.Add(this.m_lblMsg);
            this.groupBox3.Controls.Add(this.m_txtMessage);
            this.groupBox3.ForeColor = System.Drawing.Color.Black;
            this.groupBox3.Location = new System.Drawing.Point(12, 109);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(447, 207);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Status";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_prgBarStatus);
            this.panel1.Controls.Add(this.m_lblStatus);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 181);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(441, 23);
            this.panel1.TabIndex = 5;
            // 
            // m_prgBarStatus
            // 
            this.m_prgBarStatus.Location = new System.Drawing.Point(135, 0);
            this.m_prgBarStatus.Name = "m_prgBarStatus";
            this.m_prgBarStatus.Size = new System.Drawing.Size(289, 20);
            this.m_prgBarStatus.TabIndex = 1;
            this.m_prgBarStatus.Visible = false;
            // 
            // m_lblStatus
            // 
            this.m_lblStatus.AutoSize = true;
            this.m_lblStatus.Location = new System.Drawing.Point(3, 3);
            this.m_lblStatus.Name = "m_lblStatus";
            this.m_lblStatus.Size = new System.Drawing.Size(37, 13);
            this.m_lblStatus.TabIndex = 0;
            this.m_lblStatus.Text = "Status";
            this.m_lblStatus.Visible = false;
            // 
            // m_lblMsg
            // 
            this.m_lblMsg.AutoSize = true;
            this.m_lblMsg.Location = new System.Drawing.Point(26, 28);
            this.m_lblMsg.Name = "m_lblMsg";
            this.m_lblMsg.Size = new System.Drawing.Size(53, 13);
            this.m_lblMsg.TabIndex = 4;
            this.m_lblMsg.Text = "Message:";
            // 
            // m_txtMessage
            // 
            this.m_txtMessage.Location = new System.Drawing.Point(23, 50);
            this.m_txtMessage.Multiline = true;
            this.m_txtMessage.Name = "m_txtMessage";
            this.m_txtMessage.ReadOnly = true;
            this.m_txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_txtMessage.Size = new System.Drawing.Size(388, 125);
            this.m_txtMessage.TabIndex = 0;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // CommunicationForm
            // 
            this.AcceptButton = this.m_btnNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(472, 353);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnNext);
            this.Controls.Add(this.m_btnBack);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "CommunicationForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Firmware Update Utility - Instrument Detection And Update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CommunicationForm_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }

}
