/*
 * A partial WPF user control whose look and behaviour come wholly from its XAML markup, while the
 * code-behind only builds it.
 */
#region [***  Using Directives  ***]
using System.Windows.Controls;
#endregion [***  Using Directives  ***]

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ComponentCounter
{
    public partial class ComponentCounterEditView : UserControl
    {
        #region [***  Constructor  ***]

        public ComponentCounterEditView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
