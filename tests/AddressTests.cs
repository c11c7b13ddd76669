/*
 * Checks the address fields of the instrument page by raising their key, text and validation
 * events directly, then reading back text, focus, error marks and enabled state.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FirmUpdate.Tests
{
    public class AddressTests : Wizard
    {
        /// <summary>
        /// Invokes the control's protected OnKeyDown or OnValidating through reflection, so the
        /// page's own handlers run without real keyboard input.
        /// </summary>
        private static void Raise(Control ctl, string strOnEvent, System.EventArgs e)
        {
            typeof(Control).GetMethod(strOnEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ctl, new object[] { e });
        }

        /// <summary>
        /// True when the page's KeyDown handler rejected the key by setting SuppressKeyPress.
        /// </summary>
        private static bool KeySuppressed(TextBox txtField, Keys key)
        {
            KeyEventArgs e = new KeyEventArgs(key);
            Raise(txtField, "OnKeyDown", e);
            return e.SuppressKeyPress;
        }

        [Fact]
        public void AddressFieldsFollowTheirRules()
        {
            Form frmComm = Start(UpdFile("ABC100A,2.05"));
            TextBox txtIP1 = Find<TextBox>(frmComm, "m_txtIPAdd1");
            TextBox txtIP2 = Find<TextBox>(frmComm, "m_txtIPAdd2");
            TextBox txtHostname = Find<TextBox>(frmComm, "m_txtHostname");

            //digits only
            Assert.False(KeySuppressed(txtIP1, Keys.D7));
            Assert.False(KeySuppressed(txtIP1, Keys.NumPad7));
            Assert.True(KeySuppressed(txtIP1, Keys.A));

            //'.' moves to the next field
            txtIP1.Text = "10";
            // The result is ignored: the period must neither enter the text nor leave focus in the
            // first field.
            KeySuppressed(txtIP1, Keys.OemPeriod);
            Assert.Equal("10", txtIP1.Text);
            Assert.True(txtIP2.Focused);

            //three digits move to the next field, leading zeros dropped
            txtIP2.Text = "010";
            // Assigning Text alone fires the page's text handling, which strips the leading zero
            // and advances after three digits.
            Assert.Equal("10", txtIP2.Text);
            Assert.True(Find<TextBox>(frmComm, "m_txtIPAdd3").Focused);

            //a value above 255 is marked
            ErrorProvider errProvider = (ErrorProvider)frmComm.GetType().GetField("errorProvider1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frmComm);
            // 256 is one past the octet range; the error mark appears on validation, and 255
            // clears it.
            txtIP1.Text = "256";
            Raise(txtIP1, "OnValidating", new CancelEventArgs());
            Assert.NotEqual("", errProvider.GetError(txtIP1));
            txtIP1.Text = "255";
            Raise(txtIP1, "OnValidating", new CancelEventArgs());
            Assert.Equal("", errProvider.GetError(txtIP1));

            //the radio buttons switch between the IP fields and the hostname
            Assert.True(txtIP1.Enabled && !txtHostname.Enabled);
            // Setting Checked raises the radio buttons' change handlers, which disable the IP
            // fields and enable the hostname box.
            Find<RadioButton>(frmComm, "m_rbtn2").Checked = true;
            Assert.True(!txtIP1.Enabled && !txtIP2.Enabled && txtHostname.Enabled);
            Find<RadioButton>(frmComm, "m_rbtn1").Checked = true;
            Assert.True(txtIP1.Enabled && !txtHostname.Enabled);
        }
    }
}
