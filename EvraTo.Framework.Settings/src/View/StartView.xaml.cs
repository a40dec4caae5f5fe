/*
 * Code-behind for the Settings start view; it only loads its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Settings.View
{
    public partial class StartView : UserControl
    {
        public StartView()
        {
            InitializeComponent();
        }
    }
}
