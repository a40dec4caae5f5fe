/*
 * Minimal code-behind for a WPF user control whose entire content is declared in the matching XAML
 * file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.EntityInvoiceDetails
{
    /// <summary>
    /// Interaction logic for EntityRecoveryLinesDialogView.xaml
    /// </summary>
    public partial class EntityRecoveryLinesDialogView : UserControl
    {
        public EntityRecoveryLinesDialogView()
        {
            // Instantiates the markup-defined elements; nothing else happens at construction.
            InitializeComponent();
        }
    }
}
