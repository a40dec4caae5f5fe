/*
 * Code-behind for a WPF user control whose whole layout comes from its paired XAML.
 */
#region Namespace

using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView.CBMJobs
{
    /// <summary>
    /// Interaction logic for LubeOilDetailsView.xaml
    /// </summary>
    public partial class LubeOilDetailsView : UserControl
    {
        public LubeOilDetailsView()
        {
            // Loads the XAML markup; without this call the control renders empty.
            InitializeComponent();
        }
    }
}
