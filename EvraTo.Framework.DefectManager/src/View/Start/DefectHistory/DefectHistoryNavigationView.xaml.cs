/*
 * A WPF user control for defect-history navigation; its code-behind does nothing beyond loading
 * the markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.DefectHistory
{
    /// <summary>
    /// Interaction logic for DefectHistoryNavigationView.xaml
    /// </summary>
    public partial class DefectHistoryNavigationView : UserControl
    {
        public DefectHistoryNavigationView()
        {
            // Builds the visual tree from the XAML, so it must run before any element is used.
            InitializeComponent();
        }
    }
}
