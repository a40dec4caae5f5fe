/*
 * Code-behind for a WPF user control whose constructor builds the control from its XAML markup;
 * this part of the class adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Resource;
using EvraTo.Framework.Resource.Tools;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Management {
    /// <summary>
    /// Interaction logic for ManagementGeneralDetailsView.xaml
    /// </summary>
    public partial class ManagementGeneralDetailsView : UserControl {

        #region "Constructor"
        /// <summary>
        /// Default constructor
        /// </summary>
        public ManagementGeneralDetailsView() {
            // Loads the visual tree defined in the XAML; without this call the control stays
            // empty.
            InitializeComponent();
        }
        #endregion

    }
}
