/*
 * Code-behind for the hazardous goods selection control. It adds no logic of its own, so every
 * element and binding comes from the XAML that InitializeComponent loads in the constructor.
 */
using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls.TreeListView;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Controls.TreeGridView;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.PlannedMaintenance.View.Start
{
    /// <summary>
    /// Interaction logic for SelectHazardousGoodsView.xaml
    /// </summary>
    public partial class SelectHazardousGoodsView : UserControl
    {
        public SelectHazardousGoodsView()
        {
            this.InitializeComponent();
        }
    }
}
