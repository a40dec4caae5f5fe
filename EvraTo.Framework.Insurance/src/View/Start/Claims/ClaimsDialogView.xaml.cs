/*
 * WPF user control with no code of its own beyond loading its XAML.
 */
namespace EvraTo.Framework.Insurance.View.Start.Claims
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ClaimsDialogView.xaml
    /// </summary>
    public partial class ClaimsDialogView : UserControl
    {
        public ClaimsDialogView()
        {
            // Creates the named elements.
            this.InitializeComponent();
        }
    }
}
