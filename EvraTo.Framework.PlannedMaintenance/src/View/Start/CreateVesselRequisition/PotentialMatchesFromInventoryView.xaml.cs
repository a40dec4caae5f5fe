/*
 * Code-behind for a WPF user control whose layout and bindings live in its XAML markup; this class
 * only loads that markup when it is constructed.
 */
#region Using Directives

using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for PotentialMatchesFromInventoryView.xaml
    /// </summary>
    public partial class PotentialMatchesFromInventoryView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public PotentialMatchesFromInventoryView()
        {
            // Builds the element tree from the XAML; named elements are unset until this has run.
            InitializeComponent();
        }

        #endregion
    }
}
