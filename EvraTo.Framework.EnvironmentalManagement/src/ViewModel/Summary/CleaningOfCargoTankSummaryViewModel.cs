/*
 * Shows a read-only summary of a cargo-tank cleaning record, built on OrbTemplateSummaryViewModel
 * with the view name "CleaningOfCargoTanksView". When the passed record has a discharge id, the
 * constructor starts four loads that share one cancellation token: the cleaning and ballast
 * detail, the cargo-tank rows, the slop-tank rows and the additional-detail controls. None of them
 * is awaited, so each property fills in when its own call completes. The vessel id is read once in
 * the constructor, and without it neither tank request is built. The loaded detail's
 * ExternalChanges is wired to RaiseCommandChanges, so changes inside it re-query the edit and
 * submit commands.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Resource;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    public class CleaningOfCargoTankSummaryViewModel : OrbTemplateSummaryViewModel
    {
        /// <summary>
        /// Identifier of the selected vessel. It is null when there is no parameter or no vessel,
        /// and then both tank request builders return null.
        /// </summary>
        private string _vesselId;

        private CleaningTankAndDischargeBallastDetailViewModel _cleaningDischargeDetail;
        private SpecialisedObservableCollection<TanksWashingTransferredViewModel> _slopTankList;
        private SpecialisedObservableCollection<BallastCargoTankDetailViewModel> _tankDetailList;
        private string _groupBoxTitle;
        /// <summary>
        /// True only when the loaded oil record's waste sub-item id equals one of two fixed ids. It
        /// is false when nothing was loaded.
        /// </summary>
        private bool _showReceiverAndQuantity;

        private RelayCommand _submitCommand;
        private RelayCommand _editCommand;

        #region Properties

        public CleaningTankAndDischargeBallastDetailViewModel CleaningDischargeDetail
        {
            get { return _cleaningDischargeDetail; }
            set { Set(() => CleaningDischargeDetail, ref _cleaningDischargeDetail, value); }
        }

        public SpecialisedObservableCollection<TanksWashingTransferredViewModel> SlopTankList
        {
            get { return _slopTankList; }
            set { Set(() => SlopTankList, ref _slopTankList, value); }
        }

        public SpecialisedObservableCollection<BallastCargoTankDetailViewModel> TankDetailsList
        {
            get { return _tankDetailList; }
            set { Set(() => TankDetailsList, ref _tankDetailList, value); }
        }

        public string GroupBoxTitle
        {
            get { return _groupBoxTitle; }
            set { Set(() => GroupBoxTitle, ref _groupBoxTitle, value); }
        }

        public bool ShowReceiverAndQuantity
        {
            get { return _showReceiverAndQuantity; }
            set { Set(() => ShowReceiverAndQuantity, ref _showReceiverAndQuantity, value); }
        }

        #endregion
        #region Constructor

        public CleaningOfCargoTankSummaryViewModel(VesselDischargeDetailsResponseViewModel _parameter, INavigationContext context)
            : base(context, "CleaningOfCargoTanksView", null)
        {
            // Parameter must be assigned first, because SetGroupBoxTitle and every loader read it.
            Parameter = _parameter;
            _vesselId = _parameter != null && _parameter.SelectedVessel != null ? _parameter.SelectedVessel.Identifier : null;
            // Set synchronously: a DischargeType whose description is "Foo" gives "Foo Details".
            // With no type the title stays unset.
            SetGroupBoxTitle();

            if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.DischargeId))
            {
                // All four loads use the current token from the base class, so cancelling it stops
                // them together.
                System.Threading.CancellationToken currentCancelationToken = GetCurrentCancellationToken();

                // Not awaited. The constructor returns immediately, and each loader catches its
                // own cancellation.
                Task t = Task.WhenAll(GetCleaningTankAndDischargeBallastDetail(currentCancelationToken), GetTankList(currentCancelationToken),
                    GetSlopTankList(currentCancelationToken), GetAdditionalDetails(currentCancelationToken));
            }

            RaiseCommandChanges();
        }

        #endregion

        //Get Additional Controls
        private async Task GetAdditionalDetails(System.Threading.CancellationToken token)
        {
            // An existing list is cleaned up and reused, otherwise a new one is made. Either way
            // the list is non-null for the AddRange below.
            if (AdditionalDetalControlList != null)
            {
                AdditionalDetalControlList.Cleanup();
            }
            else
            {
                AdditionalDetalControlList = new SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel>(NavigationContext);
            }


            EnvironmentAdditionalDetailEventMappingRequest request = new EnvironmentAdditionalDetailEventMappingRequest();
            // When Parameter is null, the request is still sent with its fields left unset.
            if (Parameter != null)
            {
                request.VesselId = _vesselId;
                request.SourceId = Parameter.DischargeId;
                request.SourceType = EnumsHelper.GetKeyValue(AdditionalDetailSourceType.Waste);
            }

            System.Collections.Generic.List<EnvironmentAdditionalDetailEventMappingResponse> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetEnvManAdditionalDetaillsMapping(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // The source type and vessel id are stamped onto each returned item only when the
                // record has no discharge id.
                if (Parameter != null && string.IsNullOrWhiteSpace(Parameter.DischargeId))
                {
                    response.ForEach((item) => {
                        item.SourceType = EnumsHelper.GetKeyValue(AdditionalDetailSourceType.Waste);
                        item.VesselId = _vesselId;
                    });
                }
                //Added Order by in below code as Intial data needs to be sorted.
                AdditionalDetalControlList.AddRange(response.OrderBy(x => x.EamSortNo).Select(x => new EnvironmentAdditionalDetailEventMappingResponseViewModel(x, NavigationContext, false) { IsViewMode = true }));
                // The section is shown only when at least one mapping came back. Each item is
                // added in view mode, sorted by EamSortNo. A null, empty or cancelled response
                // hides the section.
                IsAdditionalDetailVisible = true;
            }
            else
            {
                IsAdditionalDetailVisible = false;
            }
        }

        private async Task GetCleaningTankAndDischargeBallastDetail(System.Threading.CancellationToken token)
        {
            // The discharge id check sits inside the try, so a skipped call still reaches
            // RemoveIsBusy and keeps the busy counter balanced.
            AddIsBusy();
            CleaningTankAndDischargeBallastDetail response = null;

            try
            {
                if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.DischargeId))
                {
                    response = await VMService.DataService.VesselEnvManService.GetCleaningTankAndDischargeBallastDetail(Parameter.DischargeId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                // ExternalChanges lets edits inside the detail refresh this view model's commands.
                CleaningDischargeDetail = new CleaningTankAndDischargeBallastDetailViewModel(response, NavigationContext, isEditable: false) { ExternalChanges = RaiseCommandChanges };
            }
            // Evaluated even when the response is null. CleaningDischargeDetail is then still
            // null, so the result is false.
            ShowReceiverAndQuantity = CleaningDischargeDetail != null &&
                CleaningDischargeDetail.OilRecordModel != null &&
                (CleaningDischargeDetail.OilRecordModel.WasteTypeSubItemId == "GLAS00000142" ||
                CleaningDischargeDetail.OilRecordModel.WasteTypeSubItemId == "GLAS00000153");
        }

        private async Task GetSlopTankList(System.Threading.CancellationToken token)
        {
            // A null request, when there is no vessel or no parameter, skips the call and leaves
            // the result null.
            WasteTankDetailsRequest request = GetSlopTankDetailsRequest();
            AddIsBusy();
            System.Collections.Generic.List<WasteTankDetailsResponse> result = null;
            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.VesselEnvManService.GetWasteTankDetails(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Rows with a blank EidId are dropped. A new collection replaces the old one, but only
            // when rows were returned, so an empty result keeps SlopTankList as it was.
            if (result != null && result.Any())
            {
                SlopTankList = new SpecialisedObservableCollection<TanksWashingTransferredViewModel>(NavigationContext, result.Where(x => !String.IsNullOrWhiteSpace(x.EidId))
                     .Select(t => new TanksWashingTransferredViewModel(t, NavigationContext, false)));
            }
        }

        #region GetSlopTankDetails

        /// <summary>
        /// Unlike GetWasteTankDetailsRequest, this does not require a non-blank DischargeId. It
        /// asks only for slop tanks for this vessel and waste source.
        /// </summary>
        private WasteTankDetailsRequest GetSlopTankDetailsRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId) && Parameter != null)
            {
                WasteTankDetailsRequest request = new WasteTankDetailsRequest();
                request.TankTypes = new System.Collections.Generic.List<TankTypeDetailRequest>()
                {
                    new TankTypeDetailRequest()
                    {
                     TankTypeId = EnumsHelper.GetKeyValue(TankType.SlopTank)
                    }
                };
                request.VesselId = _vesselId;
                request.SourceId = Parameter.DischargeId;
                request.SourceType = EnumsHelper.GetKeyValue(InternalDischargeSourceType.Waste);

                return request;
            }

            return null;
        }
        #endregion GetSlopTankDetails

        #region GetTankDetails

        private async Task GetTankList(System.Threading.CancellationToken token)
        {
            WasteTankDetailsRequest request = GetWasteTankDetailsRequest();
            // Guarantees TankDetailsList is non-null before the AddRange at the end, even when the
            // request is null.
            InitialiseTankDetailsList();

            AddIsBusy();
            System.Collections.Generic.List<WasteTankDetailsResponse> response = null;
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.VesselEnvManService.GetWasteTankDetails(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Existing rows are cleaned before the new ones are added, so repeated loads do not
            // accumulate entries.
            if (TankDetailsList != null && TankDetailsList.Any())
            {
                TankDetailsList.Cleanup();
            }

            if (response != null && response.Any())
            {
                // Only rows with a non-blank EidId become tank view models.
                TankDetailsList.AddRange(response.Where(x => !string.IsNullOrWhiteSpace(x.EidId)).Select(x => new BallastCargoTankDetailViewModel(x, NavigationContext)));
            }
        }

        private void InitialiseTankDetailsList()
        {
            // Checks the backing field, so the collection is created only once and later loads
            // reuse it.
            if (_tankDetailList == null)
            {
                TankDetailsList = new SpecialisedObservableCollection<BallastCargoTankDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Requires a vessel id, a parameter and a non-blank discharge id, and requests cargo tanks
        /// only. Otherwise it returns null and GetTankList makes no call.
        /// </summary>
        private WasteTankDetailsRequest GetWasteTankDetailsRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId) && Parameter != null && !string.IsNullOrWhiteSpace(Parameter.DischargeId))
            {
                WasteTankDetailsRequest request = new WasteTankDetailsRequest();
                request.TankTypes = new System.Collections.Generic.List<TankTypeDetailRequest>()
                {
                    new TankTypeDetailRequest()
                    {
                     TankTypeId = EnumsHelper.GetKeyValue(TankType.CargoTank)
                    }
                };
                request.VesselId = _vesselId;
                request.SourceId = Parameter.DischargeId;
                request.SourceType = EnumsHelper.GetKeyValue(InternalDischargeSourceType.Waste);

                return request;
            }

            return null;
        }
        #endregion GetTankDetails

        #region Commands

        public RelayCommand SubmitCommand
        {
            get
            {
                return _submitCommand ?? (_submitCommand = new RelayCommand(
                    () => Submit(),
                    () => CanSubmit()));
            }
        }

        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand(
                    () => Edit(),
                    () => CanEdit()));
            }
        }
        #endregion

        /// <summary>
        /// Refreshes only commands that have already been built. It is also called through the
        /// detail's ExternalChanges hook.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_editCommand != null)
            {
                _editCommand.RaiseCanExecuteChanged();
            }

            if (_submitCommand != null)
            {
                _submitCommand.RaiseCanExecuteChanged();
            }
        }

        private void SetGroupBoxTitle()
        {
            // With no DischargeType, GroupBoxTitle keeps its previous value.
            if (Parameter != null && Parameter.DischargeType.HasValue)
            {
                string TypeName = EnumsHelper.GetDescription(Parameter.DischargeType.Value);
                GroupBoxTitle = string.Format("{0} Details", TypeName);
            }
        }

        #region Clean Up

        /// <summary>
        /// Backing fields are cleared directly, so no property-changed notifications are raised
        /// before base.Cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_cleaningDischargeDetail != null)
            {
                _cleaningDischargeDetail.Cleanup();
                _cleaningDischargeDetail = null;
            }

            if (_slopTankList != null)
            {
                _slopTankList.Cleanup();
                _slopTankList = null;
            }

            if (_tankDetailList != null)
            {
                _tankDetailList.Cleanup();
                _tankDetailList = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
