/*
 * A WPF user control whose code-behind only loads its XAML; content and bindings are defined
 * there.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for DefectRescheduleLogTabView.xaml
    /// </summary>
    public partial class DefectRescheduleLogTabView : UserControl
    {
        public DefectRescheduleLogTabView()
        {
            // This creates the controls from the XAML, so named elements exist only afterwards.
            InitializeComponent();
        }
    }
}
