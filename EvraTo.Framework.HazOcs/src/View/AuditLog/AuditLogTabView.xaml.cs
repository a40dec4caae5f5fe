/*
 * WPF user control code-behind; the constructor only loads the layout from its XAML markup.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.HazOcs.View.AuditLog
{
    public partial class AuditLogTabView : UserControl
    {
        public AuditLogTabView()
        {
            this.InitializeComponent();
        }
    }
}
