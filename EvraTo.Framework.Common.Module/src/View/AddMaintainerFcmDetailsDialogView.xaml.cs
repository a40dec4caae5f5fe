/*
 * User control defined in XAML; the constructor merely loads that markup and holds no handlers.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for AddMaintainerFcmDetailsDialogView.xaml
    /// </summary>
    public partial class AddMaintainerFcmDetailsDialogView : UserControl
    {
        public AddMaintainerFcmDetailsDialogView()
        {
            InitializeComponent();
        }
    }
}
