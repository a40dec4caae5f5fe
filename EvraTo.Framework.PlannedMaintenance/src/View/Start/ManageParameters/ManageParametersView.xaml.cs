/*
 * Code-behind for a WPF user control that holds no logic beyond loading its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ManageParameters
{
    public partial class ManageParametersView : UserControl
    {
        public ManageParametersView()
        {
            // Builds the element tree from the XAML markup; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
