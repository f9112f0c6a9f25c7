using System.ComponentModel;
using System.Windows.Forms;

namespace FenmeLia.CustomControlLibrary
{
    partial class CustomTextBox
    {
        private IContainer components;
        #region コンポーネント デザイナで生成されたコード
        /// <summary> 
        /// 必要なメソッド、サポート メソッド、プロパティなどのコードを生成します.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
