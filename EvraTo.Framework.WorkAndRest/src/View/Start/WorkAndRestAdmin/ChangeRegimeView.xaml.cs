/*
 * Code-behind for a WPF user control; the constructor only loads the control's XAML markup, so all
 * layout and behaviour live there.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Helpers.Common;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Interaction logic for ChangeRegimeView.xaml
    /// </summary>
    public partial class ChangeRegimeView : UserControl
    {
        public ChangeRegimeView()
        {
            InitializeComponent();
        }
    }
}
