using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.WageScaleMaintainer
{
    /// <summary>
    /// Interaction logic for CopyWageScaleMaintainerDialogView.xaml
    /// </summary>
    public partial class CopyWageScaleMaintainerDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of CopyWageScaleMaintainerDialogView class.
        /// </summary>
        public CopyWageScaleMaintainerDialogView()
        {
            // InitializeComponent loads and connects the elements declared in the XAML markup;
            // until it runs, named elements and bindings from the markup are absent.
            this.InitializeComponent();
        }
    }
}
