/*
 * Construction runs InitializeComponent and nothing more, so the view adds no logic of its own
 * here.
 */
using EvraTo.Framework.Resource.Caching;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Orders
{
    public partial class OrdersSideFilterView
    {
        public OrdersSideFilterView()
        {
            InitializeComponent();
        }
    }
}
