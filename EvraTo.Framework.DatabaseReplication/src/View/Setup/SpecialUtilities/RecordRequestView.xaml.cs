/*
 * WPF user control whose constructor only creates the elements its XAML markup declares.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Setup.SpecialUtilities
{
    public partial class RecordRequestView : UserControl
    {
        public RecordRequestView()
        {
            InitializeComponent();
        }
    }
}
