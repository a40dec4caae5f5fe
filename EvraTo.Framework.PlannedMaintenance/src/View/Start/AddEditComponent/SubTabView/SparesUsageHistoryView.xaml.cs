/*
 * WPF user control with no code-behind logic; the constructor just instantiates the visual content
 * described in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ViewModelBase = GalaSoft.MvvmLight.ViewModelBase;
using Unity;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView
{
    public partial class SparesUsageHistoryView : UserControl
    {
        public SparesUsageHistoryView()
        {
            // Parses the associated markup and wires up named elements, creating the declared grid
            // and child controls.
            InitializeComponent();
        }
    }
}
