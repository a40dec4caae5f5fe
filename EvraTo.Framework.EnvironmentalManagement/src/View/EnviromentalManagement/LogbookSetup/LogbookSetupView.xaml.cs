/*
 * Code-behind for a WPF user control that holds no state and only loads its markup-defined
 * content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EnviromentalManagement.LogbookSetup
{
    /// <summary>
    /// Interaction logic for LogbookSetupView.xaml
    /// </summary>
    public partial class LogbookSetupView : UserControl
    {
        public LogbookSetupView()
        {
            // Builds the control's element tree from its XAML; without this call the control shows
            // nothing.
            InitializeComponent();
        }
    }
}
