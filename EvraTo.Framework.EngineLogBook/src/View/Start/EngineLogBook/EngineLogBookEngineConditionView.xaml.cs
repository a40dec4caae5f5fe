/*
 * Code-behind for a WPF user control whose constructor calls InitializeComponent, so the elements
 * and bindings declared in its XAML exist once it is constructed.
 */
using System.Windows.Controls;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook
{
    public partial class EngineLogBookEngineConditionView : UserControl
    {
        public EngineLogBookEngineConditionView()
        {
            this.InitializeComponent();
        }
    }
}
