/*
 * Code-behind for a WPF user control whose constructor only loads its XAML content; it holds no
 * state or logic.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for RequiredSparesDialogView.xaml
    /// </summary>
    public partial class RequiredSparesDialogView : UserControl
    {
        public RequiredSparesDialogView()
        {
            this.InitializeComponent();
        }
    }
}
