using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for MapQuestionView.xaml
    /// </summary>
    public partial class MapQuestionView : UserControl
    {
        public MapQuestionView()
        {
            InitializeComponent();
        }
    }
}
