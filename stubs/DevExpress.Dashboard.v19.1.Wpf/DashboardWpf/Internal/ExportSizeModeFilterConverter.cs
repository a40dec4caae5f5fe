// Stand-in for the DevExpress WPF dashboard's size mode converter for items that cannot stretch: offers None and Zoom.
using System.ComponentModel;
using System.Linq;

namespace DevExpress.DashboardWpf.Internal
{
    public class ExportSizeModeFilterConverter : EnumConverter
    {
        public ExportSizeModeFilterConverter()
            : base(typeof(WpfExportSizeMode))
        {
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(base.GetStandardValues(context).Cast<WpfExportSizeMode>().Where(v => v != WpfExportSizeMode.Stretch).ToArray());
        }
    }
}
