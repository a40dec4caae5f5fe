/*
 * Code-behind for a WPF UserControl; construction runs InitializeComponent, building the element
 * tree declared in the matching XAML file.
 */
namespace EvraTo.Framework.GeneralMaintenance.View.OfficeStakeholdersSetup
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AddStakeholdersDetailsTabView.xaml
    /// </summary>
    public partial class AddStakeholdersDetailsTabView : UserControl
    {
        public AddStakeholdersDetailsTabView()
        {
            this.InitializeComponent();
        }
    }
}
