/*
 * Code-behind for a WPF user control whose constructor just loads the markup defined in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.AddEumrv
{
    /// <summary>
    /// Interaction logic for AddEumrvDialogView.xaml
    /// </summary>
    public partial class AddEumrvDialogView : UserControl
    {
        public AddEumrvDialogView()
        {
            InitializeComponent();
        }
    }
}
