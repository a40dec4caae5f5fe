/*
 * Code-behind for a WPF user control that only loads its XAML layout when it is constructed.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.View.Payroll
{
    /// <summary>
    /// Interaction logic for CrewExcludeNavigationView_NS.xaml
    /// </summary>
    public partial class CrewExcludeNavigationView_NS : UserControl
    {
        public CrewExcludeNavigationView_NS()
        {
            InitializeComponent();
        }
    }
}
