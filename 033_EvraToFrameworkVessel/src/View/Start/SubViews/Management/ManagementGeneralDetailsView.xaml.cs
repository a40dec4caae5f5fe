using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Resource;
using EvraTo.Framework.Resource.Tools;
using EvraTo.Framework.Vessel.ViewModel.ManagementViewModel;
using EvraTo.Framework.Vessel.ViewModel.Start.SubViewModelPage.Management.ManagementGeneralDetailsViewModel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.MethodsHelper;
using EvraTo.Framework.Vessel.ViewModel.Start.SubViewModelPage.Management;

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
            // InitializeComponent builds the XAML tree and assigns the named fields, so any code
            // that touches GroupBoxManagementDetails or the owner callouts must run after this
            // call, never before it.
            InitializeComponent();
        }
        #endregion

    }
}
