/*
 * Code-behind for a WPF user control with no code beyond construction.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV
{
    /// <summary>
    /// Interaction logic for EumrvDetailsItemView.xaml
    /// </summary>
    public partial class EumrvDetailsItemView : UserControl
    {
        public EumrvDetailsItemView()
        {
            // Loads the XAML; elements named in the markup are null until this has run.
            InitializeComponent();
        }
    }
}
