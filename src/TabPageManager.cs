/*
 * Hides and shows tab pages of a TabControl. It records every page present at construction, in
 * order, and rebuilds the control's page list from that record whenever a page's visibility
 * changes.
 */
using System.Windows.Forms;

namespace FenmeLia
{
    class TabPageManager
    {
        class TabPageInfo
        {
            public TabPage TabPage;
            public bool Visible;
            public TabPageInfo(TabPage page, bool v)
            {
                TabPage = page;
                Visible = v;
            }
        }
        /// <summary>
        /// Fixed at construction; pages added to the control later are not tracked and are removed
        /// on the next rebuild.
        /// </summary>
        TabPageInfo[] _tabPageInfos;
        TabControl _tabControl;
        public TabPageManager(TabControl crl)
        {
            _tabControl = crl;
            _tabPageInfos = new TabPageInfo[_tabControl.TabPages.Count];
            for (int i = 0; i < _tabControl.TabPages.Count; i++)
                _tabPageInfos[i] = new TabPageInfo(_tabControl.TabPages[i], true);
        }
        /// <summary>
        /// The index refers to the recorded order, not the current visible position. Hiding index 1
        /// of A, B, C leaves A, C, and showing it again restores A, B, C.
        /// </summary>
        public void ChangeTabPageVisible(int index, bool v)
        {
            if (_tabPageInfos[index].Visible == v) // no change
                return;

            _tabPageInfos[index].Visible = v;
            _tabControl.SuspendLayout();
            _tabControl.TabPages.Clear();
            for (int i = 0; i < _tabPageInfos.Length; i++)
                if (_tabPageInfos[i].Visible)
                    _tabControl.TabPages.Add(_tabPageInfos[i].TabPage);
            _tabControl.ResumeLayout();
        }
    }
}
