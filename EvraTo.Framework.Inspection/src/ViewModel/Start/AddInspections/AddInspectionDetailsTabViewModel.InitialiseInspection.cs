/*
 * Sets up the tab for adding or editing an inspection's details. InitializeInspection fills the
 * fixed option lists and creates the lookup controls. It then calls InitialiseExistingInspection
 * when _entity has an InspectionId, or InitialiseNewInspection otherwise, and afterwards builds
 * either the schedule list or the office reviewer list. InitialiseExistingInspection copies the
 * stored _entity into the tab's properties and lookup selections, so Operations, YesNoOptions and
 * the lookups must already exist when it runs. GetMappedRolesByInspectionTypeId checks a chosen
 * inspection type against the current user's roles, and SetMonthLabel with GetDesc turns an
 * interval count and unit key into display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Exceptions;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Inspection.ViewModel.Data;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Vessel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.AddInspections
{
    public partial class AddInspectionDetailsTabViewModel : TabItemViewModel
    {
        #region [Methods]

        /// <summary>
        /// Fetches the roles mapped to the chosen inspection type and clears InspectionType with an
        /// alert when the current user holds none of them. The check applies in two cases: when
        /// _entity has no type yet (a new inspection), or when the chosen id differs from _entity's
        /// stored type id. Re-selecting the stored type is never checked.
        /// </summary>
        private async Task GetMappedRolesByInspectionTypeId(string inspectiontypeId, CancellationToken cancelToken)
        {
            AddIsBusy();
            // Stays null when the id is blank, so a blank id with a selected InspectionType on a
            // new inspection falls into the null-response branch below and is refused.
            List<string> response = null;
            try
            {
                // Skips the service call for a blank id.
                if (!string.IsNullOrWhiteSpace(inspectiontypeId))
                    response = await VMService.DataService.SSMarineAPI.GetMappedRolesAndRanksByInspectionTypeId(inspectiontypeId, cancelToken);
            }
            catch (OperationCanceledException) { return; }
            finally
            {
                // Releases the busy indicator on success, failure and cancellation alike; a
                // cancelled call returns before any role check or alert.
                RemoveIsBusy();
            }
            // An empty (non-null) list fails Any() and is not null, so none of the branches match
            // and the selection is kept.
            if (response != null && response.Any() && _entity != null && string.IsNullOrWhiteSpace(_entity.InspectionTypeId))
            {
                if (_currentUser != null && _currentUser.Roles != null)
                {
                    // Counts the mapped roles the user holds. For example, response ["R1","R2"]
                    // with a user holding R2 gives count 1, so no alert is shown; only a count of
                    // 0 refuses the type.
                    int count = 0;
                    foreach (var role in response)
                    {
                        if (_currentUser.Roles.Any(x => x.RoleId == role))
                            count++;
                    }
                    if (count == 0)
                    {
                        // Skipped entirely when _currentUser or its Roles is null, which leaves
                        // the type selected.
                        VMService.DialogService.Alert("You do not have the required role assigned to add this Inspection Type");
                        InspectionType = null;
                    }
                }
            }
            else if (response == null && _entity != null && InspectionType != null && string.IsNullOrWhiteSpace(_entity.InspectionTypeId))
            {
                VMService.DialogService.Alert("You do not have the required role assigned to add this Inspection Type");
                InspectionType = null;
            }
            else if (response != null && response.Any() && _entity != null && !string.IsNullOrWhiteSpace(_entity.InspectionTypeId) && !string.IsNullOrWhiteSpace(inspectiontypeId) && _entity.InspectionTypeId != inspectiontypeId)
            {
                if (_currentUser != null && _currentUser.Roles != null)
                {
                    int count = 0;
                    foreach (var role in response)
                    {
                        if (_currentUser.Roles.Any(x => x.RoleId == role))
                            count++;
                    }
                    if (count == 0)
                    {
                        VMService.DialogService.Alert("You do not have the required role assigned to add this Inspection Type");
                        InspectionType = null;
                    }
                }
            }
            else if (response == null && _entity != null && !string.IsNullOrWhiteSpace(_entity.InspectionTypeId) && !string.IsNullOrWhiteSpace(inspectiontypeId) && _entity.InspectionTypeId != inspectiontypeId)
            {
                VMService.DialogService.Alert("You do not have the required role assigned to add this Inspection Type");
                InspectionType = null;
            }
        }
        /// <summary>
        /// Builds the interval text from a month count held as a string. Convert.ToInt32 returns 0
        /// for a null string and throws FormatException for non-numeric text. Worked through: "3"
        /// gives "3 " plus the unit description, "1" gives "1 " plus the description, "0" gives "No
        /// Interval", and any negative number gives an empty string.
        /// </summary>
        private string SetMonthLabel(string numberOfMonths, string keyValue)
        {
            string result = Convert.ToInt32(numberOfMonths) > 1 ? $"{numberOfMonths} {GetDesc(keyValue)}" : Convert.ToInt32(numberOfMonths) == 0 ? "No Interval"
                                          : Convert.ToInt32(numberOfMonths) == 1 ? $"{numberOfMonths} {GetDesc(keyValue)}" : "";
            return result;
        }
        /// <summary>
        /// Returns the description of the InspIntervalUnit matched by keyValue. It falls back to
        /// the description of the enum's default value when the key is blank or the lookup yields
        /// null.
        /// </summary>
        private string GetDesc(string keyValue)
        {
            if (!string.IsNullOrWhiteSpace(keyValue))
            {
                var MonthVal = EnumsHelper.TryGetEnumById<InspIntervalUnit>(keyValue);
                if (MonthVal != null)
                {
                    return EnumsHelper.GetDescription(MonthVal.Value);

                }
            }

            return EnumsHelper.GetDescription<InspIntervalUnit>(default(InspIntervalUnit));
        }

        private async Task InitializeInspection()
        {
            try
            {
                // Key true and key false map to the two operation choices;
                // InitialiseExistingInspection picks from this list with First(), so it must be
                // set before that call.
                var operations = new List<KeyValuePair<bool, string>>
                {
                    new KeyValuePair<bool, string>(true, "In Operation"),
                    new KeyValuePair<bool, string>(false, "Not Operating"),
                };
                Operations = operations;

                await GetPortActivities();

                // Ratings 0 to 9, with keys equal to list positions.
                _ratings = new List<KeyValuePair<int, string>>
                {
                    new KeyValuePair<int, string>(0, "Unexamined"),
                    new KeyValuePair<int, string>(1, "Unsatisfactory"),
                    new KeyValuePair<int, string>(2, "Very Poor"),
                    new KeyValuePair<int, string>(3, "Poor"),
                    new KeyValuePair<int, string>(4, "Below Average"),
                    new KeyValuePair<int, string>(5, "Satisfactory"),
                    new KeyValuePair<int, string>(6, "Fair"),
                    new KeyValuePair<int, string>(7, "Good"),
                    new KeyValuePair<int, string>(8, "Very Good"),
                   new KeyValuePair<int, string>(9, "Excellent")
                };
                // Produces one line per rating, e.g. "0. Unexamined\n1. Unsatisfactory\n…\n9.
                // Excellent"; the first entry is written without a leading newline.
                RatingPopupLabel = string.Format("{0}. {1}", _ratings[0].Key, _ratings[0].Value);
                for (int i = 1; i < _ratings.Count; i++)
                {
                    RatingPopupLabel += string.Format("\n{0}. {1}", _ratings[i].Key, _ratings[i].Value);
                }
                VesselLookupControl = new CommonVesselLookupControlViewModel(NavigationContext, SelectedVesselChanged, true);

                PortLookupControl = new PortLookupControlViewModel(NavigationContext, null, null, SelectedPortChanged);
                ToPortLookupControl = new PortLookupControlViewModel(NavigationContext, null, null, SelectedToPortChanged);
                var yesNoOptions = new List<KeyValuePair<string, bool>>
                {
                    new KeyValuePair<string, bool>("No", false),
                    new KeyValuePair<string, bool>("Yes", true)
                };
                YesNoOptions = yesNoOptions;
               
                // Each lookup is given its change handler, so selections made later during
                // initialisation run those handlers.
                UserLookupData = new UserLookupControlViewModel(NavigationContext, null, null, this.SelectedInspectorChanged);
                RankLookupControl = new RankLookupControlViewModel(NavigationContext, this.SelectedRankChanged);
                var parameters = new CompanyLookupParameters();
                // Restricts the company lookup to the two third-party company types.
                parameters.CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.ThirdPartyProvider, CompanyTypeEnum.ThirPartyBody };
                CompanyList = new CompanyLookupControlViewModel(NavigationContext, parameters, SelectedCompanyChanged, false);

                // Keeps an existing crew lookup; only its vessel and transaction date are
                // refreshed.
                if (CrewLookup == null)
                {
                    CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, this.SelectedCrewChanged, true);
                }

                if (CrewLookup != null)
                {
                    CrewLookup.VesselId = _entity != null ? _entity.VesselId : null;
                    // Crew are looked up as on board at the inspection start date, or at the
                    // current time when no start date is set.
                    CrewLookup.SelectedTransactionDate = FromDate != null ? FromDate.Value : DateTime.Now;
                }
                if (_entity != null && !string.IsNullOrWhiteSpace(_entity.InspectionId))
                {
                    await InitialiseExistingInspection();
                }
                else
                {
                    await InitialiseNewInspection();
                }
                // Either the office-conducted schedule list or, outside the vessel view, the
                // office reviewer list is built; this runs after the existing or new setup because
                // IsOfficeChecked and the dates are set there.
                if (IsOfficeChecked)
                {
                    ScheduleList = new ScheduleDetailsEditableCollection(NavigationContext, _entity.VesselId, _entity.InspectionId);
                    // The dates are passed in before Refresh so the schedule loads within the
                    // inspection period.
                    ScheduleList.SetInspectionStartAndEndDates(FromDate, ToDate);
                    ScheduleList.Refresh();
                }
                else if (!IsVesselView)
                {
                    OfficeReviewerList = new OfficeReviewerEditableCollectionViewModel(NavigationContext, _entity.InspectionId);
                    OfficeReviewerList.Refresh();
                }
                // Reached only when initialisation succeeds; an exception skips it.
                _isOldInspType = false;
            }
            catch (Exception ex)
            {
                // Any failure is logged, not rethrown, so the tab stays open with whatever was set
                // before the error.
                VMService.LoggerService.Error(string.Format($"An error occurred initialising the inspection details."), ex.Message, ex);
            }
            finally
            {
                // Releases the busy indicator even on failure.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Fills the tab from the stored _entity. It assumes _entity is not null and that
        /// InitializeInspection has already created the lookups and option lists.
        /// </summary>
        private async Task InitialiseExistingInspection()
        {
            if (!string.IsNullOrEmpty(_entity.VesselId))
            {
                // Resolves the vessel selection and loads its header detail and the available
                // inspection types before any of the later steps that read InspectionType.
                await VesselLookupControl.UpdateSelectionFromId(_entity.VesselId);
                await this.GetVesselHeaderDetail(_entity.VesselId);
                await this.GetInspectionTypes();

                // When the lookup cannot resolve the id, a selection is built from the stored
                // vessel id and the header detail's name and company.
                if (VesselLookupControl != null && VesselLookupControl.SelectedItem == null)
                {
                    if (_vesselDetail != null)
                    {
                        VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>()
                        {
                            Entity = new VesselLookupWrapper(new VesselDetails()
                            {
                                VesselId = _entity.VesselId,
                                VesselName = _vesselDetail.Name,
                                AccountingCompanyId = _vesselDetail.CoyId
                            }, NavigationContext)
                        };
                    }
                }
                VesselLookupControl.AllowLookup = false;
                VesselLookupControl.AllowSearch = false;
                VesselLookupControl.IsFilteringEnabled = false;
                IsVesselEnabled = false;
            }
            
            // A stored PlaId selects "In Operation"; otherwise "Not Operating" is selected.
            SelectedOperation = !string.IsNullOrEmpty(_entity.PlaId) ? Operations.Where(x => x.Key).First() : Operations.Where(x => !x.Key).First();
            if (IsVesselChecked)
            {
                await GetOnboardDepartmentDetail();
            }
            else if (IsOfficeChecked)
            {
                await GetAllOfficeDepartments();
            }

            // The internal/external choice follows the resolved type, and with no type it defaults
            // to internal. _previousInspectiontype records the starting type.
            if (InspectionType != null)
            {
                if (InspectionType.IsInternalType == true)
                    IsInternalInspectionChecked = true;
                else
                    IsExternalInspectionChecked = true;
                _previousInspectiontype = InspectionType;
            }
            else
                IsInternalInspectionChecked = true;

            Where = _entity.Where;
            // With no stored port, the free-text Where value is used as a port search and shown as
            // text.
            if (string.IsNullOrEmpty(_entity.PortId))
            {
                PortLookupControl.SearchCommand.Execute(Where);
                IsWhereTextVisible = true;
            }
            else
            {
                await PortLookupControl.UpdateSelectionFromId(_entity.PortId);
                // A stored destination port marks the inspection as at sea; otherwise the port
                // option is chosen below.
                if (!string.IsNullOrEmpty(_entity.ToPortId))
                {
                    IsAtSeaChecked = true;
                    await ToPortLookupControl.UpdateSelectionFromId(_entity.ToPortId);
                }
            }

            if (!IsAtSeaChecked)
                IsPortChecked = true;

            // The type name is compared case-insensitively, and for this type the port option and
            // where-text are switched off after the defaults above are applied.
            if(_entity!=null && !string.IsNullOrWhiteSpace(_entity.InspectionType) && _entity.InspectionType.ToLower() == "oil major screening")
            {
                this.IsPortChecked = false;                
                IsWhereTextVisible = false;
            }

            FromDate = _entity.FromDate;
            ToDate = _entity.EndDate;
            if (_entity.NextVisit.HasValue)
            {
                NextDueDate = _entity.NextVisit;
            }

            if (string.IsNullOrWhiteSpace(_entity.InspectionId) && IsExternalInspectionChecked)
            {
                IsThirdPartyChecked = true;
            }
            else
            {
                // Without multiple conducting types, a flag is set only when the type applies to
                // exactly that one party. For example, office-only yields IsOfficeChecked true and
                // the other two false. Ship staff additionally requires an internal inspection.
                if (MultipleConductingType)
                {
                    IsThirdPartyChecked = _entity.IsInspectedByThirdParty;
                    IsOfficeChecked = _entity.IsInspectedByOffice;
                    IsVesselChecked = _entity.IsInspectedByShipStaff;
                }
                else
                {
                    IsThirdPartyChecked = InspectionType != null ? InspectionType.ApplicableForThirdParty && !InspectionType.ApplicableForOffice && !InspectionType.ApplicableForShipStaff : false;
                    IsOfficeChecked = InspectionType != null ? InspectionType.ApplicableForOffice && !InspectionType.ApplicableForThirdParty && !InspectionType.ApplicableForShipStaff : false;
                    IsVesselChecked = InspectionType != null ? InspectionType.ApplicableForShipStaff && IsInternalInspectionChecked && !InspectionType.ApplicableForOffice && !InspectionType.ApplicableForThirdParty : false;
                }
            }
            // A company is restored only when the vessel did not conduct the inspection.
            if (!IsVesselChecked && !string.IsNullOrEmpty(_entity.CompanyId))
                await CompanyList.UpdateSelectionFromId(_entity.CompanyId);

            if (!string.IsNullOrEmpty(_entity.UserId))
                await UserLookupData.UpdateSelectionFromId(_entity.UserId);
            else
            {
                // With no stored user id, an office inspection searches the user lookup by the
                // stored inspector name.
                if (!string.IsNullOrEmpty(_entity.InspectorName) && this.IsOfficeChecked)
                    UserLookupData.SearchCommand.Execute(_entity.InspectorName);
            }

            InspectorName = _entity.InspectorName;
            InspectorTitle = _entity.InspectorTitle;
            InspectorForename = _entity.InspectorForename;
            InspectorSurname = _entity.InspectorSurname;
            // Shows the single inspector-name field when only the combined name is stored and its
            // title, forename and surname parts are empty.
            if (string.IsNullOrEmpty(InspectorTitle) && string.IsNullOrEmpty(InspectorForename) && string.IsNullOrEmpty(InspectorSurname) && !string.IsNullOrEmpty(_entity.InspectorName))
                IsInspectorNameVisible = true;

            ClientReportIssuedDate = _entity.ReportIssued;
            if (_entity.Rating.HasValue)
            {
                RatingValue = Convert.ToInt32(_entity.Rating);
            }
            Comments = _entity.Comments;
            GetInspectionPort();
            _inspectionCategory = _entity.InspectionCategory;
           
            if (_entity.ConcentratedInspectionCampaign.HasValue)
                IsConcentratedInspectionCampaign = (bool)_entity.ConcentratedInspectionCampaign;
            if (_entity.RefusalofAccessIssued.HasValue)
                IsRefusalofAccessIssued = Convert.ToBoolean(_entity.RefusalofAccessIssued);
            // Maps the nullable detained flag to the matching Yes/No option and defaults to "No"
            // when it has no value.
            VesselDetained = _entity.VesselDetained.HasValue ? YesNoOptions.Where(x => x.Value == Convert.ToBoolean(_entity.VesselDetained)).FirstOrDefault() : 
                                                               _yesNoOptions.Where(x => x.Value == false).FirstOrDefault();
            if (_entity.DaysDetained.HasValue)
                DaysDetained = Convert.ToInt32(_entity.DaysDetained);
            if (_entity.InspectionTypeId == "17" || _entity.InspectionTypeId == "62")// For OMV Inspection
            {
                await GetOMVInspectionStatuses();
                if (_entity != null && !string.IsNullOrWhiteSpace(_entity.CargoTypeId))
                {
                    if (CargoTypes != null && CargoTypes.Any())
                    {
                        CargoType = CargoTypes.FirstOrDefault(x => x.IalId == _entity.CargoTypeId);
                    }
                }
            }
            // Builds the crew selection directly from the stored ids and name parts, without a
            // search.
            if (!string.IsNullOrWhiteSpace(_entity.CrwIdInspector)||!string.IsNullOrWhiteSpace(_entity.CrwIdTpInspector))
                {
                if (CrewLookup != null)
                {
                    CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse() { CrewId = _entity.CrwIdInspector, CrewTempId = _entity.CrwIdTpInspector, FirstName = _entity.InspectorForename, LastName = _entity.InspectorSurname, RankShortCode = _entity.InspectorTitle },NavigationContext,false));
                }
            }
            // For a ship-staff inspection with no crew id, the backing field is set directly, so
            // the change is raised by hand.
            if (string.IsNullOrWhiteSpace(_entity.CrwIdInspector) && string.IsNullOrWhiteSpace(_entity.CrwIdTpInspector) && _entity.IsInspectedByShipStaff)
            {
                _crewNotFound = true;
                this.RaisePropertyChanged(() => this.CrewNotFound);
            }
            if (_entity.IsInspectedByOffice && !string.IsNullOrWhiteSpace(_entity.UsrIdInspector))
            {
                await this.GetUserDetailsById(_entity.UsrIdInspector);
            }
            await this.GetInspectionMaintainerAttribute();

            // Runs last and replaces any user selection made above with one built from the stored
            // user id; the name is forename, a space, then surname, e.g. "A" and "B" give "A B".
            if (UserLookupData != null && _entity != null && !string.IsNullOrWhiteSpace(_entity.UsrIdInspector))
            {
                UserLookupData.SelectedItem = new BaseScrollItem<UserSearchResponse>()
                {
                    Entity = new UserSearchResponse()
                    {
                        UserId = _entity.UsrIdInspector,
                        UserName = _entity.InspectorForename+" "+ _entity.InspectorSurname,
                        UserForeName = _entity.InspectorForename,
                        UserSurName = _entity.InspectorSurname,
                        UserPrimaryRoleName = _entity.InspectorTitle
                    }
                };
            }
        }
        #endregion [Methods]
    }
    
}
