/*
 * Code-behind for a WPF user control for a history tab among the non-CBM job views. This part of
 * the partial class adds only a constructor, which loads the XAML markup and sets no DataContext.
 */
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Controls;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails.MaintenanceHistory;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails.NonCBMJobs;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ViewWorkOrderDetails.NonCBMJobs
{
    /// <summary>
    /// Interaction logic for HotelNonCBMHistoryTabView.xaml
    /// </summary>
    public partial class HotelNonCBMHistoryTabView : UserControl
    {
        public HotelNonCBMHistoryTabView()
        {
            // Named elements from the markup are not available before this call.
            InitializeComponent();
        }
    }
}
