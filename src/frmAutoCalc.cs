using System.Windows.Forms;
namespace FenmeLia
{
    public partial class frmAutoCalc : Form
    {
        public frmAutoCalc(SettingElse owner) { }
    }
}
