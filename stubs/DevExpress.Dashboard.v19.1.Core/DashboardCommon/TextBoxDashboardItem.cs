// Stand-in for the DevExpress dashboard model's text box item.
using System.Collections.Generic;

namespace DevExpress.DashboardCommon
{
    public class TextBoxDashboardItem : DataDashboardItem
    {
        private readonly List<Measure> _values = new List<Measure>();

        public string InnerRtf { get; set; }

        public List<Measure> Values
        {
            get { return _values; }
        }
    }
}
