using System.ComponentModel.Design;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using EvraToStyle = EvraTo.Framework.Resource.Styles;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Automation.Peers;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddEditManagement
{
    /// <summary>
    /// Interaction logic for VesselManagementDetailView.xaml
    /// </summary>
    public partial class VesselManagementDetailView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the VesselManagementDetailView class.
        /// </summary>
        public VesselManagementDetailView()
        {
            // InitializeComponent loads the XAML markup and creates the named elements. It must
            // run first, because any code added to this constructor that touches those elements
            // would find them null if it ran before this call.
            InitializeComponent();
        }

        #endregion
    }
}
