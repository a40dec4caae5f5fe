using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for EditFormView.xaml
    /// </summary>
    public partial class EditFormView : UserControl
    {
        public EditFormView()
        {
            InitializeComponent();
        }
    }
}
