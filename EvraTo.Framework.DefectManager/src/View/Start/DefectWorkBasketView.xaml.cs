using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start
{
    /// <summary>
    /// Defect work basket view
    /// </summary>
    public partial class DefectWorkBasketView : UserControl
    {
        /// <summary>
        /// Defect work basket view constructor
        /// </summary>
        public DefectWorkBasketView()
        {
            // Loads the XAML layout; the named ribbon, toolbar and grid elements stay null until
            // this runs.
            InitializeComponent();
        }
    }
}
