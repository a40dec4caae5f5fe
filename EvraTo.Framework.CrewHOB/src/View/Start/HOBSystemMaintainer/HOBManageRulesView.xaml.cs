using System.Windows;
using Telerik.Windows.Controls;
using UserControl = System.Windows.Controls.UserControl;

namespace EvraTo.Framework.CrewHOB.View.Start.HOBSystemMaintainer
{
    /// <summary>
    /// Interaction logic for HOBManageRulesView.xaml
    /// </summary>
    public partial class HOBManageRulesView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="HOBManageRulesView"/> class.
        /// </summary>
        public HOBManageRulesView()
        {
            // Builds the rules grid, toolbar and cancel button from XAML; any code touching those
            // named elements must come after this call.
            InitializeComponent();
        }
        #endregion
    }
}
