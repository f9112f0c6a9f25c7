using System.Windows.Forms;
namespace FenmeLia
{
    public partial class Picture : Form
    {
    }
}
