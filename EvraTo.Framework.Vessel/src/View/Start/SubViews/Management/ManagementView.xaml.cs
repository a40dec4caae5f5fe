using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Translation;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Management
{
    /// <summary>
    /// Interaction logic for ManagementView.xaml
    /// </summary>
    public partial class ManagementView : UserControl  
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ManagementView" /> class.
        /// </summary>
        public ManagementView()
        {
            // InitializeComponent creates the management list, the details section list and the
            // ContentControl that hosts the selected section. Named fields stay null until this
            // call completes.
            InitializeComponent();
        }
        #endregion
    }
}
