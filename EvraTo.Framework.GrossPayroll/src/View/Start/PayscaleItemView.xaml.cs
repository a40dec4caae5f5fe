/*
 * Code-behind for a WPF user control; the constructor just loads its XAML layout.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start {
    using System.Windows;
    using System.Windows.Controls;
    
    /// <summary>
    /// PayscaleItemView
    /// </summary>
    public partial class PayscaleItemView: UserControl {
        
        /// <summary>
        /// PayscaleItemView
        /// </summary>
        public PayscaleItemView() {
            // Without this call the control would show nothing.
            this.InitializeComponent();
        }
    }
}
