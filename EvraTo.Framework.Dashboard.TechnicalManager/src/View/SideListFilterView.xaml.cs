/*
 * WPF user control with a markup-loading constructor and no other logic.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View
{
    public partial class SideListFilterView : UserControl
    {
        public SideListFilterView()
        {
            // Loads the XAML-defined content.
            InitializeComponent();
        }
    }
}
