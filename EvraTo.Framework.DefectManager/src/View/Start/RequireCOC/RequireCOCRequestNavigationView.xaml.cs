/*
 * A WPF user control with no code of its own beyond loading the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.RequireCOC
{
    /// <summary>
    /// Interaction logic for RequireCOCRequestNavigationView.xaml
    /// </summary>
    public partial class RequireCOCRequestNavigationView : UserControl
    {
        public RequireCOCRequestNavigationView()
        {
            // Any code added here must come after this call, which creates the XAML elements.
            InitializeComponent();
        }
    }
}
