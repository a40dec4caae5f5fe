/*
 * WPF user control code-behind with no logic beyond building its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.AddHazOcc.Accident
{
    /// <summary>
    /// Interaction logic for AddAccidentDetailTabView.xaml
    /// </summary>
    public partial class AddAccidentDetailTabView : UserControl
    {
        public AddAccidentDetailTabView()
        {
            // Must run before any named XAML element is used.
            InitializeComponent();
        }
    }
}
