/*
 * Code-behind whose constructor only loads the start view's XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewHOB.View
{
    public partial class StartView : UserControl
    {
        public StartView()
        {
            this.InitializeComponent();
        }
    }
}
