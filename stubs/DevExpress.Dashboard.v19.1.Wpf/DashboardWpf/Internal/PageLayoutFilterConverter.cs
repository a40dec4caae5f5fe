// Stand-in for the DevExpress WPF dashboard's page layout converter: offers Portrait and Landscape only.
using System.ComponentModel;
using System.Linq;

namespace DevExpress.DashboardWpf.Internal
{
    public class PageLayoutFilterConverter : EnumConverter
    {
        public PageLayoutFilterConverter()
            : base(typeof(WpfPageLayout))
        {
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(base.GetStandardValues(context).Cast<WpfPageLayout>().Where(v => v != WpfPageLayout.Auto).ToArray());
        }
    }
}
