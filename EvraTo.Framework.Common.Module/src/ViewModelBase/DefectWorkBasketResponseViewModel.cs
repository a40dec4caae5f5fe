/*
 * Wraps one defect work order row of a work basket response in a bindable view model. Most
 * properties read and write the wrapped entity, flag the row dirty only on a real change, and
 * raise a change notice. The constructor runs OnInitialised once, which derives the overdue flag,
 * reschedule days, CoC and flag KPIs, risk and action colours and HSE icon visibility from the
 * loaded values; the property setters do not recompute them. Commands either navigate to other
 * modules through VMService, using DwoId, the row's ids and the vessel id the creator supplies
 * through VesselId, or start async loads. Those loads share the base's busy counter and current
 * cancellation token. Parent views hook in through OnSelectionChanged and RefreshListOnChanged,
 * and Cleanup drops children, callbacks and several cached commands.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Voyage;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using VesselModuleAssociationType = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DefectWorkBasketResponseViewModel : BaseEntityWrapper<DefectWorkBasketResponse>
    {
        private bool _navigateToRwd = false;
        private bool _isSelected = false;
        private bool _isOverDueVisible = false;
        /// <summary>
        /// The vessel id is not read from the entity. It stays null until the creator sets
        /// VesselId, and the spare, requisition, hotel defect, reopen history and off-hire requests
        /// all read this field.
        /// </summary>
        private string _vesselId = null;
        /// <summary>
        /// Null means OnInitialised found no reschedule to compute, and RescheduledDays then shows
        /// an empty string.
        /// </summary>
        private int? _totalRescheduleDays = null;
        /// <summary>
        /// A public delegate the parent assigns. RaiseOnSelectionChanged invokes it, and Cleanup
        /// clears it so the row no longer calls back into the parent.
        /// </summary>
        public Action OnSelectionChanged;
        private bool _isAlreadyLinked = false;
        /// <summary>
        /// A public delegate the parent assigns. It is handed to the HSE screen as its save action
        /// through RaiseOnListChanged, so the parent can reload its list after a save.
        /// </summary>
        public Action RefreshListOnChanged;
        /// <summary>
        /// Created lazily by InitialisePortCallout and released by Cleanup.
        /// </summary>
        private CommonPortCallHeaderCallout _portCallout = null;
        private bool _isCocRequired = false;
        /// <summary>
        /// All KPI fields start at None, and they stay there unless OnInitialised finds a matching
        /// status or count.
        /// </summary>
        private KPI _cocStatusKPI = KPI.None;
        private string _cocStatusTooltip = null;
        private bool _isShowReopenComment = false;
        /// <summary>
        /// This stays null until the reopen history loads. ShowReopenDetails uses null as its
        /// signal to fetch.
        /// </summary>
        private ReportWorkDoneReopenDetailViewModel _defectReopenDetails = null;
        private string _flagStatusTooltip = null;
        private KPI _flagStatusKPI = KPI.None;
        private KPI _maxRiskColor = KPI.None;
        private KPI _manageActionColor = KPI.None;
        /// <summary>
        /// A public child view model owned by this row. Cleanup calls its Cleanup and then drops
        /// it.
        /// </summary>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent = null;
        private bool _isComponentRelatedDefect = false;
        /// <summary>
        /// These are view models built from the break-in records. The raw records are kept
        /// separately in _defectImpactDetails, and GetLinkedOffHireDetails checks both before
        /// deciding to fetch.
        /// </summary>
        private List<BreakInHeaderResponseViewModel> _linkedBreakInList = null;
        private List<BreakInHeaderResponse> _defectImpactDetails = null;
        private bool _offhireVCalloutIsOpen = false;
        private bool _isAddHSEIconVisible = false;
        /// <summary>
        /// This is replaced on every load of the risk rejection. When nothing comes back, it holds
        /// an empty detail model rather than null.
        /// </summary>
        private DefectAuditLogDetailViewModel _riskAndSafetyAcknowledgementDetail = null;
        /// <summary>
        /// The command fields are created on first read of their properties. Cleanup nulls several
        /// of them, so a read after Cleanup builds a fresh command.
        /// </summary>
        private RelayCommand _navigateRequisitionCommand;
        private RelayCommand _navigateRescheduleHistoryCommand;
        private RelayCommand _viewDefectDetailCommand;
        private RelayCommand _hdmComponentDefectDetailsCommand;
        private RelayCommand _viewVOIRatingDetailsCommand;
        private RelayCommand _showReopenDetailsCommand;
        private RelayCommand _navigateWorkBasketCommand;
        private RelayCommand _navigateRelatedEquipmentSpareCommand;
        private RelayCommand _getLinkedOffHireDetailsCommand;
        private RelayCommand _addHseSafetyPrecautionsCommand;
        private RelayCommand _showRiskRejectedDetailsCommand;

        /// <summary>
        /// With no entity, the getter returns null and the setter ignores the value without raising
        /// anything. The other entity-backed setters in this class use the same guard.
        /// </summary>
        public bool? IsRiskAndSafetyRejected
        {
            get => Entity?.IsRiskAndSafetyRejected;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRiskAndSafetyRejected, value))
                    {
                        Entity.IsRiskAndSafetyRejected = value;
                        // Dirty is flagged only when the value actually changed. The change notice
                        // is raised even when the value is unchanged, as long as an entity exists.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRiskAndSafetyRejected);
                }
            }
        }

        /// <summary>
        /// Nothing raises a change notice for this property when Status changes. A binding keeps
        /// the value it read first unless the whole row is rebound.
        /// </summary>
        public bool IsRwdEnable
        {
            // Report Work Done is enabled only when the displayed status text equals the Open
            // description.
            get => !string.IsNullOrWhiteSpace(Status) && Status == EnumsHelper.GetDescription(DefectWorkOrderStatus.Open);
        }

        public string DefectDamageFormNumber
        {
            // The damage form number is shown only when the defect is included in the damage form.
            get => IncludeInDamageForm == true ? DamageFormNumber : null;
        }

        /// <summary>
        /// GuaranteeClaimCode is exposed only when GuaranteeClaimRequired is exactly true; false or
        /// null both give null. OnInitialised reads this result to decide whether the HSE icon
        /// shows.
        /// </summary>
        public string GuaranteeClaimNumber
        {
            get => GuaranteeClaimRequired == true ? GuaranteeClaimCode : null;
        }

        /// <summary>
        /// For example, an OffHireTime of 12 and a period of "Hours" give "12 Hours". The hour and
        /// minute properties are not part of this text.
        /// </summary>
        public string OffHireTimePeriod
        {
            // When OffHireTime is null this gives " " followed by the period, because a null int?
            // converts to an empty string.
            get => OffHireTime.ToString() + " " + OffHirePeriod;
        }

        public string RescheduledDays
        {
            // A computed zero still shows "0 Days". For example, 1 March 00:00 and 1 March 06:00
            // are not equal, so OnInitialised computes a value, and Convert.ToInt32(0.25) rounds
            // it to 0.
            get
            {
                // When no reschedule was computed, this shows nothing instead of "0 Days".
                return !TotalRescheduleDays.HasValue ? string.Empty : TotalRescheduleDays.ToString() + " Days";
            }
        }

        /// <summary>
        /// Each command property follows the same lazy pattern. The ?? builds the command once and
        /// returns the cached instance on later reads.
        /// </summary>
        public RelayCommand NavigateRequisitionCommand
        {
            get { return _navigateRequisitionCommand ?? (_navigateRequisitionCommand = new RelayCommand(NavigateRequisition)); }
        }

        public RelayCommand NavigateRescheduleHistoryCommand
        {
            get { return _navigateRescheduleHistoryCommand ?? (_navigateRescheduleHistoryCommand = new RelayCommand(NavigateRescheduleHistory)); }
        }

        public RelayCommand ViewDefectDetailCommand
        {
            get { return _viewDefectDetailCommand ?? (_viewDefectDetailCommand = new RelayCommand(ViewDefectDetail)); }
        }

        public RelayCommand HdmComponentDefectDetailsCommand
        {
            get { return _hdmComponentDefectDetailsCommand ?? (_hdmComponentDefectDetailsCommand = new RelayCommand(HdmComponentDefectDetails)); }
        }

        public RelayCommand ViewVOIRatingDetailsCommand
        {
            get { return _viewVOIRatingDetailsCommand ?? (_viewVOIRatingDetailsCommand = new RelayCommand(ViewVOIRatingDetails)); }
        }

        public RelayCommand ShowReopenDetailsCommand
        {
            get { return _showReopenDetailsCommand ?? (_showReopenDetailsCommand = new RelayCommand(ShowReopenDetails)); }
        }

        public RelayCommand NavigateWorkBasketCommand
        {
            get { return _navigateWorkBasketCommand ?? (_navigateWorkBasketCommand = new RelayCommand(NavigateWorkBasket)); }
        }

        public RelayCommand NavigateRelatedEquipmentSpareCommand
        {
            get { return _navigateRelatedEquipmentSpareCommand ?? (_navigateRelatedEquipmentSpareCommand = new RelayCommand(NavigateRelatedEquipmentSpare)); }
        }

        public RelayCommand GetLinkedOffHireDetailsCommand
        {
            get { return _getLinkedOffHireDetailsCommand ?? (_getLinkedOffHireDetailsCommand = new RelayCommand(GetLinkedOffHireDetails)); }
        }

        public RelayCommand AddHseSafetyPrecautionsCommand
        {
            // This is the only command here with a can-execute check. It is disabled while DwoId
            // is empty or whitespace.
            get { return _addHseSafetyPrecautionsCommand ?? (_addHseSafetyPrecautionsCommand = new RelayCommand(AddHseSafetyPrecautions, CanAddHseSafetyPrecautions)); }
        }

        public RelayCommand ShowRiskRejectedDetailsCommand
        {
            get { return _showRiskRejectedDetailsCommand ?? (_showRiskRejectedDetailsCommand = new RelayCommand(ShowRiskRejectedDetails)); }
        }

        /// <summary>
        /// A null count fails the comparison in the same way as zero, because lifted comparisons
        /// with null give false.
        /// </summary>
        private void NavigateRelatedEquipmentSpare()
        {
            // A count of zero or null means there is nothing to open, so no navigation happens.
            if (RelatedEquipmentSpareCount > 0)
            {
                // This reads the private _vesselId, so the request carries a null vessel id if the
                // creator never set VesselId.
                DefectManagerStartParameter request = new DefectManagerStartParameter
                {
                    VesselId = _vesselId,
                    DwoId = DwoId,
                };
                VMService.ModuleNavigationService.DefectManager.NavigateToDefectManagerRelatedEquipmentSpareView(NavigationContext, request);
            }
        }

        private void NavigateWorkBasket()
        {
            // The vessel id is passed as the menu item identifier. This is how the work basket
            // knows which vessel to open.
            UserMenuItem menuItem = new UserMenuItem() { Identifier = VesselId };

            // The current month is taken from local time, because the code uses DateTime.Now and
            // not UTC.
            DateTime now = DateTime.Now;

            // The work basket opens filtered to the current calendar month. For example, a current
            // date of 17 May gives a range of 1 May to 31 May.
            DateTime fromDate = new DateTime(now.Year, now.Month, 1); // Resolution: 2706 -> Set From date and To date on DEM Work basket screen redirection
            // Adding one month and subtracting one day gives the last day of the month, which also
            // handles 28-, 29-, 30- and 31-day months.
            DateTime toDate = fromDate.AddMonths(1).AddDays(-1);

            // ADDED TO CHANGE to the current month start and end date from 1900 to current month

            DefectWorkBasketResquest workBasketRequest = new DefectWorkBasketResquest()
            {
                VesselId = VesselId,
                FromDate = fromDate,
                ToDate = toDate,
            };

            // Navigation happens only when the row has a work order id. Otherwise the command does
            // nothing.
            if (!string.IsNullOrWhiteSpace(DwoId))
            {
                VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(menuItem, workBasketRequest, DwoId);
            }
        }

        private void ViewDefectDetail()
        {
            // This opens the add/edit defect screen for this row's ID, PgrId, PtrId, VesselId and
            // DwoId. The remaining positional arguments are passed exactly as shown.
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, PgrId, PtrId, VesselId, null, DwoId, null, null, false, true);
        }

        /// <summary>
        /// The result is "Port, CC" when both values are present, either one alone when only one is
        /// present, or an empty string when neither is.
        /// </summary>
        private string GetPortFullName()
        {
            string portName = string.Empty;

            if (!string.IsNullOrWhiteSpace(PortName))
            {
                portName = PortName;

                if (!string.IsNullOrWhiteSpace(CountryCode))
                {
                    // The separator is added only when a country code will follow. A port on its
                    // own therefore gets no trailing comma.
                    portName += ", ";
                }
            }

            if (!string.IsNullOrWhiteSpace(CountryCode))
            {
                portName += CountryCode;
            }

            return portName;
        }

        private void NavigateRequisition()
        {
            // Without an entity there is nothing to pass to the requisition screen, so the command
            // does nothing.
            if (Entity != null)
            {
                VMService.ModuleNavigationService.DefectManager.NavigateRequisition(NavigationContext, Entity, _vesselId);
            }
        }

        /// <summary>
        /// VesselId and PosId are read only when the callout is first created. Changing either one
        /// afterwards does not rebuild the callout.
        /// </summary>
        public void InitialisePortCallout()
        {
            // The callout is created once and reused; Cleanup disposes it.
            if (_portCallout == null)
                PortCallout = new CommonPortCallHeaderCallout(NavigationContext, VesselId, PosId);
        }

        private void HdmComponentDefectDetails()
        {
            // This opens the hotel defect editor for HdwId. HotelDefectStatus is passed as its
            // status id, and IsFromCrewTask is false.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditHotelDefectNavigationView(NavigationContext, _vesselId, null, ID, new HotelDefectManagerStartParameter()
            {
                HdwId = HdwId,
                StatusId = HotelDefectStatus,
                IsFromCrewTask = false,
            });
        }

        /// <summary>
        /// Opens the reschedule history of the defect.
        /// </summary>
        private void NavigateRescheduleHistory()
        {
            // DwoId is passed as it stands, even when it is null.
            VMService.ModuleNavigationService.DefectManager.NavigateDefectRescheduleHistory(NavigationContext, DwoId);
        }

        /// <summary>
        /// This is async void because RelayCommand takes a plain Action. Only cancellation is
        /// caught inside the awaited method, so any other exception escapes this handler and is
        /// raised on the caller's synchronization context.
        /// </summary>
        private async void ViewVOIRatingDetails()
        {
            await ViewVOIRatingDetailsAsync();
        }

        /// <summary>
        /// The reopen history is loaded once; the callout shows it from then on.
        /// </summary>
        private void ShowReopenDetails()
        {
            if (DefectReopenDetails == null)
            {
                // The task is discarded, so the command returns at once. A load that is cancelled
                // or returns null leaves DefectReopenDetails null, and the next click tries again.
                _ = GetReopenHistoryDetailsAsync();
            }
        }

        /// <summary>
        /// The rejection of the risk and safety acknowledgement is loaded when its callout opens.
        /// </summary>
        private void ShowRiskRejectedDetails()
        {
            // Unlike the reopen details, the rejection detail is fetched again each time the
            // command runs, and each fetch replaces the previous detail model.
            _ = GetDefectAuditLogDetail();
        }

        private bool CanAddHseSafetyPrecautions()
        {
            // For example, a row with DwoId "   " cannot add HSE precautions, because whitespace
            // counts as empty.
            return !string.IsNullOrWhiteSpace(DwoId);
        }

        /// <summary>
        /// Each linked break-in row receives this method as its close action, so a row can close
        /// this callout from inside it.
        /// </summary>
        private void CloseOffHireVCalout()
        {
            OffhireVCalloutIsOpen = false;
        }

        private async Task ViewVOIRatingDetailsAsync()
        {
            DefectWorkOrder defectDetails = null;
            // Releasing the previous token cancels any earlier load before a new one starts. A
            // cancelled load returns null, and no dialog opens.
            ReleaseCurrentCancelationToken();
            // The reopen-history, off-hire and risk-rejection loads also release the base's
            // current token before they start. All of these loads share one current-token slot on
            // the row.
            var token = GetCurrentCancellationToken();
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy count goes
            // back down whether the call completes, is cancelled or throws.
            AddIsBusy();
            try
            {
                defectDetails = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderDetail(DwoId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The dialog opens only if the detail loaded. A cancelled or failed lookup shows
            // nothing.
            if (defectDetails != null)
            {
                // The loaded work order is wrapped in a DefectWorkOrderViewModel and passed as the
                // dialog's template model. The module id marks the defect manager as the source of
                // the VOI rating.
                CommonViewNavigationParameter param = new CommonViewNavigationParameter()
                {
                    VesselId = _vesselId,
                    SourcePrimaryKeyId = DwoId,
                    ModuleId = EnumsHelper.GetKeyValue(VOISource.DefectManager),
                    TemplateViewModel = new DefectWorkOrderViewModel(defectDetails, NavigationContext)
                };

                VMService.ModuleNavigationService.Common.NavigateViewVOIRatingDetailsDialogView(NavigationContext, param);
            }
        }

        private async Task GetReopenHistoryDetailsAsync()
        {
            // Busy is raised before the id check, so it is also balanced by the finally block when
            // no request is sent.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // This path creates a new token instead of getting the current one, unlike the VOI and
            // off-hire loads.
            var token = CreateCurrentCancelationToken();

            ReportWorkDoneReopenDetail response = null;
            try
            {
                // Both ids are required, otherwise no request is made and DefectReopenDetails
                // keeps its previous value.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(DwoId))
                {
                    response = await VMService.DataService.SSDefectManagerAPI.GetReportWorkDoneLastReopenDetail(_vesselId, DwoId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                // Any earlier reopen details are replaced without a Cleanup call. In practice
                // ShowReopenDetails only fetches while the value is null.
                DefectReopenDetails = new ReportWorkDoneReopenDetailViewModel(response, NavigationContext);
            }
        }

        /// <summary>
        /// A risk factor of 1–2 maps to Low, 3–4 to Medium and 5–6 to High. Zero, negative or
        /// larger values fall back to Low rather than None.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            // For example, a MaxRiskFactor of 4 gives Medium, and 7 gives Low through the default
            // case.
            switch (riskCount)
            {
                case 1:
                    return KPI.Low;
                case 2:
                    return KPI.Low;
                case 3:
                    return KPI.Medium;
                case 4:
                    return KPI.Medium;
                case 5:
                    return KPI.High;
                case 6:
                    return KPI.High;
                default:
                    return KPI.Low;
            }
        }

        /// <summary>
        /// If neither branch matches, for example when OpenActionsCount is negative,
        /// ManageActionColor keeps its previous value.
        /// </summary>
        private void SetManageActionColor()
        {
            //   “All actions count 0” - Grey,
            //  “All actions count > 0 & Open actions count == 0”- Green & “All actions count > 0 & Open actions count > 0” - Orange, respectively

            if (AllActionsCount == 0)
            {
                ManageActionColor = KPI.None;
            }
            else if (AllActionsCount > 0 && OpenActionsCount == 0)
            {
                // For example, 5 actions with 0 open gives Good, and 5 with 2 open gives Medium. A
                // null count in either value matches no branch, because lifted comparisons with
                // null give false, so the colour stays at its initial None.
                ManageActionColor = KPI.Good;
            }
            else if (AllActionsCount > 0 && OpenActionsCount > 0)
            {
                ManageActionColor = KPI.Medium;
            }
        }

        /// <summary>
        /// The fetch is skipped only when the break-in list has items and DefectImpactDetails is
        /// non-null and non-empty. The || short-circuits, so Any() on DefectImpactDetails runs only
        /// after the null check inside the parentheses has passed.
        /// </summary>
        private void GetLinkedOffHireDetails()
        {
            // The fetch runs when the break-in list is null or empty, or when DefectImpactDetails
            // is null or empty. Because of how the negation is grouped, a null DefectImpactDetails
            // with a filled list reaches DefectImpactDetails.Any().
            if (!(LinkedBreakInList != null && LinkedBreakInList.Any() &&
                DefectImpactDetails != null) || !DefectImpactDetails.Any())
            {
                // The task is discarded, so exceptions other than cancellation are not observed by
                // the caller.
                _ = GetLinkedOffHireDetailsAsync();
            }
        }

        private async Task GetLinkedOffHireDetailsAsync()
        {
            // With no work order id, no request is sent and the busy count is not touched.
            // Existing lists are also left as they are.
            if (!string.IsNullOrWhiteSpace(DwoId))
            {
                AddIsBusy();
                // Stale results are dropped before the request is made. This means a cancelled or
                // empty response leaves LinkedBreakInList null, and the null clears any earlier
                // list on the next check.
                if (_linkedBreakInList != null)
                {
                    _linkedBreakInList.Clear();
                    _linkedBreakInList = null;
                }

                // The request is built before the token is released, but it does not depend on the
                // token.
                var request = GetVesModuleAssociationRequest();
                List<BreakInHeaderResponse> response = null;

                // Any earlier request on this row is cancelled first, so only the latest response
                // is applied.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                try
                {
                    // The association request identifies this defect by its vessel and DwoId. It
                    // is built by GetVesModuleAssociationRequest.
                    response = await VMService.DataService.SSMarineAPI.GetLinkedBreakInPassageDetails(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // An empty response is treated the same as no response, and no list is created.
                DefectImpactDetails = response;
                // For example, two returned records give a list of two
                // BreakInHeaderResponseViewModel rows, each sharing this row's navigation context.
                if (response != null && response.Any())
                {
                    // Each break-in row is given the close action so that it can close this row's
                    // off-hire callout.
                    LinkedBreakInList = new List<BreakInHeaderResponseViewModel>(response.Select(x => new BreakInHeaderResponseViewModel(x, NavigationContext)
                    {
                        CloseOffHireVCaloutAction = CloseOffHireVCalout
                    }));
                }
            }
        }

        /// <summary>
        /// This describes the defect manager record with DwoId as the source and the voyage
        /// break-in table as the related side. RelatedId is left null, so no single related record
        /// is named.
        /// </summary>
        private VesModuleAssociationDetail GetVesModuleAssociationRequest()
        {
            return new VesModuleAssociationDetail()
            {
                VesId = _vesselId,
                RelatedId = null,
                SourceId = DwoId,
                RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VoyageBreakIn),
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectManager),
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.RelatedDataView),
                IsSource = false,
            };
        }

        /// <summary>
        /// Notify parent view about the property is selected
        /// </summary>
        private void RaiseOnSelectionChanged()
        {
            // With no handler attached, the call does nothing. When a handler exists, it runs
            // synchronously before this method returns.
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// Notify parent view about any list data changed
        /// </summary>
        private void RaiseOnListChanged()
        {
            if (RefreshListOnChanged != null)
            {
                // This is run by the HSE screen through SaveAction, so the parent's refresh
                // happens after a save there.
                RefreshListOnChanged();
            }
        }

        private void AddHseSafetyPrecautions()
        {
            // The component and system area come from PtrId and PgrId, the source is this work
            // order, and ParentId is the defect ID.
            PMSNavigationParameter param = new PMSNavigationParameter()
            {
                VesselId = VesselId,
                ComponentId = PtrId,
                SystemAreaId = PgrId,
                SourceId = DwoId,
                SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.PlannedMaintenance),
                ParentId = ID,
                SaveAction = RaiseOnListChanged,
                SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.DefectManager),
                IsInViewMode = StatusId != EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Open),
            };

            // The screen opens even when the status puts it in view mode, so non-Open defects can
            // still view linked assessments.
            VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, param);
        }

        /// <summary>
        /// Only the risk and safety rejection event is requested, and only the first entry returned
        /// is used.
        /// </summary>
        private async Task GetDefectAuditLogDetail()
        {
            List<DefectAuditLogDetail> response = null;
            DefectAuditLogRequest request = new DefectAuditLogRequest()
            {
                DwoId = DwoId,
                EventIds = new List<string>() { EnumsHelper.GetKeyValue(HotelDefectAuditLogEventType.RiskAndSafetyAcknowledgementRejected) },
            };

            ReleaseCurrentCancelationToken();
            // A cancelled request leaves the response null. It then goes to the else branch, and
            // the earlier detail is replaced by an empty model.
            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetDefectAuditLogDetail(request, token);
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
                // When several rejection entries come back, only the first in the service's order
                // is shown.
                _riskAndSafetyAcknowledgementDetail = new DefectAuditLogDetailViewModel(response.FirstOrDefault(), NavigationContext);
                RaisePropertyChanged(() => RiskAndSafetyAcknowledgementDetail);
            }
            else
            {
                // When nothing is returned, an empty detail model is still set so that bindings
                // always have an object.
                _riskAndSafetyAcknowledgementDetail = new DefectAuditLogDetailViewModel(NavigationContext);
                RaisePropertyChanged(() => RiskAndSafetyAcknowledgementDetail);
            }
        }

        /// <summary>
        /// The command and callback references are released so that the row no longer holds its
        /// handlers. Child view models are cleaned up before they are released.
        /// </summary>
        public override void Cleanup()
        {
            // The null checks only guard the assignment, and clearing an already null field would
            // have the same effect.
            if (_navigateRequisitionCommand != null)
            {
                _navigateRequisitionCommand = null;
            }
            if (_navigateRescheduleHistoryCommand != null)
            {
                _navigateRescheduleHistoryCommand = null;
            }
            if (SelectedCategoryComponent != null)
            {
                // The child is cleaned up before the reference is dropped, so it can release its
                // own resources first.
                SelectedCategoryComponent.Cleanup();
                SelectedCategoryComponent = null;
            }
            if (LinkedBreakInList != null)
            {
                // This goes through the property, so a change notice for LinkedBreakInList is
                // raised during cleanup.
                LinkedBreakInList = null;
            }
            if (_portCallout != null)
            {
                // The callout is cleared through its field, so unlike LinkedBreakInList no change
                // notice is raised for PortCallout.
                _portCallout.Cleanup();
                _portCallout = null;
            }
            if (DefectReopenDetails != null)
            {
                DefectReopenDetails.Cleanup();
                // This also goes through the property and raises a change notice for
                // DefectReopenDetails.
                DefectReopenDetails = null;
            }

            _showReopenDetailsCommand = null;
            _hdmComponentDefectDetailsCommand = null;
            _viewVOIRatingDetailsCommand = null;
            _navigateRelatedEquipmentSpareCommand = null;
            _getLinkedOffHireDetailsCommand = null;
            OnSelectionChanged = null;
            // Base cleanup runs last, after this row has released its own children and delegates.
            base.Cleanup();
        }

        /// <summary>
        /// RequisitionCount is stored on the entity, and changing it does not affect whether the
        /// requisition command can run.
        /// </summary>
        public int? RequisitionCount
        {
            get => Entity?.RequisitionCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequisitionCount, value))
                    {
                        Entity.RequisitionCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequisitionCount);
                }
            }
        }

        /// <summary>
        /// The setters below follow the same pattern: they do nothing without an entity, and they
        /// mark the row dirty only on a real change.
        /// </summary>
        public DateTime? StartDate
        {
            get => Entity?.StartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        /// <summary>
        /// EstimatedCompleteDate is read once by OnInitialised for both the overdue flag and the
        /// reschedule day count. Later edits here update neither.
        /// </summary>
        public DateTime? EstimatedCompleteDate
        {
            get => Entity?.EstimatedCompleteDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EstimatedCompleteDate, value))
                    {
                        Entity.EstimatedCompleteDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstimatedCompleteDate);
                }
            }
        }

        public DateTime? ActualCompleteDate
        {
            get => Entity?.ActualCompleteDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualCompleteDate, value))
                    {
                        Entity.ActualCompleteDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualCompleteDate);
                }
            }
        }

        public bool? IsCritical
        {
            get => Entity?.IsCritical;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// Together with DamageFormNumber, this decides DefectDamageFormNumber. That derived
        /// property raises no notice of its own when this value changes.
        /// </summary>
        public bool? IncludeInDamageForm
        {
            get => Entity?.IncludeInDamageForm;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IncludeInDamageForm, value))
                    {
                        Entity.IncludeInDamageForm = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncludeInDamageForm);
                }
            }
        }

        /// <summary>
        /// Together with GuaranteeClaimCode, this decides GuaranteeClaimNumber, which OnInitialised
        /// uses for the HSE icon.
        /// </summary>
        public bool? GuaranteeClaimRequired
        {
            get => Entity?.GuaranteeClaimRequired;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GuaranteeClaimRequired, value))
                    {
                        Entity.GuaranteeClaimRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GuaranteeClaimRequired);
                }
            }
        }

        public decimal? DefectNumberSortIndex
        {
            get => Entity?.DefectNumberSortIndex;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefectNumberSortIndex, value))
                    {
                        Entity.DefectNumberSortIndex = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefectNumberSortIndex);
                }
            }
        }

        public decimal? DamageNumberSortIndex
        {
            get => Entity?.DamageNumberSortIndex;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DamageNumberSortIndex, value))
                    {
                        Entity.DamageNumberSortIndex = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DamageNumberSortIndex);
                }
            }
        }

        public decimal? GuaranteeNumberSortIndex
        {
            get => Entity?.GuaranteeNumberSortIndex;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GuaranteeNumberSortIndex, value))
                    {
                        Entity.GuaranteeNumberSortIndex = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GuaranteeNumberSortIndex);
                }
            }
        }

        public int? RescheduleCount
        {
            get => Entity?.RescheduleCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RescheduleCount, value))
                    {
                        Entity.RescheduleCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduleCount);
                }
            }
        }

        /// <summary>
        /// OnInitialised may clear this value through the setter when it equals the estimated date.
        /// The entity itself then holds null for the original due date.
        /// </summary>
        public DateTime? OriginalDueDate
        {
            get => Entity?.OriginalDueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OriginalDueDate, value))
                    {
                        Entity.OriginalDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalDueDate);
                }
            }
        }

        public string DamageFormNumber
        {
            get => Entity?.DamageFormNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DamageFormNumber, value))
                    {
                        Entity.DamageFormNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DamageFormNumber);
                }
            }
        }

        public string OffHirePeriod
        {
            get => Entity?.OffHirePeriod;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffHirePeriod, value))
                    {
                        Entity.OffHirePeriod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffHirePeriod);
                }
            }
        }

        /// <summary>
        /// NavigateRelatedEquipmentSpare reads this value and navigates only when it is above zero.
        /// </summary>
        public int? RelatedEquipmentSpareCount
        {
            get => Entity?.RelatedEquipmentSpareCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RelatedEquipmentSpareCount, value))
                    {
                        Entity.RelatedEquipmentSpareCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelatedEquipmentSpareCount);
                }
            }
        }

        /// <summary>
        /// PosId is passed to the port callout when the callout is first created.
        /// </summary>
        public string PosId
        {
            get => Entity?.PosId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PosId);
                }
            }
        }

        public string HdwId
        {
            get => Entity?.HdwId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HdwId, value))
                    {
                        Entity.HdwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HdwId);
                }
            }
        }

        /// <summary>
        /// This is passed as StatusId when the hotel defect editor is opened.
        /// </summary>
        public string HotelDefectStatus
        {
            get => Entity?.HotelDefectStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HotelDefectStatus, value))
                    {
                        Entity.HotelDefectStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HotelDefectStatus);
                }
            }
        }

        /// <summary>
        /// SetManageActionColor reads this value once, during construction. Later changes do not
        /// recolour the manage action indicator.
        /// </summary>
        public int? AllActionsCount
        {
            get => Entity?.AllActionsCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllActionsCount, value))
                    {
                        Entity.AllActionsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllActionsCount);
                }
            }
        }

        public int? OpenActionsCount
        {
            get => Entity?.OpenActionsCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OpenActionsCount, value))
                    {
                        Entity.OpenActionsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OpenActionsCount);
                }
            }
        }

        /// <summary>
        /// Unlike the entity-backed properties, this is local UI state. It raises a change notice
        /// on every set, even when the value does not change, and it never marks the row dirty.
        /// </summary>
        public bool OffhireVCalloutIsOpen
        {
            get { return _offhireVCalloutIsOpen; }
            set
            {
                _offhireVCalloutIsOpen = value;
                RaisePropertyChanged(() => OffhireVCalloutIsOpen);
            }
        }

        /// <summary>
        /// OffHireTimePeriod reads this value. A null here leaves that text starting with a space.
        /// </summary>
        public int? OffHireTime
        {
            get => Entity?.OffHireTime;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffHireTime, value))
                    {
                        Entity.OffHireTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffHireTime);
                }
            }
        }

        public DateTime? RequestedDueDate
        {
            get => Entity?.RequestedDueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedDueDate, value))
                    {
                        Entity.RequestedDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedDueDate);
                }
            }
        }

        public DateTime? RescheduledDueDate
        {
            get => Entity?.RescheduledDueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RescheduledDueDate, value))
                    {
                        Entity.RescheduledDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduledDueDate);
                }
            }
        }

        public DateTime? PosStartDate
        {
            get => Entity?.PosStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PosStartDate, value))
                    {
                        Entity.PosStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PosStartDate);
                }
            }
        }

        public DateTime? PosEndDate
        {
            get => Entity?.PosEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PosEndDate, value))
                    {
                        Entity.PosEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PosEndDate);
                }
            }
        }

        /// <summary>
        /// The hour and minute values are separate from OffHireTime, and OffHireTimePeriod does not
        /// use them.
        /// </summary>
        public int? OffHireTimeHours
        {
            get => Entity?.OffHireTimeHours;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffHireTimeHours, value))
                    {
                        Entity.OffHireTimeHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffHireTimeHours);
                }
            }
        }

        public int? OffHireTimeMinutes
        {
            get => Entity?.OffHireTimeMinutes;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffHireTimeMinutes, value))
                    {
                        Entity.OffHireTimeMinutes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffHireTimeMinutes);
                }
            }
        }

        public int? VoiRatingValue
        {
            get => Entity?.VoiRatingValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VoiRatingValue, value))
                    {
                        Entity.VoiRatingValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoiRatingValue);
                }
            }
        }

        public DateTime? ReportedDate
        {
            get => Entity?.ReportedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportedDate, value))
                    {
                        Entity.ReportedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportedDate);
                }
            }
        }

        /// <summary>
        /// MaxRiskColor is set from this value only at construction, and only when
        /// MaxRiskFactorRatId is also present.
        /// </summary>
        public int? MaxRiskFactor
        {
            get => Entity?.MaxRiskFactor;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaxRiskFactor, value))
                    {
                        Entity.MaxRiskFactor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxRiskFactor);
                }
            }
        }

        public bool? IsOffHireLinked
        {
            get => Entity?.IsOffHireLinked;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOffHireLinked, value))
                    {
                        Entity.IsOffHireLinked = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOffHireLinked);
                }
            }
        }

        #region Internal method

        /// <summary>
        /// This runs once, at the end of the constructor and before the creator can set VesselId or
        /// the parent delegates, so nothing here may depend on them. If the entity is null, every
        /// property reads null, and all flags stay false and all KPIs stay None.
        /// </summary>
        private void OnInitialised()
        {
            // When the original due date equals the estimated completion date, the defect was
            // never rescheduled. The original date is cleared so that no reschedule is shown and
            // TotalRescheduleDays stays null.
            if (OriginalDueDate != null && EstimatedCompleteDate != null && OriginalDueDate == EstimatedCompleteDate)
            {
                // For example, an original and an estimated date both of 1 March lead here. The
                // original date is cleared, and no reschedule is shown.
                OriginalDueDate = null;

                // Overdue shows only when the estimated completion date is before today and the
                // status is Open, Complete, On Board Completion or Close. Any other status, or a
                // null estimated date, leaves it hidden.
                _isOverDueVisible = EstimatedCompleteDate < DateTime.Now.Date && !string.IsNullOrWhiteSpace(StatusId)
                    && (!(!StatusId.Equals(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Open)) &&
                        !StatusId.Equals(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Complete)) &&
                        !StatusId.Equals(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.OnBoardCompletion))
                       ) || StatusId.Equals(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Close)));
            }
            else
            {
                // Convert.ToInt32 rounds halves to the nearest even number. A gap of 14.5 days
                // gives 14 and 15.5 gives 16, which can happen when the dates carry time parts.
                if (OriginalDueDate != null && EstimatedCompleteDate != null)
                {
                    // Reschedule days are the rounded whole-day difference between the estimated
                    // completion date and the original due date. For example, an original date of
                    // 1 March and an estimated date of 15 March give 14, shown as "14 Days". The
                    // result is negative when the estimate is earlier than the original date.
                    TotalRescheduleDays = Convert.ToInt32((EstimatedCompleteDate - OriginalDueDate).Value.TotalDays);
                }

                // This uses the same overdue rule as the branch above; the two copies must be
                // changed together.
                _isOverDueVisible = EstimatedCompleteDate < DateTime.Now.Date && !string.IsNullOrWhiteSpace(StatusId)
                     && (!(!StatusId.Equals(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Open)) &&
                        !StatusId.Equals(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Complete)) &&
                        !StatusId.Equals(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.OnBoardCompletion))
                       ) || StatusId.Equals(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Close)));
            }

            // IsCocRequired is set to true only for these two statuses. Any other status leaves it
            // at its default of false, because nothing here resets it.
            if (!string.IsNullOrWhiteSpace(DalIdCocStatus) &&
                 (DalIdCocStatus == EnumsHelper.GetKeyValue(DefectCocStatus.AwaitingClassNotification)
                 || DalIdCocStatus == EnumsHelper.GetKeyValue(DefectCocStatus.CocIssued)))
            {
                _isCocRequired = true;
                RaisePropertyChanged(() => IsCocRequired);

                // Awaiting notification maps to Medium (amber) and an issued certificate maps to
                // Low. Any other status leaves the KPI at None and the tooltip at null.
                if (DalIdCocStatus == EnumsHelper.GetKeyValue(DefectCocStatus.AwaitingClassNotification))
                {
                    CocStatusKPI = KPI.Medium;
                    _cocStatusTooltip = "Awaiting Class Notification/Update";
                }
                else
                {
                    CocStatusKPI = KPI.Low;
                    _cocStatusTooltip = "CoC Issued";
                }
                RaisePropertyChanged(() => CocStatusTooltip);
            }

            // Flag status is compared against the CoC status keys, so a flag value counts only
            // when it matches Awaiting Class Notification or CoC Issued. Unlike the CoC block,
            // this block does not set IsCocRequired.
            if (!string.IsNullOrWhiteSpace(DalIdFlagStatus) &&
                (DalIdFlagStatus == EnumsHelper.GetKeyValue(DefectCocStatus.AwaitingClassNotification) ||
                DalIdFlagStatus == EnumsHelper.GetKeyValue(DefectCocStatus.CocIssued)))
            {
                // The flag values go through the property setters, so each one raises its own
                // change notice. The CoC tooltip above is written to the field and raised
                // separately.
                if (DalIdFlagStatus == EnumsHelper.GetKeyValue(DefectCocStatus.AwaitingClassNotification))
                {
                    FlagStatusKPI = KPI.Medium;
                    FlagStatusTooltip = "Awaiting Flag Notification/Update";
                }
                else
                {
                    FlagStatusKPI = KPI.Low;
                    FlagStatusTooltip = "Dispensation / Equivalence Issued";
                }
            }

            // The reopen comment flag is only ever turned on here, never off. A row built with
            // another status keeps it false.
            if (!string.IsNullOrWhiteSpace(StatusId)
               && StatusId.Equals(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Reopen)))
            {
                _isShowReopenComment = true;
                RaisePropertyChanged(() => IsShowReopenComment);
            }

            // Max Risk Factor should not display if RA not presend on the DEM, is device being used in risk asessment module
            if (!string.IsNullOrWhiteSpace(MaxRiskFactorRatId) && MaxRiskFactor.HasValue)
            {
                // For example, a rating id with a MaxRiskFactor of 5 gives High. A null or empty
                // rating id leaves MaxRiskColor at None whatever the factor is.
                MaxRiskColor = GetRiskColor(MaxRiskFactor.Value);
            }

            // The HSE icon shows only for Open defects with no risk assessment and no guarantee
            // claim number. GuaranteeClaimNumber is null unless GuaranteeClaimRequired is true, so
            // a claim code on its own does not hide the icon.
            if (string.IsNullOrWhiteSpace(MaxRiskFactorRatId) && !string.IsNullOrWhiteSpace(StatusId)
                && StatusId == EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Open) && string.IsNullOrWhiteSpace(GuaranteeClaimNumber)) // Apart from Complete/Closed
            {
                // For example, an Open defect with no rating id and GuaranteeClaimRequired false
                // shows the icon. The same defect with GuaranteeClaimRequired true and a claim
                // code hides it.
                _isAddHSEIconVisible = true;
                RaisePropertyChanged(() => IsAddHSEIconVisible);
            }
            else
            {
                _isAddHSEIconVisible = false;
                RaisePropertyChanged(() => IsAddHSEIconVisible);
            }

            // This runs last so the action colour reflects the counts as they were loaded.
            SetManageActionColor();
        }
        #endregion

        /// <summary>
        /// VesselId is local to the view model, so setting it neither marks the row dirty nor
        /// changes the entity.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Setting this raises a notice only for TotalRescheduleDays itself, not for the
        /// RescheduledDays text built from it.
        /// </summary>
        public int? TotalRescheduleDays
        {
            get { return _totalRescheduleDays; }
            set
            {
                _totalRescheduleDays = value;
                RaisePropertyChanged(() => TotalRescheduleDays);
            }
        }

        /// <summary>
        /// InitialisePortCallout assigns this through the property, so the binding is told when the
        /// callout appears.
        /// </summary>
        public CommonPortCallHeaderCallout PortCallout
        {
            get { return _portCallout; }
            set
            {
                _portCallout = value;
                RaisePropertyChanged(() => PortCallout);
            }
        }

        public bool IsCocRequired
        {
            get { return _isCocRequired; }
            set
            {
                _isCocRequired = value;
                RaisePropertyChanged(() => IsCocRequired);
            }
        }

        /// <summary>
        /// Medium is used for awaiting class notification and Low for an issued certificate. None
        /// means neither status applied when the row was built.
        /// </summary>
        public KPI CocStatusKPI
        {
            get { return _cocStatusKPI; }
            set
            {
                _cocStatusKPI = value;
                RaisePropertyChanged(() => CocStatusKPI);
            }
        }

        public string CocStatusTooltip
        {
            get { return _cocStatusTooltip; }
            set
            {
                _cocStatusTooltip = value;
                RaisePropertyChanged(() => CocStatusTooltip);
            }
        }

        public bool IsShowReopenComment
        {
            get { return _isShowReopenComment; }
            set
            {
                _isShowReopenComment = value;
                RaisePropertyChanged(() => IsShowReopenComment);
            }
        }

        /// <summary>
        /// ShowReopenDetails sets this once from the loaded history, and Cleanup cleans it up and
        /// then clears it.
        /// </summary>
        public ReportWorkDoneReopenDetailViewModel DefectReopenDetails
        {
            get { return _defectReopenDetails; }
            set
            {
                _defectReopenDetails = value;
                RaisePropertyChanged(() => DefectReopenDetails);
            }
        }

        public string FlagStatusTooltip
        {
            get { return _flagStatusTooltip; }
            set
            {
                _flagStatusTooltip = value;
                RaisePropertyChanged(() => FlagStatusTooltip);
            }
        }

        /// <summary>
        /// FlagStatusKPI is set from DalIdFlagStatus, which is compared against the CoC status
        /// keys.
        /// </summary>
        public KPI FlagStatusKPI
        {
            get { return _flagStatusKPI; }
            set
            {
                _flagStatusKPI = value;
                RaisePropertyChanged(() => FlagStatusKPI);
            }
        }

        public KPI MaxRiskColor
        {
            get { return _maxRiskColor; }
            set
            {
                _maxRiskColor = value;
                RaisePropertyChanged(() => MaxRiskColor);
            }
        }

        /// <summary>
        /// SetManageActionColor sets this at construction from the all and open action counts.
        /// </summary>
        public KPI ManageActionColor
        {
            get { return _manageActionColor; }
            set
            {
                _manageActionColor = value;
                RaisePropertyChanged(() => ManageActionColor);
            }
        }

        public List<BreakInHeaderResponseViewModel> LinkedBreakInList
        {
            get { return _linkedBreakInList; }
            set
            {
                _linkedBreakInList = value;
                RaisePropertyChanged(() => LinkedBreakInList);
            }
        }

        /// <summary>
        /// The break-in records (off-hire impact) the service returned for this defect.
        /// </summary>
        public List<BreakInHeaderResponse> DefectImpactDetails
        {
            get { return _defectImpactDetails; }
            set
            {
                _defectImpactDetails = value;
                RaisePropertyChanged(() => DefectImpactDetails);
            }
        }

        /// <summary>
        /// OnInitialised writes the field directly and then raises this property's change notice.
        /// </summary>
        public bool IsAddHSEIconVisible
        {
            get { return _isAddHSEIconVisible; }
            set
            {
                _isAddHSEIconVisible = value;
                RaisePropertyChanged(() => IsAddHSEIconVisible);
            }
        }

        /// <summary>
        /// GetDefectAuditLogDetail fills this with the first returned rejection entry, or with an
        /// empty model when the load yields nothing.
        /// </summary>
        public DefectAuditLogDetailViewModel RiskAndSafetyAcknowledgementDetail
        {
            get { return _riskAndSafetyAcknowledgementDetail; }
            set
            {
                _riskAndSafetyAcknowledgementDetail = value;
                RaisePropertyChanged(() => RiskAndSafetyAcknowledgementDetail);
            }
        }

        /// <summary>
        /// DwoId keys almost every command and load in this row. When it is empty, the work basket,
        /// spare, off-hire and HSE actions do nothing or are disabled.
        /// </summary>
        public string DwoId
        {
            get { return Entity != null ? Entity.DwoId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DwoId);
                }
            }
        }

        /// <summary>
        /// StatusId holds the status key and is compared with GetKeyValue results. Status, below,
        /// holds display text and is compared with descriptions.
        /// </summary>
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusId);
                }
            }
        }

        /// <summary>
        /// IsRwdEnable reads this text form of the status, not StatusId.
        /// </summary>
        public string Status
        {
            get { return Entity != null ? Entity.Status : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Status);
                }
            }
        }

        public string GuaranteeClaimCode
        {
            get { return Entity != null ? Entity.GuaranteeClaimCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GuaranteeClaimCode, value))
                    {
                        Entity.GuaranteeClaimCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GuaranteeClaimCode);
                }
            }
        }

        /// <summary>
        /// PgrId is sent as the system area id to the HSE screen and passed to the defect detail
        /// screen.
        /// </summary>
        public string PgrId
        {
            get { return Entity != null ? Entity.PgrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PgrId);
                }
            }
        }

        /// <summary>
        /// PtrId is sent as the component id to the HSE screen and passed to the defect detail
        /// screen.
        /// </summary>
        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PtrId);
                }
            }
        }

        /// <summary>
        /// OnInitialised checks this value against the awaiting notification and CoC issued keys to
        /// set IsCocRequired and the CoC KPI.
        /// </summary>
        public string DalIdCocStatus
        {
            get { return Entity != null ? Entity.DalIdCocStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DalIdCocStatus, value))
                    {
                        Entity.DalIdCocStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DalIdCocStatus);
                }
            }
        }

        /// <summary>
        /// GetPortFullName joins this value with PortName.
        /// </summary>
        public string CountryCode
        {
            get { return Entity != null ? Entity.CountryCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryCode, value))
                    {
                        Entity.CountryCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryCode);
                }
            }
        }

        public string StatusDescription
        {
            get { return Entity != null ? Entity.StatusDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }

        public string DalIdFlagStatus
        {
            get { return Entity != null ? Entity.DalIdFlagStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DalIdFlagStatus, value))
                    {
                        Entity.DalIdFlagStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DalIdFlagStatus);
                }
            }
        }

        /// <summary>
        /// When this rating id is present, MaxRiskColor is coloured and the HSE icon is hidden.
        /// When it is empty, the reverse happens for Open defects without a guarantee claim number.
        /// </summary>
        public string MaxRiskFactorRatId
        {
            get { return Entity != null ? Entity.MaxRiskFactorRatId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxRiskFactorRatId, value))
                    {
                        Entity.MaxRiskFactorRatId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxRiskFactorRatId);
                }
            }
        }

        public string PortName
        {
            get { return Entity != null ? Entity.PortName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }
        /// <summary>
        /// The base receives the entity and context first, so the entity-backed properties that
        /// OnInitialised reads already resolve when it runs. EnableGenericNavigation is assigned
        /// before that call.
        /// </summary>
        public DefectWorkBasketResponseViewModel(DefectWorkBasketResponse entity, Services.INavigationContext context, bool isStartMarkingDirty = true, bool enableGenericNavigation = true)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // EnableGenericNavigation has only a getter, so this constructor is the only place its
            // value is set.
            EnableGenericNavigation = enableGenericNavigation;
            OnInitialised();
        }

        /// <summary>
        /// Whether the row may be opened through the generic navigation; given by the creator.
        /// </summary>
        public bool EnableGenericNavigation { get; }

        /// <summary>
        /// Like VesselId, this is local UI state that is not stored on the entity, and setting it
        /// does not mark the row dirty.
        /// </summary>
        public bool IsAlreadyLinked
        {
            get { return _isAlreadyLinked; }
            set
            {
                _isAlreadyLinked = value;
                RaisePropertyChanged(() => IsAlreadyLinked);
            }
        }

        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }

        /// <summary>
        /// This backing field is separate from _isComponentRelatedDefect. IsComponentRelatedDefect
        /// reads and writes only this one.
        /// </summary>
        private bool _isComponentRelatedDefectValue;

        public bool IsComponentRelatedDefect
        {
            get { return _isComponentRelatedDefectValue; }
            // Set raises the change notice only when the value actually differs, unlike the
            // hand-written local setters above, which raise on every assignment.
            set { Set(() => IsComponentRelatedDefect, ref _isComponentRelatedDefectValue, value); }
        }

        public string Responsibility
        {
            get { return Entity != null ? Entity.Responsibility : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Responsibility, value))
                    {
                        Entity.Responsibility = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Responsibility);
                }
            }
        }
        /// <summary>
        /// Whether the defect's report of work done is to be opened once the defect is saved.
        /// </summary>
        public bool NavigateToRwd
        {
            get { return _navigateToRwd; }
            // Set compares the old and new values and skips the change notice when they are equal.
            set { Set(() => NavigateToRwd, ref _navigateToRwd, value); }
        }

        /// <summary>
        /// OnInitialised writes the backing field directly during construction. Later writes
        /// through this setter raise a change notice only when the value changes.
        /// </summary>
        public bool IsOverDueVisible
        {
            get { return _isOverDueVisible; }
            set { Set(() => IsOverDueVisible, ref _isOverDueVisible, value); }
        }

        /// <summary>
        /// This setter and the similar ones after it in this class raise the change notice even
        /// when there is no entity. The earlier setters only raise when an entity exists.
        /// </summary>
        public string AccountCode
        {
            get { return Entity != null ? Entity.AccountCode : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.AccountCode, value))
                {
                    Entity.AccountCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AccountCode);
            }
        }

        public string Category
        {
            get { return Entity != null ? Entity.Category : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.Category, value))
                {
                    Entity.Category = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Category);
            }
        }

        public string DefectName
        {
            get { return Entity != null ? Entity.DefectName : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.DefectName, value))
                {
                    Entity.DefectName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DefectName);
            }
        }

        public string DefectNumber
        {
            get { return Entity != null ? Entity.DefectNumber : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.DefectNumber, value))
                {
                    Entity.DefectNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DefectNumber);
            }
        }

        public string Priority
        {
            get { return Entity != null ? Entity.Priority : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.Priority, value))
                {
                    Entity.Priority = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Priority);
            }
        }

        public string SiteTypeDescription
        {
            get { return Entity != null ? Entity.SiteTypeDescription : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.SiteTypeDescription, value))
                {
                    Entity.SiteTypeDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SiteTypeDescription);
            }
        }

        public string YardGuaranteeClaimNumber
        {
            get { return Entity != null ? Entity.YardGuaranteeClaimNumber : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.YardGuaranteeClaimNumber, value))
                {
                    Entity.YardGuaranteeClaimNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => YardGuaranteeClaimNumber);
            }
        }

        /// <summary>
        /// A call with just an entity and a context binds to this overload. It forwards true for
        /// isStartMarkingDirty and leaves enableGenericNavigation at its default of true.
        /// </summary>
        public DefectWorkBasketResponseViewModel(DefectWorkBasketResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        public string ComponentId
        {
            get { return Entity != null ? Entity.ComponentId : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.ComponentId, value))
                {
                    Entity.ComponentId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ComponentId);
            }
        }

        /// <summary>
        /// Like the setters around it, this writes to the entity and marks the row dirty only when
        /// an entity exists and the value differs.
        /// </summary>
        public string DwcId
        {
            get { return Entity != null ? Entity.DwcId : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.DwcId, value))
                {
                    Entity.DwcId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DwcId);
            }
        }

        public string SiteTypeId
        {
            get { return Entity != null ? Entity.SiteTypeId : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.SiteTypeId, value))
                {
                    Entity.SiteTypeId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SiteTypeId);
            }
        }

        /// <summary>
        /// VoiRatingId is kept apart from VoiRatingValue, and neither one is read by the VOI rating
        /// command, which loads the work order by DwoId instead.
        /// </summary>
        public string VoiRatingId
        {
            get { return Entity != null ? Entity.VoiRatingId : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.VoiRatingId, value))
                {
                    Entity.VoiRatingId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VoiRatingId);
            }
        }
    }
}
