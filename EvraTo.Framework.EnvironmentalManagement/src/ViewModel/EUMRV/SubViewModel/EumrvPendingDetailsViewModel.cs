/*
 * Loads voyage-level EU MRV summary rows for one vessel and voyage header and shows them as a
 * numbered, grouped list. Refresh takes the two ids from a search-response parameter and starts an
 * asynchronous fetch from the vessel EU MRV data service. Null numeric fields in the returned rows
 * become zero, missing group ids are filled in, and each row is wrapped in a detail view model
 * inside a new collection that the view groups by GroupIdNum. Every fetch first cleans up the
 * previous collection, and Cleanup releases the collection, the grouping descriptor and the lazily
 * built navigation command. A command opens voyage reporting for a chosen row, using a date window
 * around that row.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses.EUMRVVoyageTypes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Resources.Implementation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.Data;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using Telerik.Windows.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.SubViewModel
{
    public class EumrvPendingDetailsViewModel : BaseViewModel
    {
        #region fields
        /// <summary>
        /// Set from the Refresh parameter and cleared at the start of every Refresh, so ids from an
        /// earlier call never carry over.
        /// </summary>
        private string _vesselId;
        private string _evhId;
        private EumrvVoyageDetailCollection _eumrvVoyageDetails;
        /// <summary>
        /// True only when no header id came in with the last Refresh.
        /// </summary>
        private bool _isIncludeVisible;
        /// <summary>
        /// Rebuilt at the end of every fetch and nulled by CleanupGroupDescriptor.
        /// </summary>
        private GroupDescriptor _groupDescriptor;
        #endregion

        #region properties
        public EumrvVoyageDetailCollection EumrvVoyageDetails
        {
            get { return _eumrvVoyageDetails; }
            set { Set(() => EumrvVoyageDetails, ref _eumrvVoyageDetails, value); }
        }

        public bool IsIncludeVisible
        {
            get { return _isIncludeVisible; }
            set { Set(() => IsIncludeVisible, ref _isIncludeVisible, value); }
        }

        public GroupDescriptor GroupDescriptor
        {
            get { return _groupDescriptor; }
            set { Set(() => GroupDescriptor, ref _groupDescriptor, value); }
        }
        #endregion

        #region commands
        private RelayCommand<EUMRVVoyageDetailViewModel> _navigateVoyageReportingCommand;
        public RelayCommand<EUMRVVoyageDetailViewModel> NavigateVoyageReportingCommand
        {
            get
            {
                // Built on first access. Cleanup nulls the field, so a later access builds a fresh
                // command.
                return _navigateVoyageReportingCommand ??
                    (_navigateVoyageReportingCommand = new RelayCommand<EUMRVVoyageDetailViewModel>(NavigateVoyageReport));
            }
        }
        #endregion

        #region ctors
        /// <summary>
        /// Runtime constructor. Data is loaded only when Refresh is called.
        /// </summary>
        public EumrvPendingDetailsViewModel(INavigationContext context)
            : base(context)
        {

        }

        /// <summary>
        /// Design-time constructor with a design navigation context. In design mode it creates an
        /// empty collection so bindings have a target.
        /// </summary>
        public EumrvPendingDetailsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                EumrvVoyageDetails = new EumrvVoyageDetailCollection();
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Parameters are reset before they are set, so a parameter of another type leaves both ids
        /// null instead of keeping the previous ones.
        /// </summary>
        public void Refresh(object parameter)
        {
            ResetParameters();
            SetParameters(parameter);
            IsIncludeVisible = string.IsNullOrWhiteSpace(_evhId);
            // The task is kept in a local and never awaited. Refresh returns before the data
            // arrives, and the view updates through property change notifications when the fetch
            // finishes.
            var task = GetVoyageDetailsAsync();
        }
        #endregion

        #region private methods
        /// <summary>
        /// Any parameter that is not an EumrvDetailSearchResponseViewModel is ignored, which leaves
        /// the ids as ResetParameters cleared them.
        /// </summary>
        private void SetParameters(object parameter)
        {
            if (parameter is EumrvDetailSearchResponseViewModel)
            {
                var param = parameter as EumrvDetailSearchResponseViewModel;
                _vesselId = param.VesselId;
                _evhId = param.EvhId;
            }
        }

        private void ResetParameters()
        {
            _vesselId = null;
            _evhId = null;
        }

        private async Task GetVoyageDetailsAsync()
        {
            // The old collection is cleaned up and nulled before loading, so the list is empty
            // while the request runs.
            CleanupEumrvVoyageDetails();
            AddIsBusy();
            List<EUMRVVoyageDetail> response = null;
            // Releases the token of any earlier request before a new token is created for this
            // one.
            ReleaseCurrentCancelationToken();
            // A cancelled request is swallowed: response stays null, no rows are shown, and the
            // finally block still removes the busy mark added above.
            try
            {
                // The service is called only when both ids are non-blank. Otherwise response stays
                // null and the list stays empty, but the group descriptor is still set at the end.
                if (!string.IsNullOrWhiteSpace(_evhId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    var request = new EumrvPerformanceDetailRequest()
                    {
                        VesselId = _vesselId,
                        EvhId = _evhId,
                        PerformancePoint = EnumsHelper.GetKeyValue(EUMRVPerformancePoints.Voyage)
                    };
                    response = await VMService.DataService.VesselEUMRVService.GetEUMRVVoyageSummary(request, CreateCurrentCancelationToken());
                    // Runs before the rows are merged and wrapped, so every later step sees zeros
                    // instead of nulls in the listed fields.
                    ResetNullValueToZero(response);

                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                var voyageDetailCollection = new List<EUMRVVoyageDetail>();
                // When a header id is present, the rows are used exactly as returned and in the
                // same order.
                if (!string.IsNullOrWhiteSpace(_evhId))
                {
                    voyageDetailCollection = response;
                }
                else
                    voyageDetailCollection = response.GroupBy(obj => obj.PosId).SelectMany(obj =>
                    {
                        //For Ballast Report, only one voyage will come also in that case corrosponding ballast 2nd report also retrieved with Voyage Null value
                        //Here we are combining both report with, combining voyage value to ballast report
                        if (obj.Count() > 1)
                        {
                            // In a PosId group with more than one row, the first row without
                            // either cargo value is kept. It takes both cargo values from the
                            // first row that has one, and all other rows in the group are dropped.
                            // For example, row A with no cargo and row B with M3 500 and Mt null
                            // give A with M3 500 and Mt null.
                            var firstDetailInCollection = obj.FirstOrDefault(eumrDetail => !eumrDetail.EvdCargoCarriedInM3.HasValue && !eumrDetail.EvdCargoCarriedInMt.HasValue);
                            var lastDetailInCollection = obj.FirstOrDefault(eumrDetail => eumrDetail.EvdCargoCarriedInM3.HasValue || eumrDetail.EvdCargoCarriedInMt.HasValue);
                            if (firstDetailInCollection != null && lastDetailInCollection != null)
                            {
                                firstDetailInCollection.EvdCargoCarriedInM3 = lastDetailInCollection.EvdCargoCarriedInM3;
                                firstDetailInCollection.EvdCargoCarriedInMt = lastDetailInCollection.EvdCargoCarriedInMt;
                            }
                            return new List<EUMRVVoyageDetail> { firstDetailInCollection };
                        }
                        // A group with a single row passes through unchanged.
                        return new List<EUMRVVoyageDetail> { obj.FirstOrDefault() };
                    }).ToList();

                if (voyageDetailCollection != null && voyageDetailCollection.Any())
                {
                    int index = 0;

                    // Every row with a blank GroupId gets the same new id, one above the highest
                    // existing one. For example, ids "2" and "5" plus two blank rows give both
                    // blank rows "6", and if no row has an id they get "1".
                    bool isNullGroupId = voyageDetailCollection.Any(obj => string.IsNullOrWhiteSpace(obj.GroupId));

                    if (isNullGroupId)
                    {
                        // int.Parse requires every non-blank GroupId to be an integer string; any
                        // other value throws out of this method.
                        var tempList = voyageDetailCollection.Where(obj => !string.IsNullOrWhiteSpace(obj.GroupId)).Select(obj => int.Parse(obj.GroupId))
                            ?.ToList();
                        var maxGroupNum = (tempList != null && tempList.Any()) ? tempList.Max() : 0;
                        maxGroupNum++;
                        voyageDetailCollection.Where(obj => string.IsNullOrWhiteSpace(obj.GroupId)).ToList().ForEach(obj => obj.GroupId = maxGroupNum.ToString());
                    }
                    // A new collection is created on each fetch rather than refilled, and the
                    // property setter notifies the view of the swap.
                    EumrvVoyageDetails = new EumrvVoyageDetailCollection(NavigationContext);
                    EumrvVoyageDetails.AddRange(voyageDetailCollection.Select(voyageDetail =>
                     {
                         var voyageDetailViewModel = new EUMRVVoyageDetailViewModel(voyageDetail, NavigationContext, false);
                         // Index starts at 1 and follows the order of the merged list. Every row
                         // starts as included.
                         voyageDetailViewModel.Index = ++index;
                         voyageDetailViewModel.IsIncluded = true;
                         return voyageDetailViewModel;

                     }));
                    if (EumrvVoyageDetails != null && EumrvVoyageDetails.Any())
                    {
                        // Called only after every row has its Index and IsIncluded set.
                        EumrvVoyageDetails.ToList().ForEach(obj => { obj.SetStartMarkDirty(); });
                    }
                }
            }
            // Set after every fetch, including an empty or cancelled one, so the view always
            // groups by GroupIdNum in ascending order.
            GroupDescriptor = new GroupDescriptor { Member = "GroupIdNum", SortDirection = System.ComponentModel.ListSortDirection.Ascending };
        }

        /// <summary>
        /// A null list is ignored. Each listed nullable field is set to 0 only when it is null, and
        /// existing values are kept. The rows are changed in place, so the caller's list holds the
        /// results.
        /// </summary>
        private void ResetNullValueToZero(List<EUMRVVoyageDetail> eumrvVoyageDetails)
        {
            if (eumrvVoyageDetails != null)
            {
                eumrvVoyageDetails.ForEach(eumrvVoyageDetail =>
                {
                    eumrvVoyageDetail.EvdLngconsumption = eumrvVoyageDetail.EvdLngconsumption ?? 0;

                    eumrvVoyageDetail.EvdHshfoemission = eumrvVoyageDetail.EvdHshfoemission ?? 0;
                    eumrvVoyageDetail.EvdHshfoconsumption = eumrvVoyageDetail.EvdHshfoconsumption ?? 0;

                    eumrvVoyageDetail.EvdFuelConsPerTranspWorkInPax = eumrvVoyageDetail.EvdFuelConsPerTranspWorkInPax ?? 0;
                    eumrvVoyageDetail.EvdFuelConsPerTranspWorkInMt = eumrvVoyageDetail.EvdFuelConsPerTranspWorkInMt ?? 0;

                    eumrvVoyageDetail.EvdLngemission = eumrvVoyageDetail.EvdLngemission ?? 0;
                    eumrvVoyageDetail.EvdFuelConsPerTranspWorkInM3 = eumrvVoyageDetail.EvdFuelConsPerTranspWorkInM3 ?? 0;

                    eumrvVoyageDetail.EvdDistTravelled = eumrvVoyageDetail.EvdDistTravelled ?? 0;
                    eumrvVoyageDetail.EvdCo2EmissionPerDistance = eumrvVoyageDetail.EvdCo2EmissionPerDistance ?? 0;
                    eumrvVoyageDetail.EvdCo2EmisPerTranspWorkInPax = eumrvVoyageDetail.EvdCo2EmisPerTranspWorkInPax ?? 0;
                    eumrvVoyageDetail.EvdFuelConsPerDistance = eumrvVoyageDetail.EvdFuelConsPerDistance ?? 0;

                    eumrvVoyageDetail.EvdLshfoconsumption = eumrvVoyageDetail.EvdLshfoconsumption ?? 0;
                    eumrvVoyageDetail.EvdLshfoemission = eumrvVoyageDetail.EvdLshfoemission ?? 0;
                    eumrvVoyageDetail.EvdMdoconsumption = eumrvVoyageDetail.EvdMdoconsumption ?? 0;

                    eumrvVoyageDetail.EvdTransportWorkInPax = eumrvVoyageDetail.EvdTransportWorkInPax ?? 0;
                    eumrvVoyageDetail.EvdTransportWorkInMt = eumrvVoyageDetail.EvdTransportWorkInMt ?? 0;

                    eumrvVoyageDetail.EvdTransportWorkInM3 = eumrvVoyageDetail.EvdTransportWorkInM3 ?? 0;
                    eumrvVoyageDetail.EvdTimeAtSea = eumrvVoyageDetail.EvdTimeAtSea ?? 0;

                    eumrvVoyageDetail.EvdMgoemission = eumrvVoyageDetail.EvdMgoemission ?? 0;
                    eumrvVoyageDetail.EvdMgoconsumption = eumrvVoyageDetail.EvdMgoconsumption ?? 0;
                    eumrvVoyageDetail.EvdMdoemission = eumrvVoyageDetail.EvdMdoemission ?? 0;

                    eumrvVoyageDetail.EvdCo2EmisPerTranspWorkInMt = eumrvVoyageDetail.EvdCo2EmisPerTranspWorkInMt ?? 0;
                    eumrvVoyageDetail.EvdCo2EmisPerTranspWorkInM3 = eumrvVoyageDetail.EvdCo2EmisPerTranspWorkInM3 ?? 0;

                    eumrvVoyageDetail.EvdAnchorHshfoemission = eumrvVoyageDetail.EvdAnchorHshfoemission ?? 0;
                    eumrvVoyageDetail.EvdAnchorHshfoconsumption = eumrvVoyageDetail.EvdAnchorHshfoconsumption ?? 0;
                    eumrvVoyageDetail.EvdAnchorFuelConsPerTranspWorkInPax = eumrvVoyageDetail.EvdAnchorFuelConsPerTranspWorkInPax ?? 0;
                    eumrvVoyageDetail.EvdAnchorFuelConsPerTranspWorkInMt = eumrvVoyageDetail.EvdAnchorFuelConsPerTranspWorkInMt ?? 0;
                    eumrvVoyageDetail.EvdAnchorFuelConsPerTranspWorkInM3 = eumrvVoyageDetail.EvdAnchorFuelConsPerTranspWorkInM3 ?? 0;
                    eumrvVoyageDetail.EvdAnchorFuelConsPerDistance = eumrvVoyageDetail.EvdAnchorFuelConsPerDistance ?? 0;

                    eumrvVoyageDetail.EvdAnchorLngconsumption = eumrvVoyageDetail.EvdAnchorLngconsumption ?? 0;
                    eumrvVoyageDetail.EvdAnchorDistance = eumrvVoyageDetail.EvdAnchorDistance ?? 0;

                    eumrvVoyageDetail.EvdAnchorCo2EmisPerTranspWorkInPax = eumrvVoyageDetail.EvdAnchorCo2EmisPerTranspWorkInPax ?? 0;
                    eumrvVoyageDetail.EvdAnchorCo2EmisPerTranspWorkInMt = eumrvVoyageDetail.EvdAnchorCo2EmisPerTranspWorkInMt ?? 0;
                    eumrvVoyageDetail.EvdAnchorCo2EmisPerTranspWorkInM3 = eumrvVoyageDetail.EvdAnchorCo2EmisPerTranspWorkInM3 ?? 0;
                    eumrvVoyageDetail.EvdAnchorCo2EmissionPerDistance = eumrvVoyageDetail.EvdAnchorCo2EmissionPerDistance ?? 0;

                    eumrvVoyageDetail.EvdAnchorLngemission = eumrvVoyageDetail.EvdAnchorLngemission ?? 0;

                    eumrvVoyageDetail.EvdAnchorLshfoconsumption = eumrvVoyageDetail.EvdAnchorLshfoconsumption ?? 0;
                    eumrvVoyageDetail.EvdAnchorLshfoemission = eumrvVoyageDetail.EvdAnchorLshfoemission ?? 0;

                    eumrvVoyageDetail.EvdCargoCarriedInPax = eumrvVoyageDetail.EvdCargoCarriedInPax ?? 0;
                    eumrvVoyageDetail.EvdCargoCarriedInMt = eumrvVoyageDetail.EvdCargoCarriedInMt ?? 0;
                    eumrvVoyageDetail.EvdCargoCarriedInM3 = eumrvVoyageDetail.EvdCargoCarriedInM3 ?? 0;

                    eumrvVoyageDetail.EvdBreakOrAnchorHrs = eumrvVoyageDetail.EvdBreakOrAnchorHrs ?? 0;

                    eumrvVoyageDetail.EvdBallast = eumrvVoyageDetail.EvdBallast ?? 0;

                    eumrvVoyageDetail.EvdAnchorTransportWorkInPax = eumrvVoyageDetail.EvdAnchorTransportWorkInPax ?? 0;
                    eumrvVoyageDetail.EvdAnchorTransportWorkInMt = eumrvVoyageDetail.EvdAnchorTransportWorkInMt ?? 0;
                    eumrvVoyageDetail.EvdAnchorTransportWorkInM3 = eumrvVoyageDetail.EvdAnchorTransportWorkInM3 ?? 0;
                    eumrvVoyageDetail.EvdAnchorMgoemission = eumrvVoyageDetail.EvdAnchorMgoemission ?? 0;
                    eumrvVoyageDetail.EvdAnchorMgoconsumption = eumrvVoyageDetail.EvdAnchorMgoconsumption ?? 0;
                    eumrvVoyageDetail.EvdAnchorMdoemission = eumrvVoyageDetail.EvdAnchorMdoemission ?? 0;
                    eumrvVoyageDetail.EvdAnchorMdoconsumption = eumrvVoyageDetail.EvdAnchorMdoconsumption ?? 0;
                });
            }
        }

        /// <summary>
        /// A null row does nothing. The window runs from one month before the arrival date to one
        /// month after the departure date, or one month after arrival if there is no departure.
        /// Time of day is dropped. For example, arrival on day 10 of month M and departure on day
        /// 20 give day 10 of M-1 to day 20 of M+1. Without an arrival date the start is null, and
        /// without either date both ends are null.
        /// </summary>
        private void NavigateVoyageReport(EUMRVVoyageDetailViewModel voyageDetail)
        {
            if (voyageDetail != null)
            {
                IVoyageReportingNavigation voyageReporting = VMService.ModuleNavigationService.VoyageReporting;
                // The vessel is passed both as a preview holding only its id and as a bare id,
                // together with the PosId of the row.
                voyageReporting.NavigateStart(new VoyageListParameter()
                {
                    FilterStartDate = voyageDetail.EvdArrivalDate?.Date.AddMonths(-1),
                    FilterEndDate = voyageDetail.EvdDepartureDate != null ? voyageDetail.EvdDepartureDate?.Date.AddMonths(1) : voyageDetail.EvdArrivalDate != null ? voyageDetail.EvdArrivalDate?.Date.AddMonths(1) : null,
                    VesselDetail = new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview { Id = voyageDetail.VesId },
                    VesselId = voyageDetail.VesId,
                    PosId = voyageDetail.PosId
                });
            }
        }
        #endregion

        #region object cleanup

        public void CleanupGroupDescriptor()
        {
            // Clears the grouping. The next fetch sets it again.
            GroupDescriptor = null;
        }

        /// <summary>
        /// The collection is cleaned up before the property is nulled. When it is already null,
        /// nothing happens and no change notification is raised.
        /// </summary>
        public void CleanupEumrvVoyageDetails()
        {
            if (EumrvVoyageDetails != null)
            {
                EumrvVoyageDetails.Cleanup();
                EumrvVoyageDetails = null;
            }
        }

        /// <summary>
        /// Releases the collection, then the descriptor, then the command, and calls the base
        /// cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            CleanupEumrvVoyageDetails();
            CleanupGroupDescriptor();
            _navigateVoyageReportingCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
