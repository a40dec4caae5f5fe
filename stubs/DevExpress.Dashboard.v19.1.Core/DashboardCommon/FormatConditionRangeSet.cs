// Stand-in for the DevExpress dashboard model's range set format condition.
using System.Collections.Generic;

namespace DevExpress.DashboardCommon
{
    public class FormatConditionRangeSet : FormatConditionBase
    {
        private readonly List<RangeInfo> _rangeSet = new List<RangeInfo>();

        public DashboardFormatConditionValueType ValueType { get; set; }

        public List<RangeInfo> RangeSet
        {
            get { return _rangeSet; }
        }
    }
}
