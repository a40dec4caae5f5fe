using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent
{
    /// <summary>
    /// Defines Edit Component Code Dialog view
    /// </summary>
    public partial class EditComponentCodeDialogView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EditComponentCodeDialogView"/> class.
        /// </summary>
        public EditComponentCodeDialogView()
        {
            // Loads the named header, grid and button elements from the markup; they exist only
            // after this call.
            this.InitializeComponent();
        }
        #endregion
    }
}
