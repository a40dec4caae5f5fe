/*
 * Constructs the allowance start panel; InitializeComponent loads its XAML once, and repeat calls
 * do nothing.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.AllowanceMaintainer
{
    public partial class AllowanceMaintainerStartItems
    {
        public AllowanceMaintainerStartItems()
        {
            InitializeComponent();
        }
    }
}
