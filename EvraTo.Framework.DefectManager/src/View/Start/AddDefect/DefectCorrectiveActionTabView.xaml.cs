/*
 * WPF user control for a tab; this class only connects the XAML-defined layout to the control
 * instance.
 */
namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DefectCorrectiveActionTabView.xaml
    /// </summary>
    public partial class DefectCorrectiveActionTabView : UserControl
    {
        public DefectCorrectiveActionTabView()
        {
            // Reads the compiled XAML and creates its elements, so it must run before any of them
            // are used.
            this.InitializeComponent();
        }
    }
}
