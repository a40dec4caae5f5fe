/*
 * Code-behind for a dialog's content, a UserControl that only loads its XAML layout when created.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for SearchComponentDialogView.xaml
    /// </summary>
    public partial class SearchComponentDialogView : UserControl
    {
        public SearchComponentDialogView()
        {
            // Builds and connects the elements declared in the markup.
            this.InitializeComponent();
        }
    }

}
