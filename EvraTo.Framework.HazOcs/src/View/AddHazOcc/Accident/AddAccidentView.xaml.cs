/*
 * Telerik RadWindow code-behind whose only code loads the layout declared in the matching XAML.
 */
using Telerik.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.AddHazOcc.Accident
{
    /// <summary>
    /// Interaction logic for AddAccidentView.xaml
    /// </summary>
    public partial class AddAccidentView : RadWindow
    {
        public AddAccidentView()
        {
            InitializeComponent();
        }
    }
}
