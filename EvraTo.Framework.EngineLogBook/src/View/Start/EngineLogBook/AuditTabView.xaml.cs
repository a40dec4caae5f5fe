/*
 * Code-behind for a WPF user control whose constructor builds its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook
{
    public partial class AuditTabView : UserControl
    {
        public AuditTabView()
        {
            this.InitializeComponent();
        }
    }
}
