/*
 * Code-behind for a WPF user control whose content and behaviour come entirely from its paired
 * XAML.
 */
namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    using System.Windows.Controls;

    /// <summary>
    /// FundRequestSubTabView
    /// </summary>
    public partial class FundRequestSubTabView_MV : UserControl
    {
        /// <summary>
        /// FundRequestSubTabView_MV
        /// </summary>
        public FundRequestSubTabView_MV()
        {
            // Builds the controls declared in the XAML, so any code using named elements must run
            // after this.
            this.InitializeComponent();
        }
    }
}
