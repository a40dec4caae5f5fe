/*
 * Code-behind for a WPF user control whose content is defined entirely by its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.AddHazOcc
{
    /// <summary>
    /// Interaction logic for AddHazOccView.xaml
    /// </summary>
    public partial class AddHazOccView : UserControl
    {
        public AddHazOccView()
        {
            // Named elements from the markup exist only after this call loads it.
            InitializeComponent();
        }
    }
}
