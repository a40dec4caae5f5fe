/*
 * Code-behind for a WPF user control with no logic of its own: the constructor only loads the
 * layout defined in the control's markup.
 */
using System.Windows;
using System.Windows.Controls;
using Unity;
using Telerik.Windows.Controls.Chart;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.View.EntityNavigationTree;
using EvraTo.Framework.Resource.Resources.Finance;

namespace EvraTo.Framework.Dashboard.EntityFinance.View
{
    /// <summary>
    /// Interaction logic for StartView.xaml
    /// View class for Dashboard Entity
    /// </summary>
    public partial class StartView : UserControl
    {
        #region Constructor
        public StartView()
        {
            // This loads the compiled XAML, so any element named in the markup is null until this
            // call returns.
            InitializeComponent();
        }
        #endregion
    }
}
