using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.AdvancedNotification
{
    /// <summary>
    /// Interaction logic for AddAdvanceNotificationView.xaml
    /// </summary>
    public partial class AddAdvanceNotificationView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AddAdvanceNotificationView" /> class.
        /// </summary>
        public AddAdvanceNotificationView()
        {
            // Creates the empty tab control and the Print, Save and Cancel buttons. The tabs are
            // added from elsewhere.
            InitializeComponent();
        }

        #endregion
    }
}
