using System.Windows.Controls;
using EvraTo.Framework.ProcurementTOM.ViewModel.TypeMaintainer.AddEditType;

namespace EvraTo.Framework.ProcurementTOM.View.TypeMaintainer.AddEditType
{
    /// <summary>
    /// Interaction logic for the AddEditTypeView.XAML.
    /// </summary>
    public partial class AddEditTypeView : UserControl
    {
        /// <summary>
        /// Initialize the AddEditTypeView.
        /// </summary>
        public AddEditTypeView()
        {
            // Builds the name box, status check box and Save/Cancel buttons from XAML. Named
            // elements stay null until this returns.
            this.InitializeComponent();
        }
    }
}
