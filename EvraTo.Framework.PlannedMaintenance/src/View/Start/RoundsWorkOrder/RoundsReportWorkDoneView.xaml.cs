/*
 * Code-behind for a WPF user control that, when constructed, only builds its element tree from its
 * XAML markup and adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RoundsWorkOrder
{
    /// <summary>
    /// Interaction logic for RoundsReportWorkDoneView.xaml
    /// </summary>
    public partial class RoundsReportWorkDoneView : UserControl
    {
        public RoundsReportWorkDoneView()
        {
            // Creates the elements declared in the XAML.
            InitializeComponent();
        }
    }
}
