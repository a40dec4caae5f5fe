/*
 * Code-behind whose only job is to build the layout declared in its XAML when the view is
 * constructed; it keeps no state and handles no events.
 */
using Telerik.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.MapLegalEntity
{
    /// <summary>
    /// Interaction logic for AddEditMapLegalEntityDialogView.xaml 
    /// </summary>
    public partial class AddEditMapLegalEntityDialogView
    {
        #region CONSTRUCTORS...
        /// <summary>
        /// Constructor
        /// </summary>
        public AddEditMapLegalEntityDialogView()
        {
            // Loads the markup and connects named elements to fields, so any code added here must
            // come after this call.
            InitializeComponent();
        }
        #endregion
    }
}
