/*
 * Backs a WPF user control whose content is defined entirely in markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SECA
{
    /// <summary>
    /// Interaction logic for CompleteFuelChangeOverDetailsNavigationView.xaml
    /// </summary>
    public partial class CompleteFuelOverChangeDetailsNavigationView : UserControl
    {
        public CompleteFuelOverChangeDetailsNavigationView()
        {
            // Builds the markup-defined element tree; without this call the control renders empty.
            InitializeComponent();
        }
    }
}
