using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.AddSEEMP {
    /// <summary>
    /// Interaction logic for GetVoyageNavigationView.xaml  
    /// </summary>
    public partial class GetVoyageNavigationView : UserControl {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the  <see cref="GetVoyageNavigationView" /> class.
        /// </summary>
        public GetVoyageNavigationView() {
            // Builds the voyage grid from XAML; the numeric columns and their wrapped headers
            // exist only after this call returns.
            InitializeComponent();
        }
        #endregion  
    }
}
