using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Summary
{
    /// <summary>
    /// Interaction logic for IllnessSummaryView.xaml
    /// </summary>
    public partial class IllnessSummaryView : UserControl
    {
        /// <summary>
        /// Illness summary constructor
        /// </summary>
        public IllnessSummaryView()
        {
            // Loads the XAML tree; named fields such as BusyIndicator stay null until this call
            // returns.
            InitializeComponent();
        }
    }
}
