/*
 * Code-behind for the weekly minutes detail view. It only loads its XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WeeklyMinutes.View.Start.WeeklyMinutes
{
    /// <summary>
    /// Interaction logic for WeeklyMinutesDetailView.xaml
    /// </summary>
    public partial class WeeklyMinutesDetailView : UserControl
    {
        public WeeklyMinutesDetailView()
        {
            InitializeComponent();
        }
    }
}
