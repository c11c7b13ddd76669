using System.Windows.Forms;

namespace FirmUpdate
{
    //Delegates used by the update thread to reach the controls of CommunicationForm
    public delegate void delUpdateCommForm(Control oCtrl, object val, object property);
    public delegate void delDisableControl(bool IsDisable);
    public delegate void delReset();
}
