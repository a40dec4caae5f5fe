using System.Windows;
using Telerik.Windows.Controls;
using UserControl = System.Windows.Controls.UserControl;

namespace EvraTo.Framework.CrewHOB.View.Start.HOBSystemMaintainer
{
    /// <summary>
    /// Interaction logic for HOBSystemMaintainerStartItemsView.xaml
    /// </summary>
    public partial class HOBSystemMaintainerStartItemsView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="HOBSystemMaintainerStartItemsView"/> class.
        /// </summary>
        public HOBSystemMaintainerStartItemsView()
        {
            // Creates the office filter, search box and group list from XAML, so the named fields
            // stay null until this call returns.
            InitializeComponent();
        }
        #endregion
    }
}
