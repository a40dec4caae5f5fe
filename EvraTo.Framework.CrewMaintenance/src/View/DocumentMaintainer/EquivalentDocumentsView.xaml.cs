/*
 * A WPF user control whose only code-side behaviour is loading its XAML layout during
 * construction.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.DocumentMaintainer
{
    public partial class EquivalentDocumentsView : UserControl
    {
        public EquivalentDocumentsView()
        {
            this.InitializeComponent();
        }
    }
}
