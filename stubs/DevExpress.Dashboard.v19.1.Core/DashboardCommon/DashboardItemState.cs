// Stand-in for the DevExpress dashboard model's state of one item: its master filter and drill-down values.
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.DashboardCommon
{
    public class DashboardItemState
    {
        public DashboardItemState(string itemName)
        {
            ItemName = itemName;
            MasterFilterValues = new List<object[]>();
            DrillDownValues = new List<object>();
        }

        public string ItemName { get; private set; }

        public List<object[]> MasterFilterValues { get; private set; }

        public List<object> DrillDownValues { get; private set; }

        /// <summary>
        /// True when no filter or drill-down value is set.
        /// </summary>
        public bool IsEmpty()
        {
            return MasterFilterValues.Count == 0 && DrillDownValues.Count == 0;
        }

        /// <summary>
        /// True when the other state is for the same item and holds the same values in the same order.
        /// </summary>
        public bool IsEquals(DashboardItemState other)
        {
            if (other == null || other.ItemName != ItemName)
                return false;
            if (MasterFilterValues.Count != other.MasterFilterValues.Count)
                return false;
            for (int i = 0; i < MasterFilterValues.Count; i++)
            {
                if (!MasterFilterValues[i].SequenceEqual(other.MasterFilterValues[i]))
                    return false;
            }
            return DrillDownValues.SequenceEqual(other.DrillDownValues);
        }
    }
}
