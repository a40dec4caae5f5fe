using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CreateMemo
{
    /// <summary>
    /// Interaction logic for CreateMemoView.xaml
    /// </summary>
    public partial class CreateMemoView : UserControl
    {
        /// <summary>
        /// Loads the recipient, message and notes fields from the XAML.
        /// </summary>
        public CreateMemoView()
        {
            InitializeComponent();
        }
    }
}
