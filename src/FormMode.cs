using System.Windows.Forms;
namespace FenmeLia
{
    public partial class FormMode : Form
    {
        internal void SetComInfo(Common.Com[] com) { }
    }
}
