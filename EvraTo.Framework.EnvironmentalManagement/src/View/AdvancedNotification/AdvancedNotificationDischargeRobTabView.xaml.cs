using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.AdvancedNotification
{
    /// <summary>
    /// Interaction logic for AdvancedNotificationDischargeRobTabView.xaml
    /// </summary>
    public partial class AdvancedNotificationDischargeRobTabView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedNotificationDischargeRobTabView" /> class.
        /// </summary>
        public AdvancedNotificationDischargeRobTabView()
        {
            // Creates the Discharge and ROB grids together with their total footers. Any values
            // shown there come from outside this class.
            InitializeComponent();
        }

        #endregion
    }
}
