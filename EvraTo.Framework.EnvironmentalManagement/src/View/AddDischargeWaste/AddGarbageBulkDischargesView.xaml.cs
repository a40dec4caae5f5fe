/*
 * Code-behind for a WPF user control whose content is declared in its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Navigation;

namespace EvraTo.Framework.EnvironmentalManagement.View.AddDischargeWaste
{
    public partial class AddGarbageBulkDischargesView : UserControl
    {
        public AddGarbageBulkDischargesView()
        {
            // Builds the XAML-defined element tree; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
