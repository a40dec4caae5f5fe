using System.Windows.Controls;

namespace EvraTo.Framework.Configuration.View
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : UserControl
    {
        public MainView()
        {
            // Loads the markup from MainView.xaml; the view has no content of its own.
            InitializeComponent();
        }
    }
}
