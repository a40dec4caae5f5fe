/*
 * Code-behind for a WPF user control that adds no logic beyond loading its XAML-declared layout.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.SeafarerRecoveries
{
    public partial class SaveSeafarerRecoverySummaryDialogView : UserControl
    {
        public SaveSeafarerRecoverySummaryDialogView()
        {
            // Builds the controls declared in the paired XAML; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
