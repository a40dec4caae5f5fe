/*
 * Code-behind whose constructor only loads the XAML-defined content; the control adds no logic of
 * its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SECA
{
    /// <summary>
    /// Interaction logic for RENTEVIAExitNavigationView.xaml
    /// </summary>
    public partial class RENTEVIAExitNavigationView : UserControl
    {
        public RENTEVIAExitNavigationView()
        {
            InitializeComponent();
        }
    }
}
