/*
 * Thin code-behind: the control's content is defined by its XAML, loaded in the constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for BankDetailDialogView.xaml
    /// </summary>
    public partial class BankDetailDialogView : UserControl
    {
        public BankDetailDialogView()
        {
            InitializeComponent();
        }
    }
}
