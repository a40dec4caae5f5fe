/*
 * Code-behind for a WPF user control, whose constructor only loads the paired XAML that defines
 * all of its content and bindings.
 */
#region [***  Using Directives  ***]
using System.Windows.Controls;
#endregion [***  Using Directives  ***]

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ComponentCounter
{
    public partial class ComponentCounterSideListFilterView : UserControl
    {
        #region [***  Constructor  ***]

        public ComponentCounterSideListFilterView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
