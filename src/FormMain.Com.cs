/*
 * Holds a static array of five Com slots shared across FormMain instances.
 */
using System.Windows.Forms;
using FenmeLia.Common;

namespace FenmeLia
{
    public partial class FormMain : Form
    {
        private static Com[] m_Com = new Com[Const.COM_MAX];
    }
}
