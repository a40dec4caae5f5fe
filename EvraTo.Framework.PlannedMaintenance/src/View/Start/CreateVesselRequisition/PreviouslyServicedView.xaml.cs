/*
 * Code-behind for a WPF user control defined in XAML; its constructor only loads the markup.
 */
#region Using Directives

using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for PreviouslyServicedView.xaml
    /// </summary>
    public partial class PreviouslyServicedView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public PreviouslyServicedView()
        {
            // Loads the XAML-defined content, so it must run before anything uses the control's
            // named elements.
            InitializeComponent();
        }

        #endregion
    }
}
