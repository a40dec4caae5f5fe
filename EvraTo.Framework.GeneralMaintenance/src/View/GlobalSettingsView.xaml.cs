/*
 * Code-behind for the global settings user control; its constructor only loads the XAML-defined
 * content.
 */
using System.Windows.Controls;
namespace EvraTo.Framework.GeneralMaintenance.View
{
    public partial class GlobalSettingsView : UserControl
    {
        public GlobalSettingsView()
        {
            InitializeComponent();
        }
    }
}
