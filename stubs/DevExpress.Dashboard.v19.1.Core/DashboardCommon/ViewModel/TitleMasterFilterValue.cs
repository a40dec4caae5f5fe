// Stand-in for the DevExpress dashboard's master filter entry of the title.
using System.Collections.Generic;

namespace DevExpress.DashboardCommon.ViewModel
{
    public class TitleMasterFilterValue
    {
        public TitleMasterFilterValue(MasterFilterValues values)
        {
            Name = values.Name;
            Values = new List<string>(values.Values);
        }

        public string Name { get; private set; }

        public List<string> Values { get; private set; }
    }
}
