/*
 * Code-behind for a WPF user control; its constructor only loads the content defined in the
 * control's XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.InspectionManager
{
    /// <summary>
    /// Interaction logic for CommonPhotographView.xaml
    /// </summary>
    public partial class CommonPhotographView : UserControl
    {
        public CommonPhotographView()
        {
            InitializeComponent();
        }
    }
}
