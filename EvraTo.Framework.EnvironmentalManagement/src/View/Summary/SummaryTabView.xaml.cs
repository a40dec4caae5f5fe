using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    /// <summary>Interaction logic for SummaryTabView.xaml</summary>
    public partial class SummaryTabView : UserControl
    {
        /// <summary>Initializes a new instance </summary>
        public SummaryTabView()
        {
            // Loads the tab layout from XAML. The summary views hosted in the tabs are created by
            // this call, so they exist only after it returns.
            InitializeComponent();
        }
    }
}
