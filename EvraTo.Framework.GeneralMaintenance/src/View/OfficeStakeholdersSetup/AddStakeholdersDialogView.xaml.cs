/*
 * WPF UserControl code-behind with no logic of its own; the constructor loads the paired XAML
 * markup via InitializeComponent.
 */
namespace EvraTo.Framework.GeneralMaintenance.View.OfficeStakeholdersSetup
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AddStakeholdersDialogView.xaml
    /// </summary>
    public partial class AddStakeholdersDialogView : UserControl
    {
        public AddStakeholdersDialogView()
        {
            this.InitializeComponent();
        }
    }
}
