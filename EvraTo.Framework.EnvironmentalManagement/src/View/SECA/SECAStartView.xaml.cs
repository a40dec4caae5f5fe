/*
 * WPF user control whose code-behind does nothing but build it from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SECA
{
    /// <summary>
    /// Interaction logic for SECAStartView.xaml
    /// </summary>
    public partial class SECAStartView : UserControl
    {
        public SECAStartView()
        {
            InitializeComponent();
        }
    }
}
