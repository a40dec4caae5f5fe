/*
 * Drives a screen that lists a vessel's non-trading periods under its vessel header. RefreshAsync
 * reads the parent and vessel ids and awaits the header reload. It then replaces the period
 * collection with one built for that vessel and asks it to refresh. Closing the screen broadcasts
 * a message so the parent can reload its non-trading details, and Cleanup releases both child view
 * models.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.NonTradingPeriod
{
    public class ManageNonTradingPeriodViewModel : BaseNavigationViewModel
    {
        #region MyRegion

        private string _vesselId;
        private string _parentId;
      
        private NonTradingPeriodEntityCollection _nonTradingPeriods;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        public NonTradingPeriodEntityCollection NonTradingPeriods
        {
            get { return _nonTradingPeriods;}
            set { Set(() => NonTradingPeriods, ref _nonTradingPeriods, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        #endregion


        #region Constructors

        /// <summary>
        /// In design mode an empty collection gives bindings an object; otherwise NonTradingPeriods
        /// stays null until RefreshAsync.
        /// </summary>
        public ManageNonTradingPeriodViewModel() : base("Extended Non Trading / Lay Up Details",
            "Extended Non Trading / Lay Up Details")
        {
            if (IsInDesignMode)
            {
                NonTradingPeriods = new NonTradingPeriodEntityCollection();
            }
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// The header load is awaited first. A new collection then replaces the previous one on
        /// every refresh, and Refresh is called after assignment, so bindings already point at the
        /// new instance.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            await GetVesselHeaderDetail(_vesselId);

            NonTradingPeriods = new NonTradingPeriodEntityCollection(
                NavigationContext, _vesselId);

            NonTradingPeriods.Refresh();
        }

        public override void Close()
        {
            // The token is the parent id plus a fixed suffix: parent "P1" is reached on
            // "P1RefreshNonTradingDetails", and with no parent id the token is just the suffix.
            // The message is sent before base.Close runs.
            Messenger.Default.Send(true, _parentId + "RefreshNonTradingDetails");
            base.Close();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A missing key or a non-string value gives null; a parameter that is not a dictionary
        /// keeps the previous ids.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object> navigationParameter)
            {
                _parentId = navigationParameter.ContainsKey("ParentId")
                    ? navigationParameter["ParentId"] as string
                    : null;

                _vesselId = navigationParameter.ContainsKey("VesselId")
                    ? navigationParameter["VesselId"] as string
                    : null;
            }
        }
        
        /// <summary>
        /// Reuses one header view model across refreshes, pointing it at the given vessel id before
        /// reloading under its own busy mark.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();

            await VesselHeaderDetail.RefreshDetail();

            RemoveIsBusy();
        }

        /// <summary>
        /// Each child is cleaned up and its field cleared directly, raising no property changes,
        /// before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_nonTradingPeriods != null)
            {
                _nonTradingPeriods.Cleanup();
                _nonTradingPeriods = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
