/*
 * Code-behind for a WPF user control; this part of the class only loads the control's XAML markup
 * in its constructor, so layout and bindings live in the markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Resource;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Management {
    /// <summary>
    /// Interaction logic for ManagementResponsibilityDetailsView.xaml
    /// </summary>
    public partial class ManagementResponsibilityDetailsView : UserControl {

        #region "Constructor"
        /// <summary>
        /// Default constructor
        /// </summary>
        public ManagementResponsibilityDetailsView() {
            // This must run before any named element from the markup is used, since those fields
            // are assigned by this call.
            InitializeComponent();
        }
        #endregion
    }
}
