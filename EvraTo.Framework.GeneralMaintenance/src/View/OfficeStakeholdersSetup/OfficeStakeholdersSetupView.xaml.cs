/*
 * Code-behind for a WPF UserControl; all content comes from XAML, loaded when the constructor
 * calls InitializeComponent on creation.
 */
namespace EvraTo.Framework.GeneralMaintenance.View.OfficeStakeholdersSetup
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for OfficeStakeholdersSetupView.xaml
    /// </summary>
    public partial class OfficeStakeholdersSetupView : UserControl
    {
        public OfficeStakeholdersSetupView()
        {
            this.InitializeComponent();
        }
    }
}
