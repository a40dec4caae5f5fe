/*
 * Code-behind for a WPF user control; its constructor does nothing beyond loading the XAML layout.
 */
namespace EvraTo.Framework.HazOcs.View.EventDetails
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for StatementDetailsDialogView.xaml
    /// </summary>
    public partial class StatementDetailsDialogView : UserControl
    {
        public StatementDetailsDialogView()
        {
            this.InitializeComponent();
        }
    }
}
