/*
 * Code-behind for a WPF dialog control that holds no logic and only builds its XAML-defined
 * content when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView
{
    /// <summary>
    /// Interaction logic for LinkedHDMComponentDetailsDialogView.xaml
    /// </summary>
    public partial class LinkedHDMComponentDetailsDialogView : UserControl
    {
        public LinkedHDMComponentDetailsDialogView()
        {
            // Builds the visual tree declared in the markup.
            InitializeComponent();
        }
    }
}
