using System.Windows.Controls;

namespace EvraTo.Framework.PortPlanning.View
{
    /// <summary>
    /// Interaction logic for PortTasksView.xaml: the tasks of the selected port call.
    /// </summary>
    public partial class PortTasksView : UserControl
    {
        public PortTasksView()
        {
            InitializeComponent();
        }
    }
}
