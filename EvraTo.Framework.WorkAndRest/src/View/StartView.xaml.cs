/*
 * Code-behind for the module's start view, which only loads its XAML.
 */
using System.Windows.Controls;
using EvraTo.Framework.WorkAndRest.ViewModel.Start;

namespace EvraTo.Framework.WorkAndRest.View
{
    public partial class StartView : UserControl
    {
        public StartView()
        {
            InitializeComponent();
        }
    }
}
