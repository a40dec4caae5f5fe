/*
 * Code-behind for a WPF user control; the constructor loads the paired XAML through
 * InitializeComponent.
 */
namespace EvraTo.Framework.HazOcs.View.Actions
{
    /// <summary>
    /// AddEditHazoccActionView
    /// </summary>
    public partial class AddEditHazoccActionView : System.Windows.Controls.UserControl
    {
        public AddEditHazoccActionView()
        {
            InitializeComponent();
        }
    }
}
