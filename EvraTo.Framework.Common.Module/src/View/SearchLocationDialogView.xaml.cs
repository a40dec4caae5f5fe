/*
 * Partial user control class that loads its markup in the constructor and adds no behaviour of its
 * own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for SearchLocationDialogView.xaml
    /// </summary>
    public partial class SearchLocationDialogView : UserControl
    {
        public SearchLocationDialogView()
        {
            InitializeComponent();
        }
    }
}
