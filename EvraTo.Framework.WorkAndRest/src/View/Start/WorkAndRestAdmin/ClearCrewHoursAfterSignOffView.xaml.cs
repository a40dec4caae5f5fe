/*
 * A WPF user control whose constructor only loads the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    public partial class ClearCrewHoursAfterSignOffView : UserControl
    {
        public ClearCrewHoursAfterSignOffView()
        {
            InitializeComponent();
        }
    }
}
