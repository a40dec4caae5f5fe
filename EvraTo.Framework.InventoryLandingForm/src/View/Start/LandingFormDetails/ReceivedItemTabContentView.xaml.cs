/*
 * WPF user control code-behind; everything it displays is declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start.LandingFormDetails
{
    /// <summary>
    /// Interaction logic for ReceivedItemTabContentView.xaml
    /// </summary>
    public partial class ReceivedItemTabContentView : UserControl
    {
        public ReceivedItemTabContentView()
        {
            // Builds the element tree from the XAML, so any code using named elements must run
            // after it.
            InitializeComponent();
        }
    }
}
