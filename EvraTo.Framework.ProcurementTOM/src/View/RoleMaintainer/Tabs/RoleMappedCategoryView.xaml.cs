using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.ProcurementTOM.View.RoleMaintainer.Tabs
{
    /// <summary>
    /// Interaction logic for RoleMappedCategoryView.xaml
    /// </summary>
    public partial class RoleMappedCategoryView : UserControl
    {
        /// <summary>
        /// Public constructor of the class
        /// </summary>
        public RoleMappedCategoryView()
        {
            // Must run before touching the busy indicator, toolbar or grid fields, because they
            // are assigned only while the markup loads.
            InitializeComponent();
        }
    }
}
