/*
 * Code-behind for a WPF user control whose only work is loading the layout from its XAML.
 */
using System.Windows;
using System.Windows.Controls;
namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing.Subviews
{
    /// <summary>
    /// Interaction logic for AttachToEmailDialogView.xaml
    /// </summary>
    public partial class AttachToEmailDialogView : UserControl
    {
        #region Constructor

        public AttachToEmailDialogView()
        {
            // Builds the elements declared in the XAML; fields for named elements stay null until
            // this runs.
            this.InitializeComponent();
        }

        #endregion
    }
}
