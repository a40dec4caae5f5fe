using System.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.EnvironmentalManagement.View.AdvancedNotification
{
    /// <summary>
    /// Interaction logic for AdvancedNotificationDetailTabView.xaml
    /// </summary>
    public partial class AdvancedNotificationDetailTabView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedNotificationDetailTabView" /> class.
        /// </summary>
        public AdvancedNotificationDetailTabView()
        {
            // Creates the port, agency, date and discharge-port fields, which carry no code-behind
            // handlers here.
            InitializeComponent();
        }
        #endregion
    }
}
