using System.Windows.Forms;
namespace FenmeLia
{
    public partial class frmDeviceConfig : Form
    {
        internal void SetComInfo(Common.Com[] com) { }
    }
}
