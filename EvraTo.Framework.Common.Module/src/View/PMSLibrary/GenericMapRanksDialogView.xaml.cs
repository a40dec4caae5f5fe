/*
 * User control whose content is declared in XAML; no code runs beyond loading it.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PMSLibrary
{
    /// <summary>
    /// Interaction logic for GenericMapRanksDialogView.xaml
    /// </summary>
    public partial class GenericMapRanksDialogView : UserControl
    {
        public GenericMapRanksDialogView()
        {
            InitializeComponent();
        }
    }
}
