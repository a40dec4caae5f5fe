/*
 * Code-behind for a WPF user control; all of its content comes from its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    /// <summary>
    /// Interaction logic for DefectCorrectiveActionViewLinksView.xaml
    /// </summary>
    public partial class DefectCorrectiveActionViewLinksView : UserControl
    {
        public DefectCorrectiveActionViewLinksView()
        {
            // Builds the markup's element tree inside the control.
            InitializeComponent();
        }
    }
}
