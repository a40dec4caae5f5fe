using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View
{
    /// <summary>
    /// Interaction logic for CreateReportView.xaml
    /// </summary>
    public partial class CreateReportView : UserControl
    {
        public CreateReportView()
        {
            InitializeComponent();
        }
    }
}
