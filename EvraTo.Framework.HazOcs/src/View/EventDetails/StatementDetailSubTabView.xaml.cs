/*
 * Code-behind for a WPF user control defined by its XAML markup.
 */
namespace EvraTo.Framework.HazOcs.View.EventDetails
{
    using System.Windows.Controls;

    public partial class StatementDetailSubTabView : UserControl
    {
        public StatementDetailSubTabView()
        {
            this.InitializeComponent();
        }
    }
}
