/*
 * Code-behind for a WPF user control whose content is declared in its XAML; the constructor only
 * loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for ShipWorkOrderReportWorkDoneDialogView.xaml
    /// </summary>
    public partial class ShipWorkOrderReportWorkDoneDialogView : UserControl
    {
        #region Constructors

        public ShipWorkOrderReportWorkDoneDialogView()
		{
			// Creates the elements the XAML declares.
			this.InitializeComponent();
		}

        #endregion
    }
}
