/*
 * Code-behind for a WPF user control that, in this part of the class, does nothing beyond loading
 * its XAML markup when constructed.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Management {
    /// <summary>
    /// Interaction logic for ManagementServiceAndResponsibilitiesDetailsView.xaml
    /// </summary>
    public partial class ManagementServiceAndResponsibilitiesDetailsView : UserControl {

        #region "Constructor"
        /// <summary>
        /// Default constructor
        /// </summary>
        public ManagementServiceAndResponsibilitiesDetailsView() {
            // Parses the markup and connects its named elements; skipping it leaves the control
            // blank.
            InitializeComponent();
        }
        #endregion

    }
}
