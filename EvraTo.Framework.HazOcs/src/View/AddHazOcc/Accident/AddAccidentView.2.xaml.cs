/*
 * Code-behind for a WPF user control; InitializeComponent builds its XAML-declared content during
 * construction.
 */
namespace EvraTo.Framework.HazOcs.View.AddHazOcc.Accident
{
    /// <summary>
    /// AddAccidentView
    /// </summary>
    public partial class AddAccidentView : System.Windows.Controls.UserControl
    {
        public AddAccidentView()
        {
            InitializeComponent();
        }
    }
}
