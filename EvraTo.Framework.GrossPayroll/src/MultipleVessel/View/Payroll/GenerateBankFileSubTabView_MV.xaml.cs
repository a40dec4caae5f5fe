/*
 * Code-behind for a WPF user control whose content and behaviour come entirely from its paired
 * XAML.
 */
namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    using System.Windows.Controls;

    /// <summary>
    /// GenerateBankFileSubTabView
    /// </summary>
    public partial class GenerateBankFileSubTabView_MV : UserControl
    {
        /// <summary>
        /// GenerateBankFileSubTabView
        /// </summary>
        public GenerateBankFileSubTabView_MV()
        {
            // Builds the controls declared in the XAML, so any code using named elements must run
            // after this.
            this.InitializeComponent();
        }
    }
}
