/*
 * A WPF user control whose layout comes wholly from its XAML; the code adds no behavior of its
 * own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder
{
    /// <summary>
    /// Interaction logic for DescriptionSubTabView.xaml
    /// </summary>
    public partial class DescriptionSubTabView : UserControl
    {
        #region Constructor

        public DescriptionSubTabView()
        {
            // Loads the markup into this control; without this call it renders empty.
            InitializeComponent();
        }

        #endregion
    }
}
