using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Management {
    /// <summary>
    /// Interaction logic for ManagementPurchasingProfileDetailsView.xaml
    /// </summary>
    public partial class ManagementPurchasingProfileDetailsView : UserControl {

        #region "Constructor"
        /// <summary>
        /// Default constructor
        /// </summary>
        public ManagementPurchasingProfileDetailsView() {
            // InitializeComponent loads the split-order, opex and home port controls from XAML;
            // named elements stay null until it returns.
            InitializeComponent();
        }
        #endregion

    }
}
