/*
 * Code-behind for a user control whose content comes entirely from its XAML markup; the class adds
 * no logic of its own.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.View.Start.MobilisationOverview.MobilisationOverviewSubTabs
{
    /// <summary>
    /// Interaction logic for MobilisationOverviewStatisticsView.xaml
    /// </summary>
    public partial class MobilisationOverviewStatisticsView : UserControl
    {
        public MobilisationOverviewStatisticsView()
        {
            // Builds the markup-defined content; without this call the control stays empty.
            InitializeComponent();
        }
    }
}
