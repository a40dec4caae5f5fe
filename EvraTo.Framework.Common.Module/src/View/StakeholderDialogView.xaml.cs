/*
 * Constructs the control by loading its XAML; no properties, handlers or fields are defined in
 * code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for StakeholderDialogView.xaml
    /// </summary>
    public partial class StakeholderDialogView : UserControl
    {
        public StakeholderDialogView()
        {
            InitializeComponent();
        }
    }
}
