/*
 * Code-behind for the login view, which only loads its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View
{
    public partial class WorkAndRestLoginView : UserControl
    {
        public WorkAndRestLoginView()
        {
            InitializeComponent();
        }
    }
}
