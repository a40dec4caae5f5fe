/*
 * Code-behind for a WPF user control that only loads the layout from its XAML.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll {
    using System.Windows.Controls;
    
    
    /// <summary>
    /// CrewExcludeIncludeNavigationView
    /// </summary>
    public partial class CrewExcludeIncludeNavigationView : UserControl {
        
        public CrewExcludeIncludeNavigationView() {
            // This method is generated from the XAML file.
            InitializeComponent();
        }
    }
}
