/*
 * Backs a WPF user control whose constructor only loads the XAML markup that defines its contents.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.SearchDefects
{
    /// <summary>
    /// Interaction logic for SearchDefectsDialogView.xaml
    /// </summary>
    public partial class SearchDefectsDialogView : UserControl
    {
        public SearchDefectsDialogView()
        {
            InitializeComponent();
        }
    }
}
