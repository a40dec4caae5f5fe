using System.Windows.Controls;

namespace EvraTo.Framework.CrewHOB.View.Start.HOBSystemMaintainer
{
    /// <summary>
    /// Interaction logic for AddEditHOBGroupDialogView.xaml
    /// </summary>
    public partial class AddEditHOBGroupDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the AddEditHOBGroupDialogView class.
        /// </summary>
        public AddEditHOBGroupDialogView()
        {
            // XAML bindings resolve against the DataContext that registration pairs with
            // AddEditHOBGroupDialogViewModel.
            this.InitializeComponent();
        }
    }
}
