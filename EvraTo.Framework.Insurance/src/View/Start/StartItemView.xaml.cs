using System.Windows.Controls;

namespace EvraTo.Framework.Insurance.View.Start
{
    /// <summary>
    /// Interaction logic for StartItemView.xaml
    /// </summary>
    public partial class StartItemView : UserControl
    {
        /// <summary>
        /// Code-behind only; displays a single start item through bindings.
        /// </summary>
        public StartItemView()
        {
            InitializeComponent();
        }
    }
}
