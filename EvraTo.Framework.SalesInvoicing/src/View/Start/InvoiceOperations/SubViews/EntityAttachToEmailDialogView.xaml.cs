/*
 * WPF user control code-behind that only loads its XAML-defined content when constructed.
 */
using System.Windows.Controls;
namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Interaction logic for EntityAttachToEmailDialogView.xaml
    /// </summary>
    public partial class EntityAttachToEmailDialogView : UserControl
    {
        /// <summary>
        /// A parameterless constructor lets the control be created from XAML.
        /// </summary>
        public EntityAttachToEmailDialogView()
        {
            InitializeComponent();
        }
    }
}
