using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.InspectionComponent
{
    /// <summary>
    /// Interaction logic for AddEditAgreedScaleDialogView.xaml
    /// </summary>
    public partial class AddEditAgreedScaleDialogView : UserControl
    {        
        #region Constructor

        #region AddEditAgreedScaleDialogView
        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditAgreedScaleDialogView"/> class.
        /// </summary>
        public AddEditAgreedScaleDialogView()
        {
            // Loads the busy indicator, inputs and section tree from the XAML. These handlers are
            // not attached in the XAML, so nothing calls them unless code elsewhere subscribes
            // them to a button's Click event, and adding such a subscription must happen after
            // this call, when the named controls exist.
            InitializeComponent();

        }        
        #endregion AddEditAgreedScaleDialogView
        #endregion Constructor

        #region Event Handlers

        #region ButtonRatingBelowAverage_Click
        /// <summary>
        /// Handles the Click event of the ButtonRatingBelowAverage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ButtonRatingBelowAverage_Click(object sender, RoutedEventArgs e)
        {

        }
        #endregion ButtonRatingBelowAverage_Click

        #region ButtonClearFilters_Click
        /// <summary>        
        /// Handles Click event of ButtonClearFilters.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ButtonClearFilters_Click(object sender, RoutedEventArgs e)
        {
           
        }
        #endregion
        #endregion Event Handlers
    }
}
