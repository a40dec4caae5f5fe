/*
 * Code-behind for a WPF user control that holds no logic and only builds its XAML-defined content
 * when constructed.
 */
using System.Windows;
using System.Windows.Controls;
using static System.Net.Mime.MediaTypeNames;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent
{
    /// <summary>
    /// Interaction logic for PurchasingDetailsTabView.xaml
    /// </summary>
    public partial class PurchasingDetailsTabView : UserControl
    {
        public PurchasingDetailsTabView()
        {
            // Builds the visual tree declared in the markup.
            InitializeComponent();
        }
    }
}
