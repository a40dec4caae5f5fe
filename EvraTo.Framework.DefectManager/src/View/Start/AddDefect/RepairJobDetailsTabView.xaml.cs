/*
 * WPF code-behind for a user control whose constructor only loads the markup-defined layout,
 * adding no behaviour of its own.
 */
using Newtonsoft.Json;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Navigation;
using EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect;
using EvraTo.Framework.Resource.Controls;
using System.Timers;
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    /// <summary>
    /// Interaction logic for RepairJobDetailsTabView.xaml
    /// </summary>
    public partial class RepairJobDetailsTabView : UserControl
    {
        public RepairJobDetailsTabView()
        {
            // The XAML-generated InitializeComponent builds the visual tree; named elements stay
            // unset until it has run.
            InitializeComponent();
        }
    }
}
