/*
 * Code-behind for a WPF user control; its content comes entirely from the paired XAML markup.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start {
    using System.Windows;
    using System.Windows.Controls;

    public partial class CrewTransactionStatementView: UserControl {
        
        public CrewTransactionStatementView() {
            this.InitializeComponent();
        }
    }
}
