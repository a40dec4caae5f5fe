/*
 * WPF user control code-behind holding no behavior beyond loading its XAML.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start.Transaction {
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// CreatePayrollMemoDialogView
    /// </summary>
    public partial class CreatePayrollMemoDialogView: UserControl {
        
        /// <summary>
        /// CreatePayrollMemoDialogView
        /// </summary>
        public CreatePayrollMemoDialogView() {
            // Parses the associated XAML and connects its named elements.
            this.InitializeComponent();
        }
    }
}
