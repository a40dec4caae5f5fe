/*
 * Code-behind for a user control whose constructor only loads the layout defined in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CommonMapSpare
{
    /// <summary>
    /// Interaction logic for CommonMapSpareView.xaml
    /// </summary>
    public partial class CommonMapSpareView : UserControl
    {
        public CommonMapSpareView() : base()
        {
            this.InitializeComponent();
        }
    }
}
