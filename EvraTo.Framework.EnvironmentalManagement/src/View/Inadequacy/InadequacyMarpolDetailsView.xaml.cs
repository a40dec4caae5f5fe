/*
 * Code-behind for a WPF user control; all its content is declared in the paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Inadequacy
{
    /// <summary>
    /// Interaction logic for InadequacyMarpolDetailsView.xaml
    /// </summary>
    public partial class InadequacyMarpolDetailsView : UserControl
    {
        public InadequacyMarpolDetailsView()
        {
            // Runs first so named elements exist before any later use.
            InitializeComponent();
        }
    }
}
