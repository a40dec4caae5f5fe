/*
 * Prepares the "add inspection" details tab for a new record and loads the lookup lists it depends
 * on. InitialiseNewInspection pre-selects vessel, port, company and user from the `_entity` being
 * edited and sets the default checkboxes, then loads maintainer attributes and user details. The
 * selection-changed handlers copy lookup picks into view-model properties and `_entity`, and a
 * vessel change also reloads inspection types. The chosen inspection type drives the interval
 * label, the next due date and which of the PSC, OMV or general panels is shown. Department lists
 * are cached in `_onboardDepartments` and `_officeDepartments` so they are only fetched again when
 * the cache has been cleared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using Newtonsoft.Json;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Contracts.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Contracts.Custom.Maintainer;

namespace EvraTo.Framework.Inspection.ViewModel.Start.AddInspections
{
    public partial class AddInspectionDetailsTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Sets up a new inspection in three cases. If `_entity` already has a vessel, that vessel
        /// is selected and locked. If the view is a vessel view and the module has a current
        /// vessel, that vessel is selected and locked. Otherwise the vessel stays editable, and
        /// inspection types are not loaded here but through SelectedVesselChanged.
        /// </summary>
        private async Task InitialiseNewInspection()
        {
            if (!string.IsNullOrEmpty(_entity.VesselId))
            {
                // The lookup is resolved from the id first, so the null check on SelectedItem
                // below only falls back when the id could not be matched in the lookup.
                await VesselLookupControl.UpdateSelectionFromId(_entity.VesselId);
                await GetVesselHeaderDetail(_entity.VesselId);
                await GetInspectionTypes();
                // The fallback item is built from `_vesselDetail`, which is read only after
                // GetVesselHeaderDetail has completed. If `_vesselDetail` is also null, the lookup
                // is locked with no selection.
                if (VesselLookupControl != null && VesselLookupControl.SelectedItem == null)
                {
                    if (_vesselDetail != null)
                    {
                        VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper> { Entity = new VesselLookupWrapper(new VesselDetails { VesselId = _entity.VesselId, VesselName = _vesselDetail.Name, AccountingCompanyId = _vesselDetail.CoyId }, NavigationContext) };
                    }
                }
                // Lookup, search, filtering and the vessel field are all turned off, so the vessel
                // can't be changed for an inspection that was opened for a fixed vessel.
                VesselLookupControl.AllowLookup = false;
                VesselLookupControl.AllowSearch = false;
                VesselLookupControl.IsFilteringEnabled = false;
                IsVesselEnabled = false;
            }

            else if (IsVesselView && VMService.ModuleService.VesselDetails != null &&
                     !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
            {
                await VesselLookupControl.UpdateSelectionFromId(VMService.ModuleService.VesselDetails.VesselId);
                await GetVesselHeaderDetail(VMService.ModuleService.VesselDetails.VesselId);
                await GetInspectionTypes();
                VesselLookupControl.AllowLookup = false;
                VesselLookupControl.AllowSearch = false;
                VesselLookupControl.IsFilteringEnabled = false;
                IsVesselEnabled = false;
            }

            // Selects the first operation whose Key is true. First throws if Operations has no
            // such entry, so at least one must exist by this point.
            SelectedOperation = Operations.Where(x => x.Key).First();

            // Port, company and user selections are restored only when `_entity` carries their
            // ids; empty ids leave those lookups unselected.
            if (!string.IsNullOrEmpty(_entity.PortId))
                await PortLookupControl.UpdateSelectionFromId(_entity.PortId);
            if (!string.IsNullOrEmpty(_entity.CompanyId))
                await CompanyList.UpdateSelectionFromId(_entity.CompanyId);
            if (!string.IsNullOrEmpty(_entity.UserId))
                await UserLookupData.UpdateSelectionFromId(_entity.UserId);

            // Defaults for a new record: internal inspection, vessel and port checked, and both
            // department fields enabled.
            IsInternalInspectionChecked = true;
            IsVesselChecked = true;
            IsPortChecked = true;
            IsDepartMentEnabled = true;
            IsDepartMentMemberEnabled = true;
            // Defaults the detained answer to the yes/no option whose Value is false, or to null
            // if none exists.
            VesselDetained = _yesNoOptions.Where(x => !x.Value).FirstOrDefault();

            // Run last, after the inspection types have been loaded, because
            // GetInspectionMaintainerAttribute applies the required-date attribute of the selected
            // type's maintainer detail.
            await GetInspectionMaintainerAttribute();
            await GetUserDetails();
        }

        /// <summary>
        /// Fetches the detention status and required-date type attributes in one call, then splits
        /// the results by LookupCode. If the call is cancelled, the response stays null and neither
        /// list changes.
        /// </summary>
        private async Task GetInspectionMaintainerAttribute()
        {
            // The busy indicator is removed in finally, so it is cleared whether the call
            // succeeds, is cancelled or throws.
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            List<InspectionMaintainerAttributeDetail> response = null;
            try
            {
                response = await VMService.DataService.MaintainerService.GetInspectionMaintainerAttribute(new List<InspectionMaintainerAttribute>() { EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionMaintainerAttribute.DetentionStatus, EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionMaintainerAttribute.InspectionRequiredDateType }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                if (response.Any(r => r.LookupCode == EnumsHelper.GetKeyValue(InspectionMaintainerAttribute.DetentionStatus)))
                {
                    // Restores the saved detention status by matching IalId against the
                    // inspection's IalIdDetentionStatus; no match leaves SelectedDetentionStatus
                    // null.
                    DetentionStatusList = new List<InspectionMaintainerAttributeDetail>(response.Where(r => r.LookupCode == EnumsHelper.GetKeyValue(InspectionMaintainerAttribute.DetentionStatus)).ToList());
                    if (Inspection != null && Inspection.Entity != null)
                    {
                        SelectedDetentionStatus = DetentionStatusList.FirstOrDefault(a => a.IalId.Equals(Inspection.Entity.IalIdDetentionStatus));
                    }
                }
                if (response.Any(r => r.LookupCode == EnumsHelper.GetKeyValue(InspectionMaintainerAttribute.InspectionRequiredDateType)))
                {
                    List<InspectionMaintainerAttributeDetail> inspectionRequiredDateTypeList = new List<InspectionMaintainerAttributeDetail>(response.Where(r => r.LookupCode == EnumsHelper.GetKeyValue(InspectionMaintainerAttribute.InspectionRequiredDateType)).ToList());
                    // Rebuilt on every call and keyed by IalId. Each entry's Description holds the
                    // attributes as JSON. Entries with a blank Description are skipped, and Add
                    // throws if two entries share an IalId.
                    InspectionRequiredDateTypeAttributeList = new Dictionary<string, InspectionRequiredDateTypeAttributes>();
                    inspectionRequiredDateTypeList.ForEach(x =>
                    {
                        if (!string.IsNullOrWhiteSpace(x.Description))
                        {
                            var inspReqDate = JsonConvert.DeserializeObject<InspectionRequiredDateTypeAttributes>(x.Description);
                            InspectionRequiredDateTypeAttributeList.Add(x.IalId, inspReqDate);
                        }
                    }
                    );
                    // Applies the date-type attribute only once the dictionary is filled, and only
                    // when the current inspection type has one configured.
                    if (_inspectionTypeMaintainerDetail != null && !string.IsNullOrWhiteSpace(_inspectionTypeMaintainerDetail.IalIdInspectionRequiredDateType))
                    {
                        AssignInspectionRequiredAttribute(_inspectionTypeMaintainerDetail.IalIdInspectionRequiredDateType);
                    }
                }
            }
        }

        /// <summary>
        /// Handles a new vessel pick, and does nothing when the pick is null.
        /// </summary>
        private void SelectedVesselChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (selectedItem != null)
            {
                SelectedVessel = selectedItem.Entity;
                // Clears the onboard department cache, because that list belongs to the previous
                // vessel; GetOnboardDepartmentDetail then fetches it again.
                _onboardDepartments = null;

                _entity.VesselId = SelectedVessel != null ? SelectedVessel.VesselId : null;
                if ((CrewLookup != null))
                {
                    // Keeps the crew lookup scoped to the same vessel as `_entity`.
                    CrewLookup.VesselId = _entity.VesselId;
                }
                // The header and inspection type loads run side by side and are not awaited, so
                // the handler returns before either has finished.
                Task.WhenAll(GetVesselHeaderDetail(_entity.VesselId), GetInspectionTypes());
            }
        }

        private void SelectedPortChanged(PortLookupWrapper selectedItem)
        {
            if (selectedItem != null)
                SelectedPort = selectedItem.Entity;
        }

        private void SelectedToPortChanged(PortLookupWrapper selectedItem)
        {
            if (selectedItem != null)
                SelectedToPort = selectedItem.Entity;
        }

        private void SelectedCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null)
                SelectedCompany = selectedItem.Entity;
        }

        /// <summary>
        /// Stores only the inspector's user id on `_entity`; the name parts and primary role name
        /// are kept in view-model properties for display.
        /// </summary>
        private void SelectedInspectorChanged(BaseScrollItem<UserSearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                if (_entity != null)
                {
                    _entity.UsrIdInspector = selectedItem.Entity.UserId;
                }

                InspectorName = selectedItem.Entity.UserName;
                InspectorForename = selectedItem.Entity.UserForeName;
                InspectorSurname = selectedItem.Entity.UserSurName;
                InspectorTitle = selectedItem.Entity.UserPrimaryRoleName;
            }
        }

        private void SelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedRank)
        {
            if (selectedRank != null && selectedRank.Entity != null)
            {
                SelectedRank = selectedRank.Entity;
            }
        }

        /// <summary>
        /// Builds the interval text from a month count held as a string. For example, "6" gives "
        /// 6 Months", "1" gives "   1 Month", "0" gives "No Interval", and a negative value gives
        /// an empty string. A null string converts to 0, and non-numeric text makes Convert.ToInt32
        /// throw.
        /// </summary>
        private string SetMonthLabel(string numberOfMonths)
        {
            var valueToReturn = Convert.ToInt32(numberOfMonths) > 1 ? "   " + numberOfMonths + " Months"
                                : Convert.ToInt32(numberOfMonths) == 0 ? "No Interval"
                                : Convert.ToInt32(numberOfMonths) == 1 ? "   " + numberOfMonths + " Month"
                                : "";
            numberOfMonths = valueToReturn;
            return valueToReturn;
        }
        /// <summary>
        /// Refreshes the interval label and panel visibility after the inspection type changes.
        /// With no type selected, the general inspection panel is shown.
        /// </summary>
        private void RaiseVisibilityChanges()
        {
            if (InspectionType != null)
            {
                // Only a positive DefaultInterval gets a real label and a recomputed next due
                // date; a missing or zero interval is labelled as 0.
                if (InspectionType.DefaultInterval.HasValue && InspectionType.DefaultInterval.Value > 0)
                {
                    NextVisitDateLabel = SetMonthLabel(InspectionType.DefaultInterval.Value.ToString(), InspectionType.IalIdDefInterval);
                    UpdateNextDue();
                }
                else
                {
                    NextVisitDateLabel = SetMonthLabel("0", null);
                }
                SetInspectionTypeVisibility(InspectionType.InspectiontypeId);
            }
            else
                SetInspectionTypeVisibility(string.Empty);
        }

        /// <summary>
        /// Computes NextDueDate from ToDate plus the type's default interval. It needs a positive
        /// interval, a set ToDate that is not DateTime.MinValue, and a mandatory next visit date;
        /// otherwise NextDueDate is left as it was.
        /// </summary>
        private void UpdateNextDue()
        {
            if (InspectionType != null && InspectionType.DefaultInterval.HasValue && InspectionType.DefaultInterval.Value > 0
                && ToDate != null && ToDate.HasValue && ToDate != DateTime.MinValue && IsNextVisitDateMandatory)
            {
                // The interval unit decides the arithmetic. For example, an interval of 3 with the
                // Weeks unit adds 21 days to ToDate, while any other unit adds 3 calendar months.
                if (InspectionType.IalIdDefInterval == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Maintainer.InspIntervalUnit.Weeks))
                    NextDueDate = ToDate.Value.AddDays(InspectionType.DefaultInterval.Value * 7);
                else
                    NextDueDate = ToDate.Value.AddMonths(InspectionType.DefaultInterval.Value);
            }
        }

        /// <summary>
        /// Shows exactly one of the PSC, OMV and general inspection panels, chosen by the
        /// inspection type id.
        /// </summary>
        private void SetInspectionTypeVisibility(string inspectiontypeId)
        {
            // PSC Port State Control 
            if (inspectiontypeId == "10")
            {
                IsPSCVisible = true;
                IsInspectionVisible = false;
                IsOMVVisible = false;
            }
            else if (inspectiontypeId == "17" || inspectiontypeId == "62")
            {
                // Type ids 17 and 62 share the OMV panel.
                IsOMVVisible = true;
                IsInspectionVisible = false;
                IsPSCVisible = false;

                // OMV statuses and cargo types are loaded the first time this panel is shown,
                // while the lists are still null. The loads are started without being awaited.
                if (InspectionStatuses == null)
                {
                    var task = GetOMVInspectionStatuses();
                }
                if (CargoTypes == null)
                {
                    var task = GetCargoTypes();
                }
            }
            else // Default Inspection Type view
            {
                IsInspectionVisible = true;
                IsPSCVisible = false;
                IsOMVVisible = false;
            }
        }

        /// <summary>
        /// Loads the inspection types that can be created manually for `_entity`'s vessel, then
        /// filters them by the internal/external choice. Cancellation leaves AllInspectionTypes
        /// unchanged.
        /// </summary>
        private async Task GetInspectionTypes()
        {
            try
            {
                AllInspectionTypes = await VMService.DataService.VesselServiceCoreAPI.GetInspectionTypeDetailResponse(new InspectionTypeDetailRequest
                {
                    Ves_Id = _entity != null ? _entity.VesselId : null,
                    IsManualCreation = true,
                    IsVesselMappingEnabled = _vesselMappingEnabled
                }, GetCurrentCancellationToken());


                if (AllInspectionTypes != null)
                {
                    if (_entity != null && !string.IsNullOrEmpty(_entity.InspectionTypeId))
                    {
                        // When the record's saved type is not in the returned list, an entry is
                        // built from `_entity`'s own fields so it can still be shown. Type
                        // selection is then disabled, and the change is raised because the backing
                        // field is set directly.
                        if (!AllInspectionTypes.Any(x => x.InspectiontypeId == _entity.InspectionTypeId))
                        {
                            AllInspectionTypes.Add(new InspectionTypeDetailResponse
                            {
                                InspectiontypeId = _entity.InspectionTypeId,
                                InspectionType = _entity.InspectionType,
                                IsInternalType = _entity.IsInternalType,
                                DefaultInterval = _entity.InspectionTypeDefaultInterval,
                                VrpOther1 = _entity.VrpOther1,
                                VrpOther2 = _entity.VrpOther2,
                                VrpAbbr = _entity.VrpAbbr,
                                ApplicableForOffice = _entity.ApplicableForOffice,
                                ApplicableForShipStaff = _entity.ApplicableForShipStaff,
                                ApplicableForThirdParty = _entity.ApplicableForThirdParty,
                                IalIdDefInterval = _entity.IalIdDefInterval,
                                IalIdInitialInterval = _entity.IalIdInitialInterval,
                                HasOverallSummary = HasOverallSummary
                            });
                            _isInspectionTypeSelectionEnable = false;
                            RaisePropertyChanged(() => IsInspectionTypeSelectionEnable);
                        }

                        // A saved type flagged as external switches the internal checkbox off and
                        // skips the filter here. Any other case, including a type with a null
                        // flag, filters the list in this method.
                        var internalType = AllInspectionTypes.Where(x => x.InspectiontypeId == _entity.InspectionTypeId)
                            .Select(x => x.IsInternalType).FirstOrDefault();
                        if (internalType.HasValue && internalType.Value == false)
                            IsInternalInspectionChecked = internalType.Value;
                        else
                            InspectionTypes = AllInspectionTypes.Where(x => x.IsInternalType == _isInternalInspectionChecked ||
                                                                            x.IsInternalType == null)
                                                                .OrderBy(x => x.InspectionType).ToList();
                    }
                    else
                    {
                        // Keeps types matching the internal checkbox plus types with no internal
                        // flag, sorted by name.
                        InspectionTypes = AllInspectionTypes.Where(x => x.IsInternalType == _isInternalInspectionChecked ||
                                                                        x.IsInternalType == null)
                                                            .OrderBy(x => x.InspectionType).ToList();
                    }
                }
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Loads the port call activity types and re-selects the saved activity by matching Id to
        /// `_entity.PlaId`; no match leaves SelectedActivity null.
        /// </summary>
        private async Task GetPortActivities()
        {
            var token = CancellationToken.None;

            try
            {
                Activities = await VMService.DataService.VesselServiceCoreAPI.GetPosActivityType(EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PosActivityTypeLookupCode.PortCall, token);

                if (Activities != null && _entity != null && !string.IsNullOrEmpty(_entity.PlaId))
                {
                    SelectedActivity = Activities.Where(x => x.Id == _entity.PlaId).FirstOrDefault();
                }
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Replaces `_entity` with the stored inspection. If the call is cancelled, the previous
        /// `_entity` is kept.
        /// </summary>
        private async Task GetInspection(string inspectionId)
        {
            var token = CancellationToken.None;

            try
            {
                _entity = await VMService.DataService.VesselServiceCoreAPI.GetInspectionByInspectionId(inspectionId, token);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Sets the OMV status from the inspection's screening record and records whether a
        /// screening exists.
        /// </summary>
        private async Task GetScreeningStatus(string inspectionId)
        {
            var token = CancellationToken.None;

            try
            {
                var screenings = await VMService.DataService.VesselServiceCoreAPI.GetScreeningDetailForOmvInspection(inspectionId, token);

                // Needs InspectionStatuses to be loaded already. If the list is null or empty, the
                // inspection is treated as having no screening even when one was returned.
                if (screenings != null && InspectionStatuses != null && InspectionStatuses.Any())
                {
                    var screeningTypeId = screenings.ScreeningTypeId;
                    InspectionStatus = InspectionStatuses.Where(x => x.Identifier == screeningTypeId).FirstOrDefault();
                    _isScreeningExists = true;
                }
                else
                {
                    InspectionStatus = null;
                    _isScreeningExists = false;
                }
            }
            catch (OperationCanceledException) { }
        }


        /// <summary>
        /// Loads the OMV action types and wraps the call in the busy indicator; the finally block
        /// removes it even when the call fails.
        /// </summary>
        private async Task GetOMVInspectionStatuses()
        {
            var token = CancellationToken.None;
            AddIsBusy();
            try
            {
                InspectionStatuses = await VMService.DataService.VesselServiceCoreAPI.GetOMVInspectionActionType(true, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads the departments of the selected vessel into DepartmentList. Nothing happens when
        /// no vessel is selected.
        /// </summary>
        private async Task GetOnboardDepartmentDetail()
        {
            if (SelectedVessel == null)
                return;

            // The department lists are cached per instance. The onboard list belongs to the vessel
            // that was selected when it was first loaded, and a later change of vessel clears
            // that cached list.
            if (_onboardDepartments != null)
                DepartmentList = _onboardDepartments;
            else
            {
                // The onboard request runs on the token obtained after
                // ReleaseCurrentCancelationToken, and a cancelled request leaves both the cache
                // and DepartmentList unchanged.
                ReleaseCurrentCancelationToken();

                var token = GetCurrentCancellationToken();

                try
                {
                    _onboardDepartments = await VMService.DataService.VesselServiceCoreAPI.GetOnboardDepartmentDetail(SelectedVessel.VesselId, token);
                    DepartmentList = _onboardDepartments;
                }
                catch (OperationCanceledException) { }
            }
        }

        /// <summary>
        /// Loads the active office departments once and reuses that list on later calls. Unlike the
        /// onboard list, this cache is not cleared by a vessel change.
        /// </summary>
        private async Task GetAllOfficeDepartments()
        {
            if (_officeDepartments != null)
                DepartmentList = _officeDepartments;
            else
            {
                var token = CancellationToken.None;

                try
                {
                    _officeDepartments = await VMService.DataService.SSSharedAPI.GetActiveOfficeDepartments(token);

                    // Copies each Description into LongDescription, so office entries carry the
                    // same text in both fields as DepartmentList is displayed.
                    foreach (var item in _officeDepartments)
                    {
                        item.LongDescription = item.Description;
                    }

                    DepartmentList = _officeDepartments;
                }
                catch (OperationCanceledException) { }
            }
        }

    }
}
