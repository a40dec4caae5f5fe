using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for SelectFormsView.xaml
    /// </summary>
    public partial class SelectFormsView : UserControl
    {
        public SelectFormsView()
        {
            InitializeComponent();
        }
    }
}
