/*
 * WPF user control code-behind with no logic of its own.
 */
namespace EvraTo.Framework.HazOcs.View.Actions
{
    /// <summary>
    /// CloseHazoccActionView
    /// </summary>
    public partial class CloseHazoccActionView : System.Windows.Controls.UserControl
    {
        public CloseHazoccActionView()
        {
            // Builds the XAML-declared layout.
            InitializeComponent();
        }
    }
}
