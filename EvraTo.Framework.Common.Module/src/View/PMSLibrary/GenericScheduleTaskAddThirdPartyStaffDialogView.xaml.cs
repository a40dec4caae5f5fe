/*
 * Code-behind for a WPF user control whose constructor only loads the layout defined in its XAML.
 */
using System.Windows.Controls;
namespace EvraTo.Framework.Common.Module.View.PMSLibrary
{
    public partial class GenericScheduleTaskAddThirdPartyStaffDialogView : UserControl
    {
        public GenericScheduleTaskAddThirdPartyStaffDialogView()
        {
            InitializeComponent();
        }
    }
}
