/*
 * WPF UserControl code-behind with no logic of its own: the constructor only calls
 * InitializeComponent to load the XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View
{
    /// <summary>
    /// Interaction logic for CharterUnderPerformanceView.xaml
    /// </summary>
    public partial class CharterUnderPerformanceView : UserControl
    {
        public CharterUnderPerformanceView()
        {
            this.InitializeComponent();
        }
    }
}
