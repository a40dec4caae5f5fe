using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Reports
{
    /// <summary>
    /// Interaction logic for ManageActionsDialogView.xaml
    /// </summary>
    public partial class ManageActionsDialogView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="ManageActionsDialogView"/> class.
        /// </summary>
        public ManageActionsDialogView()
        {
            // Building the XAML here creates the busy indicator, toolbar, actions grid and linking
            // lists that the rest of the dialog refers to by name.
            this.InitializeComponent();
        }

        #endregion
    }
}
