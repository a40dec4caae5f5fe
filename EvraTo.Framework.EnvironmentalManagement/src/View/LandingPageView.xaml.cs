/*
 * WPF user control with no logic of its own; its content is declared in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View
{
    /// <summary>
    /// LandingPageView
    /// </summary>
    public partial class LandingPageView : UserControl
    {
        public LandingPageView()
        {
            InitializeComponent();
        }
    }
}
