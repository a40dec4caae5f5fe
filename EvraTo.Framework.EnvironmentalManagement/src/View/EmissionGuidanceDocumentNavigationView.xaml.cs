/*
 * Code-behind for a WPF user control with no logic of its own; the constructor just builds the
 * content declared in its XAML file.
 */
using Telerik.Windows.Controls.Navigation;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View
{
    /// <summary>
    /// Interaction logic for EmissionGuidanceDocumentNavigationView.xaml
    /// </summary>
    public partial class EmissionGuidanceDocumentNavigationView : UserControl
    {
        public EmissionGuidanceDocumentNavigationView()
        {
            InitializeComponent();
        }
    }

}
