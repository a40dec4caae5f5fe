/*
 * Code-behind for a WPF user control that adds no behaviour of its own; all its content comes from
 * the paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EnviromentalManagement.LogbookSetup
{
    /// <summary>
    /// Interaction logic for LogbookSetupSideFilterView.xaml
    /// </summary>
    public partial class LogbookSetupSideFilterView : UserControl
    {
        public LogbookSetupSideFilterView()
        {
            // Loads the XAML-declared elements; without this call the control would render empty.
            this.InitializeComponent();
        }
    }
}
