using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SeempPlanning
{
    /// <summary>
    /// Interaction logic for SeempPlanningGeneralTabView.xaml
    /// </summary>
    public partial class SeempPlanningGeneralTabView : UserControl
    {
        /// <summary>
        /// Seemp Planning General Tab View
        /// </summary>
        public SeempPlanningGeneralTabView()
        {
            // Builds the three detail columns and the owner and company groups from XAML, so every
            // named label and text box is null until this call returns.
            InitializeComponent();
        }
    }
}
