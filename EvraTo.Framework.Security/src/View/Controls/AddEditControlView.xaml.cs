/*
 * Code-behind for a WPF UserControl; the constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Controls
{
    /// <summary>
    /// Interaction logic for AddEditControlView.xaml
    /// </summary>
    public partial class AddEditControlView : UserControl
    {
        public AddEditControlView()
        {
            InitializeComponent();
        }
    }
}
