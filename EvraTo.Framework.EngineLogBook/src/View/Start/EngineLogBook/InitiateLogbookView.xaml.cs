/*
 * Code-behind for a WPF user control whose constructor builds its XAML layout via
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook
{
    public partial class InitiateLogbookView : UserControl
    {
        public InitiateLogbookView()
        {
            this.InitializeComponent();
        }
    }
}
