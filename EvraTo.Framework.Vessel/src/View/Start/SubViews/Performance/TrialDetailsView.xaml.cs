/*
 * A user control defined entirely by its paired XAML; the constructor only loads that markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance {
    /// <summary>
    /// Interaction logic for TrialDetailsView.xaml
    /// </summary>
    public partial class TrialDetailsView : UserControl {
        public TrialDetailsView() {
            InitializeComponent();
        }
    }
}
