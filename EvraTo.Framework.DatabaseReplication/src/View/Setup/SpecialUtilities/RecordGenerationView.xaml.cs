/*
 * WPF user control with no code-behind logic beyond loading its XAML content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Setup.SpecialUtilities
{
    public partial class RecordGenerationView : UserControl
    {
        public RecordGenerationView()
        {
            InitializeComponent();
        }
    }
}
