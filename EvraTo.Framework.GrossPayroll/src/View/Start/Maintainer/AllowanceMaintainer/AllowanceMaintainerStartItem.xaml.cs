/*
 * Code-behind for a XAML-defined partial class whose constructor only builds the markup's element
 * tree.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.AllowanceMaintainer
{
    using Telerik.Windows.Controls;

    public partial class AllowanceMaintainerStartItem
    {
        #region [Constructor]

        public AllowanceMaintainerStartItem()
        {
            // Without this call, none of the elements declared in the XAML are created.
            this.InitializeComponent();
        }

        #endregion
    }
}
