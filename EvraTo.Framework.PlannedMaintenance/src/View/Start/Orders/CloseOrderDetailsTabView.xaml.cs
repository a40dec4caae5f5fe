using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Orders
{
    /// <summary>
    /// Interaction logic for CloseOrderDetailsTabView.xaml.
    /// </summary>
    public partial class CloseOrderDetailsTabView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CloseOrderDetailsTabView" /> class.
        /// </summary>
        public CloseOrderDetailsTabView()
        {
            // Creates the feedback list, receipt notes and attachment grid from the XAML. Code
            // using these named controls must follow this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
