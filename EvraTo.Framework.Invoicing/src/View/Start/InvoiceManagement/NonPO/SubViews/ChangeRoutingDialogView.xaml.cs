using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.NonPO.SubViews
{
    /// <summary>
    /// Interaction logic for ChangeRoutingDialogView.xaml
    /// </summary>
    public partial class ChangeRoutingDialogView : UserControl
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeRoutingDialogView"/> class.
        /// </summary>
        public ChangeRoutingDialogView()
        {
            // Creates the department combo box and the Select and Cancel buttons from the XAML;
            // none of them exist before this runs.
            InitializeComponent();
        }
        #endregion
    }
}
