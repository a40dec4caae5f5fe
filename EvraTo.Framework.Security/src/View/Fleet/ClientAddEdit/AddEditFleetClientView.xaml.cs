/*
 * WPF UserControl code-behind; its layout is declared in XAML, and the constructor just loads it.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Fleet.ClientAddEdit
{
    /// <summary>
    /// Interaction logic for AddEditFleetClientView.xaml
    /// </summary>
    public partial class AddEditFleetClientView : UserControl
    {
        public AddEditFleetClientView()
        {
            InitializeComponent();
        }
    }
}
