/*
 * Code-behind for a WPF user control that adds no logic beyond building itself.
 */
#region [***  Using Directives  ***]
using System.Windows.Controls;
#endregion [***  Using Directives  ***]

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ComponentCounter
{
    public partial class ComponentCounterDetailsView : UserControl
    {
        #region [***  Constructor  ***]

        public ComponentCounterDetailsView()
        {
            // Loads the content defined in the paired XAML, and fields for named elements stay
            // null until this returns.
            InitializeComponent();
        }

        #endregion
    }
}
