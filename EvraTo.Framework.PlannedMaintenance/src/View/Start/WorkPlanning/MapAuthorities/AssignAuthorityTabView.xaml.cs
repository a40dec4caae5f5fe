/*
 * WPF user control code-behind; its constructor only loads the layout declared in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.MapAuthorities
{

    public partial class AssignAuthorityTabView : UserControl
	{
		public AssignAuthorityTabView()
		{
            this.InitializeComponent();
        }
    }
}
