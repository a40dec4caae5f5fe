/*
 * Code-behind for a WPF UserControl whose constructor only loads the layout declared in its
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView.NonCBMJobs
{
    /// <summary>
    /// Interaction logic for AddThirdPartyDetailsDialogView.xaml
    /// </summary>
    public partial class AddThirdPartyDetailsDialogView : UserControl
    {
        public AddThirdPartyDetailsDialogView()
        {
            // Any further constructor code belongs after this call.
            InitializeComponent();
        }
    }
}
