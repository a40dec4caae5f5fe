/*
 * Loads the discharge event types for the current logbook and turns them into add menus: grouped,
 * expandable entries for the STS and ODSR logbooks, and flat menu items with add commands for the
 * others. When the selection changes, the rights flags are cleared first, then GetRoleRights
 * fetches action rights in the background and recomputes them before command state is refreshed.
 * Selection changes also publish the page URL with the navigation parameters needed to reopen the
 * same record. The ODS record annexure actions check security-key permissions and navigate to a
 * shared actions view with mode flags set on the start parameters. _startParameter, _eventTypeList
 * and the _has*Rights flags are state shared across these methods.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Contact;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public partial class BrowsePageStartItemsViewModel : SideListViewModel<VesselDischargeDetailsResponseViewModel>
    {
        /// <summary>
        /// Clears the previous result first, so a cancelled or skipped fetch leaves _eventTypeList
        /// null and the method falls through to clearing LogbookName.
        /// </summary>
        private async Task GetEventsListing()
        {
            _eventTypeList = null;

            // AddIsBusy and RemoveIsBusy are paired through finally, so the busy state is released
            // even when the request is cancelled.
            this.AddIsBusy();
            try
            {
                EnvironmentLogbookDischargeEventRequest request = new EnvironmentLogbookDischargeEventRequest
                {
                    LogbookTypeId = _startParameter.LogbookTypeId
                };
                // The service is only called when a logbook type id is present; a blank id leaves
                // the list null.
                if (request != null && !string.IsNullOrWhiteSpace(request.LogbookTypeId))
                {
                    _eventTypeList = await this.VMService.DataService.VesselEnvManService.GetEnvironmentLogbookDischargeEvent(request, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // The grouped add button depends only on the logbook type, so it is set even when no
            // event types come back.
            if (_startParameter.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.STSLogbook) || _startParameter.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODSRLogbook))
            {
                IsAddGroupedEventVisible = true;
            }
            else
            {
                IsAddGroupedEventVisible = false;
            }

            if (_eventTypeList != null && _eventTypeList.Any())
            {
                // Keeps only events for this logbook that are marked ApplicableForAdd; ToList
                // copies them, so later changes to _eventTypeList do not alter this selection.
                var eventList = _eventTypeList.Where(y => y.LogbookTypeId == _startParameter.LogbookTypeId && y.ApplicableForAdd).ToList();

                // For an inactive overboard discharge logbook, the ManualAllowed and
                // ShipSureAllowed codes are removed from the stored event type list; the codes are
                // compared as strings against their enum key values.
                if (this.IsLogbookActivated == false && this._startParameter.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.OverboardDischargeLogbook)
                    && _eventTypeList.Any(x => x.DischargeEventCode.ToString() == EnumsHelper.GetKeyValue(DischargeType.ManualAllowed) || x.DischargeEventCode.ToString() == EnumsHelper.GetKeyValue(DischargeType.ShipSureAllowed)))
                {
                    _eventTypeList.RemoveAll(x => x.DischargeEventCode.ToString() == EnumsHelper.GetKeyValue(DischargeType.ManualAllowed)
                    || x.DischargeEventCode.ToString() == EnumsHelper.GetKeyValue(DischargeType.ShipSureAllowed));
                }

                if (eventList != null && eventList.Any())
                {
                    // FirstOrDefault cannot return null here because the list was just checked
                    // with Any, so every filtered event is assumed to share one logbook name.
                    this.LogbookName = eventList.FirstOrDefault().LogbookTypeName;
                    if (this._startParameter.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.STSLogbook)
                        || this._startParameter.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODSRLogbook))
                    {
                        // The existing collection is reused and cleaned rather than replaced, so a
                        // rebuild does not leave entries from an earlier load.
                        if (this.GroupedEventList == null)
                        {
                            this.GroupedEventList = new SpecialisedObservableCollection<EnvironmentLogbookDischargeEventViewModel>();
                        }
                        else
                        {
                            this.GroupedEventList.Cleanup();
                        }
                        // Each distinct non-blank EalIdAnnexure becomes one group; for example,
                        // events tagged A, A and B give two parent menus, with two children and
                        // one child.
                        var groupIds = eventList.Where(x => !string.IsNullOrWhiteSpace(x.EalIdAnnexure)).Select(x => x.EalIdAnnexure).Distinct().ToList();
                        if (groupIds != null && groupIds.Any())
                        {
                            groupIds.ForEach(gId =>
                            {
                                EnvironmentLogbookDischargeEventViewModel menu = new EnvironmentLogbookDischargeEventViewModel(this.NavigationContext);
                                // The group name comes from the first event carrying that id; a
                                // match always exists because gId was taken from eventList.
                                menu.MenuName = eventList.Where(x => x.EalIdAnnexure == gId).FirstOrDefault().GroupName;
                                menu.IsEnabled = true;
                                menu.IsExpandable = true;
                                menu.ChildMenuList = new SpecialisedObservableCollection<EnvironmentLogbookDischargeEventViewModel>();
                                menu.ChildMenuList.AddRange(
                                    eventList.Where(x => x.EalIdAnnexure == gId).Select(x => new EnvironmentLogbookDischargeEventViewModel(x, this.NavigationContext)
                                    {
                                        MenuName = x.DischargeEventName,
                                        IsEnabled = (_startParameter.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODSRLogbook)) ? true : this.VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "9A8154B2-88EA-4AEC-8138-A548B39B7340").Permission
                                    }).ToList()
                                );
                                this.GroupedEventList.Add(menu);
                            });
                        }
                        else
                        {
                            // When no event has a group id, the events are added as flat,
                            // non-expandable entries in the same grouped list.
                            eventList.ForEach(e =>
                            {
                                if (e != null)
                                {
                                    // Builds a new event carrying only the fields the menu entry
                                    // needs; a null QuantityCalculation becomes 0.
                                    EnvironmentLogbookDischargeEvent newEvent = new EnvironmentLogbookDischargeEvent
                                    {
                                        DischargeEventName = e.DischargeEventName,
                                        DischargeEventId = e.DischargeEventId,
                                        DischargeEventCode = e.DischargeEventCode,
                                        QuantityCalculation = e.QuantityCalculation ?? 0,
                                        ApplicableForPort = e.ApplicableForPort,
                                        ApplicableForSea = e.ApplicableForSea,
                                        RequiredTankType = e.RequiredTankType,
                                        FailureEventDischargeCode = e.FailureEventDischargeCode,
                                        ViewName = e.ViewName,
                                        Param1 = e.Param1,
                                        Param2 = e.Param2,
                                    };
                                    EnvironmentLogbookDischargeEventViewModel menu = new EnvironmentLogbookDischargeEventViewModel(newEvent, this.NavigationContext)
                                    {
                                        MenuName = e.DischargeEventName,
                                        IsEnabled = true,
                                        IsExpandable = false,
                                    };
                                    this.GroupedEventList.Add(menu);
                                }
                            });
                        }
                    }
                    else
                    {
                        // Non-grouped logbooks get one menu item per event, and each item's add
                        // command is built from the event code and its view name.
                        List<Framework.Common.ViewModel.Menu.MenuItem> addItems = new List<Framework.Common.ViewModel.Menu.MenuItem>();
                        eventList.ForEach(x =>
                        {
                            addItems.Add(new MenuItem(x.DischargeEventName, x.DischargeEventName, null, GetAddCommand(x.DischargeEventCode.ToString(), x.ViewName), new MenuItem[] { }));
                        });
                        this.AddDischargeItems = addItems.ToArray();
                    }
                }
                else
                {
                    this.LogbookName = null;
                }
            }
            else
            {
                this.LogbookName = null;
            }
        }

        protected override void OnSelectedItemChanged()
        {
            // Rights from the previously selected item are cleared at once, so commands cannot use
            // them while the new rights load.
            _hasEditRights = _hasDeleteRights = _hasSubmitRights = _hasApproveRights = false;
            IsMenuOpen = false;
            IsGroupedEventMenuOpen = false;
            if (this.SelectedItem != null)
            {
                // Context the item needs for its own actions is pushed down, and it starts out
                // non-editable and unsubmittable until GetRoleRights finishes.
                SelectedItem.IsLogbookActivated = IsLogbookActivated;
                SelectedItem.NavigationParentId = ID;
                SelectedItem.NavigationActivityId = _startParameter.ActivityId;
                SelectedItem.IsEditable = false;
                SelectedItem.HasSubmitRight = false;
                // Not awaited; GetRoleRights raises the command change and calls the base handler
                // itself once its rights are known.
                _ = GetRoleRights();
            }
            else
            {
                // With no selection there are no rights to load, so command state and the base
                // handler are updated straight away.
                this.RaiseCommandChange();
                base.OnSelectedItemChanged();
            }

            // The URL is only published for a selection outside the vessel view.
            if (this.SelectedItem != null && !this.IsVesselView)
            {
                // These parameters let the page be restored to this record; when there is no side
                // filter, both dates default to the current time.
                Dictionary<string, dynamic> param = new Dictionary<string, dynamic>
                    {
                        { "BunkeringId", this.SelectedItem.DischargeId},
                        { "VesselId", _vesselId},
                        { "VesselName", _vesselName},
                        { "FromDate", SideFilter != null ? SideFilter.FromDate : DateTime.Now},
                        { "ToDate", SideFilter != null ? SideFilter.ToDate : DateTime.Now},
                        { "LogbookTypeId", this.SelectedItem.LogbookTypeId},
                        { "IsVesselClickedKey", true },
                        { "LogbookTypeName", _startParameter.LogbookTypeName },
                        { "ActivityId", _startParameter.ActivityId },
                        { "SelectedEventTypeIds", _startParameter.SelectedEventIds },// Selected Event Types List
                        { "SelectedStatusIds", _startParameter.SelectedStatusIds },
                        { "DischargeType", SelectedItem.DischargeType ?? 0 }// Discharge Type
                    };

                // Page tags are built from the vessel id, discharge id and logbook type id, which
                // identifies the record for the source page.
                SetURL(new PageSourceParameters()
                {
                    PageTags = ContextDataHelper.GenerateSourceTags((_vesselId, SelectedItem != null ? this.SelectedItem.DischargeId : string.Empty, SelectedItem != null ? this.SelectedItem.LogbookTypeId : string.Empty)),
                    Title = string.Format("Environment Manager - {0}", this._vesselName),
                    NavigationDetails = new PageSourceNavigationDetails()
                    {
                        ModuleName = "EnvironmentalManagement",
                        ViewName = Framework.Common.ModuleNavigation.EnvironmentalManagement.Constants.BrowsePageStartView,
                        Param = param

                    },
                });
            }
        }

        private async Task GetRoleRights()
        {
            // Starts from an empty list so an exception-free cancellation still leaves a valid,
            // empty rights list.
            _availableActionRights = new List<string>();
            // Captures the item the request is for, so a result that arrives after the selection
            // has changed can be recognised and dropped.
            var requestedItem = this.SelectedItem;
            this.AddIsBusy();
            try
            {
                // ShipSureAllowed and ManualAllowed discharges take their rights from the voyage
                // reporting control service, keyed by record id and workflow functionality; the
                // others use the environment manager service with discharge and template ids.
                if (this.SelectedItem != null && (this.SelectedItem.DischargeType == DischargeType.ShipSureAllowed || this.SelectedItem.DischargeType == DischargeType.ManualAllowed))
                {
                    _availableActionRights = await this.VMService.DataService.VesselServiceCoreAPI
                        .GetVoyageReportingControlRights(new GetVoyageReportingControlRightsRequest { RecordId = this.SelectedItem.DischargeId, Functionality = this.SelectedItem.WorkFlowFunctionalityType }, GetCurrentCancellationToken());
                }
                else
                {
                    _availableActionRights = await this.VMService.DataService.VesselServiceCoreAPI.GetEnvManagerControlRights(new GetEnvManagerControlRightsRequest
                    {
                        DischargeId = this.SelectedItem.DischargeId,
                        TemplateId = this.SelectedItem.TemplateId
                    }, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // The selection changed while the rights were loading; the newer selection handles its own rights.
            if (this.SelectedItem == null || !ReferenceEquals(this.SelectedItem, requestedItem))
            {
                return;
            }

            if (_availableActionRights != null && _availableActionRights.Any())
            {
                // Each right is found by matching a returned string to a status key; edit is
                // granted by either the PendingForApproval key or the Draft key.
                _hasEditRights = _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(EnvironmentalStatus.PendingForApproval) || x == EnumsHelper.GetKeyValue(EnvironmentalStatus.Draft));
                _hasSubmitRights = _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(EnvironmentalStatus.PendingForApproval));
                _hasApproveRights = _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved));
                _hasDeleteRights = _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(EnvironmentalStatus.RowStatus));
            }
            // The initiator override applies when the user's primary role equals the item's
            // InitiatorRole; for example, with an empty rights list but a matching role,
            // IsEditable is still true, otherwise it falls back to _hasEditRights.
            this.SelectedItem.IsEditable = this.SelectedItem != null && this.SelectedItem.InitiatorRole != null && _startParameter.loginUser.Roles != null && _startParameter.loginUser.Roles.Where(x => x.IsPrimary).FirstOrDefault()?.RoleId == this.SelectedItem.InitiatorRole ? true : _hasEditRights;
            // The initiator may also delete, but only while the item's status is Draft; in every
            // other case the delete right from the service result is kept.
            this._hasDeleteRights = (this.SelectedItem != null && this.SelectedItem.InitiatorRole != null && _startParameter.loginUser.Roles != null && _startParameter.loginUser.Roles.Where(x => x.IsPrimary).FirstOrDefault()?.RoleId == this.SelectedItem.InitiatorRole && this.SelectedItem.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Draft)) ? true : _hasDeleteRights;
            // Submit is decided after the edit and delete flags are final, so CanSubmit sees the
            // updated state.
            this.SelectedItem.HasSubmitRight = CanSubmit();
            // Raising the command change and the base selection handler last means the UI reflects
            // the loaded rights and not the cleared ones.
            this.RaiseCommandChange();
            base.OnSelectedItemChanged();
        }
        #region ODSRecords
        private bool CanApproveODSRBAnnexure()
        {
            // Approval is controlled by a module security-key permission and not by the selected
            // item's rights.
            return this.VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "55ADB30F-0202-4933-8E4F-58EB0221896F").Permission;
        }
        /// <summary>
        /// Sets the mode flags so that only approve is on, records this view as parent, and opens
        /// the shared annexure actions view.
        /// </summary>
        private void ApproveODSRBAnnexure()
        {
            var parameters = _startParameter;
            parameters.IsForApprove = true;
            parameters.IsForSignOff = false;
            parameters.IsForLogView = false;
            parameters.IsForReopen = false;
            parameters.ParentId = this.ID;
            parameters.IsLogbookActivated = IsLogbookActivated;
            this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, parameters, "ODSRecordAnnexureActionsNavigationView");
        }
        private bool CanLogSignOffODSRBAnnexure()
        {
            return this.VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "0F0FF8A3-59F1-4C52-9A3E-EEAB24929F54").Permission;
        }
        /// <summary>
        /// Sign-off uses the same navigation target as approve; only the mode flags and parent id
        /// differ.
        /// </summary>
        private void LogSignOffODSRBAnnexure()
        {
            var parameters = _startParameter;
            parameters.IsForSignOff = true;
            parameters.IsForApprove = false;
            parameters.IsForLogView = false;
            parameters.IsForReopen = false;
            parameters.ParentId = this.ID;
            this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, parameters, "ODSRecordAnnexureActionsNavigationView");
        }
        private bool CanReopenODSRBAnnexure()
        {
            // Reopening is gated by its own security-key permission.
            return this.VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "A24CEAEC-BE09-4A42-BC98-910A761B2DA5").Permission;
        }
        #endregion
    }
}
