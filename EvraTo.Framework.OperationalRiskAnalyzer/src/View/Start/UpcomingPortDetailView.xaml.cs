/*
 * Code-behind for a user control whose constructor only loads its XAML markup through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.OperationalRiskAnalyzer.View.Start
{
    /// <summary>
    /// Interaction logic for UpcomingPortDetailView.xaml
    /// </summary>
    public partial class UpcomingPortDetailView : UserControl
    {
        public UpcomingPortDetailView()
        {
            this.InitializeComponent();
        }
    }
}
