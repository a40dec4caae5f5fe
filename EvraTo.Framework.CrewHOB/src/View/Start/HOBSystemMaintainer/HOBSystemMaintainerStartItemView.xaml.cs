using System.Windows;
using Telerik.Windows.Controls;
using UserControl = System.Windows.Controls.UserControl;

namespace EvraTo.Framework.CrewHOB.View.Start.HOBSystemMaintainer
{
    /// <summary>
    /// Interaction logic for HOBSystemMaintainerStartItemView.xaml
    /// </summary>
    public partial class HOBSystemMaintainerStartItemView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="HOBSystemMaintainerStartItemView"/> class.
        /// </summary>
        public HOBSystemMaintainerStartItemView()
        {
            // Loads the group tab and the save and cancel buttons from XAML; named elements such
            // as the team callout can be used only after this call.
            InitializeComponent();
        }
        #endregion
    }
}
