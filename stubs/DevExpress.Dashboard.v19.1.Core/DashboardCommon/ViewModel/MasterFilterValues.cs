// Stand-in for the DevExpress dashboard's master filter values of one item, as the title shows them.
using System.Collections.Generic;

namespace DevExpress.DashboardCommon.ViewModel
{
    public class MasterFilterValues
    {
        public MasterFilterValues(string name, IEnumerable<string> values, bool truncated)
        {
            Name = name;
            Values = new List<string>(values);
            Truncated = truncated;
        }

        public string Name { get; private set; }

        public List<string> Values { get; private set; }

        /// <summary>
        /// True when only the first of the selected values are listed.
        /// </summary>
        public bool Truncated { get; private set; }
    }
}
