using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Manage
{
    /// <summary>
    /// Interaction logic for ManageView.xaml
    /// </summary>
    public partial class ManageView : UserControl
    {
        /// <summary>
        /// Both text boxes have no binding here; their values are read or set from outside.
        /// </summary>
        public ManageView()
        {
            InitializeComponent();
        }
    }
}
