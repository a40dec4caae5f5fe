/*
 * WPF user control code-behind; all content is defined in XAML.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start {
    using System.Windows;
    using System.Windows.Controls;

    
    /// <summary>
    /// ImportAccountsDialogView
    /// </summary>
    public partial class ImportAccountsDialogView: UserControl {
        
        /// <summary>
        /// ImportAccountsDialogView
        /// </summary>
        public ImportAccountsDialogView() {
            // Must run in the constructor so named XAML elements exist before any other code
            // touches them.
            this.InitializeComponent();
        }
    }
}
