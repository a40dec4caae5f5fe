/*
 * Code-behind for a WPF user control whose constructor loads its XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook
{
    public partial class EngineLogBookSideListView : UserControl
    {
        public EngineLogBookSideListView()
        {
            this.InitializeComponent();
        }
    }
}
