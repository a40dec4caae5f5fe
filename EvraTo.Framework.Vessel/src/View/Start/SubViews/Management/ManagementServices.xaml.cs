using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Management
{
    /// <summary>
    /// Interaction logic for ManagementServices.xaml
    /// </summary>
    public partial class ManagementServices : UserControl
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ManagementServices"/> class.
        /// </summary>
        public ManagementServices()
        {
            // InitializeComponent creates the available and mapped service grids. Their named
            // fields are only assigned once this call has run.
            InitializeComponent();
        }
        #endregion
    }
}
