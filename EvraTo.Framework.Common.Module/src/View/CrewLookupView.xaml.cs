using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for CrewLookupView.xaml
    /// </summary>
    public partial class CrewLookupView : UserControl
    {
        public CrewLookupView()
        {
            InitializeComponent();
        }
    }
}
