using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Orders
{
    /// <summary>
    /// Interaction logic for CloseOrderLinesTabView.xaml.
    /// </summary>
    public partial class CloseOrderLinesTabView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CloseOrderLinesTabView" /> class.
        /// </summary>
        public CloseOrderLinesTabView()
        {
            // Builds the order line grid, filter radio buttons and extra column picker from the
            // XAML. Their fields stay null until this returns.
            this.InitializeComponent();
        }

        #endregion
    }
}
