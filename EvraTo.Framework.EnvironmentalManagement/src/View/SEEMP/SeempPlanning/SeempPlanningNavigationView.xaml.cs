using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SeempPlanning
{
    /// <summary>
    /// Interaction logic for SeempPlanningNavigationView.xaml
    /// </summary>
    public partial class SeempPlanningNavigationView : UserControl
    {
        /// <summary>
        /// Seemp Planning Navigation View
        /// </summary>
        public SeempPlanningNavigationView()
        {
            // Creates the ribbon, tab control, header presenter and Save/Cancel buttons from XAML.
            // Any code that reaches those named fields, or hooks their events, must run after this
            // call.
            InitializeComponent();
        }
    }
}
