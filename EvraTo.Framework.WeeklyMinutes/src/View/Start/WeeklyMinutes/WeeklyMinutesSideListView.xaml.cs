/*
 * Code-behind for the weekly minutes side list view. It only loads its XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WeeklyMinutes.View.Start.WeeklyMinutes
{
    /// <summary>
    /// Interaction logic for WeeklyMinutesSideListView.xaml
    /// </summary>
    public partial class WeeklyMinutesSideListView : UserControl
    {
        public WeeklyMinutesSideListView()
        {
            InitializeComponent();
        }
    }
}
