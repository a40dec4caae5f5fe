/*
 * Code-behind for the manage-parameters user control; the constructor only calls
 * InitializeComponent so the control is built from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook.ManageParameters
{
    /// <summary>
    /// Interaction logic for ELBManageParametersView.xaml
    /// </summary>
    public partial class ELBManageParametersView : UserControl
    {
        public ELBManageParametersView()
        {
            InitializeComponent();
        }
    }
}
