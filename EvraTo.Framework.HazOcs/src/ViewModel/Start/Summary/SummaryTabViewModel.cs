/*
 * Drives the summary tab of a hazard-occurrence report. On each Refresh it discards the previous
 * summary view model, forces read-only mode, narrows the user's permissions by the report's state
 * and builds one of five summary view models chosen by the report kind: near miss, incident,
 * accident, observation or illness. The edit, save and cancel commands then act on that summary
 * through casts that must match the kind tested on Parameter.IncidentCommon. Their enablement is
 * re-queried whenever the summary reports a property change. Saving is delegated to the summary;
 * afterwards the tab clears the parent's dirty state and raises a refresh message on the report,
 * and for accidents it first stores linked work-order history and job links through two data
 * services running in parallel.
 */
namespace EvraTo.Framework.HazOcs.ViewModel.Start.Summary
{
    using Common;
    using DataServices.Shared.Enumerations.Common;
    using GalaSoft.MvvmLight.Command;
    using Framework.Common.Messaging;
    using Common.Module.Patterns.Tabs;
    using Common.Module.ViewModelBase;
    using Common.Services;
    using Common.Services.Default;
    using Common.ViewModel;
    using Common.DataServiceContracts.Custom.PlannedMaintenance;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Common.Model.Marine.HazOcc;
    using Common.Model.Marine.Common;
    using Common.Module.ViewModelBase.PlannedMaintenance;
    using Microsoft.Practices.ObjectBuilder2;
    using PmsLibraryPjdIdDetail = EvraTo.Framework.Common.Model.Marine.HazOcc.PmsLibraryPjdIdDetail;
    using SaveHazoccReportedOnJobRequest = EvraTo.Framework.Common.Model.Marine.HazOcc.SaveHazoccReportedOnJobRequest;
    using VesselModuleAssociationRequest = EvraTo.Framework.Common.Model.Marine.Common.VesselModuleAssociationRequest;

    /// <summary>
    /// Tab view model whose Parameter is the report preview; Summary, IsReadOnlyMode and the
    /// permission flags are bindable and are reset by Refresh.
    /// </summary>
    public class SummaryTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        /// <summary>
        /// Passed unchanged into the accident summary when it is built; this class reads it only at
        /// that point and does not assign it.
        /// </summary>
        public List<WorkOrderHistoryResponse> LinkedWorkOrderHistoryList;
        /// <summary>
        /// Set once by the constructor and passed to every summary view model; when false,
        /// CanEditReport always returns false, so the tab never enters edit mode.
        /// </summary>
        private bool _isVesselInManagement;
        /// <summary>
        /// Holds the current summary view model, whose concrete type follows the report kind;
        /// CleanupSummary sets it to null, and every cast in this class relies on it matching the
        /// kind tested on Parameter.IncidentCommon.
        /// </summary>
        private BaseViewModel _summary;
        private bool _hasPermissions;
        /// <summary>
        /// Set to true on every Refresh and flipped by EditReport; EditReport copies its value into
        /// the summary so both stay in step.
        /// </summary>
        private bool _isReadOnlyMode;
        private bool _hasEditPermission;
        private bool _hasViewRelatedEventsPermission;
        private bool _hasCopyChildPermission;

        private RelayCommand _editReportCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _viewRelatedEventsCommand;
        private RelayCommand _navigateCopyChildCommand;

        /// <summary>
        /// Bindable summary content; outside a designer it is built by SetSummaryView, and inside
        /// one the design-time constructor fills it with an empty near-miss summary.
        /// </summary>
        public BaseViewModel Summary
        {
            get
            {
                return _summary;
            }

            set
            {
                Set(() => Summary, ref _summary, value);
            }
        }

        /// <summary>
        /// True when at least one of the edit, related-events or copy-child permissions is still
        /// set after SetPermissions; it is only recomputed when Parameter and its IncidentCommon
        /// are present.
        /// </summary>
        public bool HasPermissions
        {
            get
            {
                return this._hasPermissions;
            }

            set
            {
                Set(() => HasPermissions, ref _hasPermissions, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the content is in Read-only Mode.
        /// </summary>
        public bool IsReadOnlyMode
        {
            get { return this._isReadOnlyMode; }
            set { Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value); }
        }

        /// <summary>
        /// Gets or sets whether current user has Edit Permission.
        /// </summary>
        public bool HasEditPermission
        {
            get { return this._hasEditPermission; }
            set { Set(() => HasEditPermission, ref _hasEditPermission, value); }
        }

        /// <summary>
        /// Gets or sets whether current user has ViewRelatedEvents Permission.
        /// </summary>
        public bool HasViewRelatedEventsPermission
        {
            get { return this._hasViewRelatedEventsPermission; }
            set { Set(() => HasViewRelatedEventsPermission, ref _hasViewRelatedEventsPermission, value); }
        }

        /// <summary>
        /// Gets or sets whether current user has Copy Child Permission.
        /// </summary>
        public bool HasCopyChildPermission
        {
            get { return this._hasCopyChildPermission; }
            set { Set(() => HasCopyChildPermission, ref _hasCopyChildPermission, value); }
        }

        #region Commands
        /// <summary>
        /// Commands are created lazily on first access and cached; Cleanup nulls the fields so the
        /// next access builds new instances, and RaiseCommandChanges skips any that were never
        /// created.
        /// </summary>
        public RelayCommand EditReportCommand => _editReportCommand
            ?? (_editReportCommand = new RelayCommand(EditReport, CanEditReport));

        public RelayCommand SaveCommand => _saveCommand
            ?? (_saveCommand = new RelayCommand(Save, CanSave));

        public RelayCommand CancelCommand => _cancelCommand
            ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));

        public RelayCommand ViewRelatedEventsCommand => _viewRelatedEventsCommand
            ?? (_viewRelatedEventsCommand = new RelayCommand(ViewRelatedEvents, CanViewRelatedEvents));

        public RelayCommand NavigateCopyChildCommand => _navigateCopyChildCommand
            ?? (_navigateCopyChildCommand = new RelayCommand(NavigateCopyChild, CanNavigateCopyChild));
        #endregion

        /// <summary>
        /// Reads three security keys of the HazOcs module once, at construction; SetPermissions
        /// later combines these results with the report's state rather than reading the keys again.
        /// </summary>
        public SummaryTabViewModel(INavigationContext navigationContext, bool isVesselInManagement) : base(navigationContext, "SUMMARY", false, true) {
            this.HasEditPermission = this.VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
            this.HasViewRelatedEventsPermission = this.VMService.ModuleService.GetSecurityKey("HazOcs", "98F9CDF1-E658-4809-A27A-76BC529EB6A6").Permission;
            this.HasCopyChildPermission = this.VMService.ModuleService.GetSecurityKey("HazOcs", "F6B44567-A133-418D-AD95-C0FC2FE105D2").Permission;

            _isVesselInManagement = isVesselInManagement;
        }

        /// <summary>
        /// Design-time constructor; the summary is only populated when running inside a designer.
        /// </summary>
        public SummaryTabViewModel() : base(NavigationContext.DesignContext(), "SUMMARY", true) {
            if (IsInDesignMode)
            {
                Summary = new NMSummaryViewModel();
            }
        }

        /// <summary>
        /// Order matters: read-only mode is set before SetSummaryView because each summary is
        /// constructed with the current _isReadOnlyMode value, and permissions are settled before
        /// the commands are re-queried at the end.
        /// </summary>
        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            // Clear TabItemViewModel IsDirty State
            ClearIsDirty();

            // Clear Parent's IsDirty State
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            // Releases the previous summary before a new one replaces it; if the report matches
            // none of the five kinds, Summary stays null, so the edit, save and cancel commands
            // all stay disabled.
            this.CleanupSummary();

            IsReadOnlyMode = true;

            this.SetPermissions();

            this.SetSummaryView();

            RaiseCommandChanges();
        }

        /// <summary>
        /// Set Default View for Summary
        /// </summary>
        private void SetSummaryView()
        {
            // The kind flags are tested in the order near miss, incident, accident, observation,
            // illness, and the first true one wins. Every summary calls RaiseCommandChanges on
            // property changes; all but the accident summary call RefreshTab after saving.
            if (this.Parameter != null && this.Parameter.IncidentCommon != null)
            {
                if (this.Parameter.IncidentCommon.IsNearMiss)
                {
                    this.Summary = new NMSummaryViewModel(base.NavigationContext, this.Parameter, this.Parameter.VesselName, _isReadOnlyMode, _isVesselInManagement)
                    {
                        OnPropertyChanged = () => { RaiseCommandChanges(); },
                        SaveExecuted = () => { RefreshTab(); },
                    };
                }
                else if (this.Parameter.IncidentCommon.IsIncident)
                {
                    this.Summary = new IncSummaryViewModel(base.NavigationContext, this.Parameter, _isReadOnlyMode, _isVesselInManagement)
                    {
                        OnPropertyChanged = () => { RaiseCommandChanges(); },
                        SaveExecuted = () => { RefreshTab(); },
                    };
                }
                else if (this.Parameter.IncidentCommon.IsAccident)
                {
                    // The accident summary is the only one given LinkedWorkOrderHistoryList, and
                    // its save callback goes through OnSaveExecuted so the work-order links are
                    // stored before the tab refreshes.
                    this.Summary = new AccSummaryViewModel(base.NavigationContext, this.Parameter, this.Parameter.VesselName, _isReadOnlyMode, LinkedWorkOrderHistoryList, _isVesselInManagement)
                    {
                        OnPropertyChanged = () => { RaiseCommandChanges(); },
                        SaveExecuted = () => { OnSaveExecuted(); },
                    };
                }
                else if (this.Parameter.IncidentCommon.IsObservation)
                {
                    this.Summary = new ObsSummaryViewModel(base.NavigationContext, this.Parameter, this.Parameter.VesselName, _isReadOnlyMode, this.Parameter.IncidentCommon, _isVesselInManagement)
                    {
                        OnPropertyChanged = () => { RaiseCommandChanges(); },
                        SaveExecuted = () => { RefreshTab(); },
                    };
                }
                else if (this.Parameter.IncidentCommon.IsIllnessReport)
                {
                    this.Summary = new IllnessSummaryViewModel(base.NavigationContext, this.Parameter, _isReadOnlyMode, _isVesselInManagement)
                    {
                        OnPropertyChanged = () => { RaiseCommandChanges(); },
                        SaveExecuted = () => { RefreshTab(); },
                    };
                }
            }
        }

        /// <summary>
        /// Set User's Permissions
        /// </summary>
        private void SetPermissions()
        {
            if (this.Parameter != null && this.Parameter.IncidentCommon != null)
            {
                // Each flag is ANDed with its current value, which comes from the security key
                // read in the constructor, so this step can only turn a permission off; for
                // example, a user holding the edit key who views a closed report gets
                // HasEditPermission false.
                this.HasEditPermission = !this.Parameter.IncidentCommon.IsClosed
                                         && this.HasEditPermission;

                // Related events need either child reports or a parent; with neither, the
                // permission is false whatever the security key granted.
                this.HasViewRelatedEventsPermission = (this.Parameter.HasChildReports || this.Parameter.HasParent)
                                                      && this.HasViewRelatedEventsPermission;

                // Copy-to-child additionally requires that the report has child reports.
                this.HasCopyChildPermission = this.HasCopyChildPermission
                                                      && this.Parameter.HasChildReports;

                HasPermissions = HasEditPermission || HasViewRelatedEventsPermission
                                 || HasCopyChildPermission;
            }
        }

        private bool GetSummaryTabIsDirty()
        {
            // Returns false when there is no summary or no report. Otherwise the check depends on
            // the kind: near miss and illness look only at SummaryDetail, incident also at
            // HierarchyExplorer, observation at any dirty entry in VRulesEditList, and accident at
            // any dirty linked work-order entry or the linked list's own IsDirty flag.
            if (this._summary != null && this.Parameter != null && this.Parameter.IncidentCommon != null)
            {
                if (this.Parameter.IncidentCommon.IsAccident)
                {
                    var summary = (AccSummaryViewModel)this.Summary;

                    return (summary != null && summary.SummaryDetail != null && summary.SummaryDetail.IsDirty) 
                        || (summary.LinkWorkOrderHistoryList != null && (summary.LinkWorkOrderHistoryList.Any(x => x.IsDirty) || summary.LinkWorkOrderHistoryList.IsDirty));
                }
                else if (this.Parameter.IncidentCommon.IsIncident)
                {
                    var summary = (IncSummaryViewModel)this.Summary;

                    return (summary != null && ((summary.SummaryDetail != null && summary.SummaryDetail.IsDirty)
                            || (summary.HierarchyExplorer != null && summary.HierarchyExplorer.IsDirty)));
                }
                else if (this.Parameter.IncidentCommon.IsNearMiss)
                {
                    var summary = (NMSummaryViewModel)this.Summary;

                    return (summary != null && summary.SummaryDetail != null && summary.SummaryDetail.IsDirty);
                }
                else if (this.Parameter.IncidentCommon.IsObservation)
                {
                    var summary = (ObsSummaryViewModel)this.Summary;

                    return (summary != null && ((summary.SummaryDetail != null && summary.SummaryDetail.IsDirty)
                        || ((summary.VRulesEditList != null && summary.VRulesEditList.Any()) && summary.VRulesEditList.Any(x => x.IsDirty))));
                }
                else if (this.Parameter.IncidentCommon.IsIllnessReport)
                {
                    var summary = (IllnessSummaryViewModel)this.Summary;

                    return (summary != null && summary.SummaryDetail != null && summary.SummaryDetail.IsDirty);
                }
            }

            return false;
        }

        private bool CanEditReport()
        {
            // Edit is possible only for a vessel in management, while still read-only and with a
            // summary present. For example, with the vessel in management, read-only true and a
            // summary set, it returns true; once EditReport switches to edit mode it returns
            // false.
            return !_isVesselInManagement ? false : this.IsReadOnlyMode && this.Summary != null;
        }

        private void EditReport()
        {
            // Without edit permission nothing changes here, but the commands are still re-queried
            // below.
            if (_hasEditPermission)
            {
                // When invoked through EditReportCommand, CanEditReport has already required
                // read-only mode, so this switches the tab into edit mode.
                this.IsReadOnlyMode = !this.IsReadOnlyMode;

                // The new mode is pushed into the summary of the matching kind; the incident
                // summary also switches its detail view and sets the hierarchy explorer's buttons
                // to the inverse of read-only mode.
                if (this.Parameter.IncidentCommon.IsNearMiss)
                {
                    var summary = (NMSummaryViewModel)this.Summary;

                    summary.IsReadOnlyMode = this._isReadOnlyMode;
                }
                else if (this.Parameter.IncidentCommon.IsIncident)
                {
                    var summary = this.Summary as IncSummaryViewModel;

                    if (summary != null)
                    {
                        summary.IsReadOnlyMode = this._isReadOnlyMode;

                        if (summary.SummaryDetail != null)
                        {
                            summary.SummaryDetail.SetViewMode(_isReadOnlyMode);
                        }

                        if (summary.HierarchyExplorer != null)
                        {
                            summary.HierarchyExplorer.IsButtonEnabled = !this.IsReadOnlyMode;
                        }
                    }
                }
                else if (this.Parameter.IncidentCommon.IsAccident)
                {
                    var summary = (AccSummaryViewModel)this.Summary;

                    summary.IsReadOnlyMode = this._isReadOnlyMode;
                }
                else if (this.Parameter.IncidentCommon.IsObservation)
                {
                    var summary = (ObsSummaryViewModel)this.Summary;

                    summary.IsReadOnlyMode = this._isReadOnlyMode;
                }
                else if (this.Parameter.IncidentCommon.IsIllnessReport)
                {
                    var summary = (IllnessSummaryViewModel)this.Summary;

                    summary.IsReadOnlyMode = this._isReadOnlyMode;
                }
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Asks the UI to re-evaluate the save, cancel, edit and related-events commands. It is
        /// also passed as each summary's OnPropertyChanged callback, so editing a summary can
        /// enable Save and Cancel.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (this._saveCommand != null)
            {
                this.SaveCommand.RaiseCanExecuteChanged();
            }

            if(this._cancelCommand != null)
            {
                this.CancelCommand.RaiseCanExecuteChanged();
            }

            if (this._editReportCommand != null)
            {
                this.EditReportCommand.RaiseCanExecuteChanged();
            }

            if (this._viewRelatedEventsCommand != null)
            {
                this.ViewRelatedEventsCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanSave()
        {
            // Save and Cancel share one rule: both are enabled exactly when GetSummaryTabIsDirty
            // reports unsaved changes.
            return GetSummaryTabIsDirty();
        }

        private bool CanCancel()
        {
            return GetSummaryTabIsDirty();
        }

        private void Cancel()
        {
            // Cancelling does not revert fields itself. It clears the parent's dirty state and
            // raises a Refresh change message on the report, the same path used after a save.
            this.RefreshTab();
        }

        /// <summary>
        /// Runs after the accident summary saves and acts only on an AccSummaryViewModel. The task
        /// returned by SaveLinkingDetails is not awaited, so this method returns before the links
        /// are stored.
        /// </summary>
        private void OnSaveExecuted()
        {
            if (this.Summary != null)
            {
                if (this.Summary is AccSummaryViewModel)
                {
                    SaveLinkingDetails((AccSummaryViewModel)this.Summary);
                }
            }
        }

        private void RefreshTab()
        {
            if (this.NavigationContext != null)
            {
                // Clear Parent's IsDirty State
                this.NavigationContext.ClearIsDirty();
            }
            // The refresh message is only raised when a report is loaded.
            if (this.Parameter != null)
            {
                this.Parameter.RaiseEntityChangeMessage(ChangeTypes.Refresh);
            }
        }

        private async Task SaveLinkingDetails(AccSummaryViewModel summary)
        {
            // Both requests share the tab's current cancellation token and run concurrently, and
            // RefreshTab runs once both have completed. Each swallows cancellation and shows its
            // own alert, so a cancelled request still leads to the refresh.
            CancellationToken cancelToken = this.GetCurrentCancellationToken();
            await Task.WhenAll(new Task[]
            {
                    SaveVesModuleAssociation(summary, cancelToken),
                    SaveHazoccReportedOnJob(summary, cancelToken)
            });
            RefreshTab();
        }

        private async Task SaveHazoccReportedOnJob(AccSummaryViewModel summary, CancellationToken cancelToken)
        {
            // Nothing is sent without summary detail, because the request needs its ImrId and
            // VesselId.
            if (summary.SummaryDetail != null)
            {
                SaveHazoccReportedOnJobRequest request = new SaveHazoccReportedOnJobRequest
                {
                    ImrId = summary.SummaryDetail.ImrId,
                    VesselId = summary.SummaryDetail.VesselId
                };
                request.PmsLibraryPjdIds = new List<PmsLibraryPjdIdDetail>();
                // Only work-order entries with a non-blank PmsLibraryPjbId are included, each with
                // its deletion flag, so removals are sent as IsDeleted entries rather than left
                // out.
                summary.LinkWorkOrderHistoryList.ForEach(x =>
                {
                    if (!String.IsNullOrWhiteSpace(x.PmsLibraryPjbId))
                    {
                        request.PmsLibraryPjdIds.Add(new PmsLibraryPjdIdDetail { PmsLibraryPjbId = x.PmsLibraryPjbId, IsDeleted = x.IsDeleted });
                    }
                });

                // When no entry qualifies, the service is not called and no alert is shown.
                if (request.PmsLibraryPjdIds != null && request.PmsLibraryPjdIds.Any())
                {
                    // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy
                    // indicator is released even if the call throws.
                    this.AddIsBusy();
                    DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
                    try
                    {
                        response = await this.VMService.DataService.VesselHazoccService.SaveHazoccReportedOnJob(request, cancelToken);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        this.RemoveIsBusy();
                    }
                    // A cancelled call leaves response null, which falls through to the failure
                    // alert.
                    if (response != null && response.OperationSuccess)
                    {
                        this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Linked WO Job Succesfully");
                    }
                    else
                    {
                        this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Linked WO Job Failed");
                    }
                }
            }
        }

        public async Task SaveVesModuleAssociation(AccSummaryViewModel summary, CancellationToken cancelToken)
        {
            // Builds one association for each entry that must change on the server, each linking
            // the report's ImrId to a work-order history record on the report's vessel.
            VesselModuleAssociationRequest request = new VesselModuleAssociationRequest
            {
                SourcePkId = summary.SummaryDetail.ImrId,
                ModuleAssociations = new List<Common.Model.Marine.VesModuleAssociationDetail>(),
            };

            summary.LinkWorkOrderHistoryList.ForEach(x =>
            {
                // Selects deleted entries and new entries that have no VmaId yet; entries already
                // linked and not deleted are left out. For example, rows A (VmaId set, kept), B
                // (VmaId set, deleted) and C (blank VmaId, kept) send only B, with IsDeleted true,
                // and C, as a new link.
                if (x.IsDeleted || (String.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted))
                {
                    request.ModuleAssociations.Add(new Common.Model.Marine.VesModuleAssociationDetail
                    {
                        VesId = summary.SummaryDetail.VesselId,
                        AssociationTypeId = DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationType.HAZOCS),
                        SourceName = DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VESSEL_HAZOCCS),
                        RelatedId = x.WorkOrderHistoryId,
                        RelatedTo = DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WORKORDER_HISTORY),
                        IsDeleted = x.IsDeleted,
                        VmaId = x.VmaId
                    });
                }
            });

            // Skipped entirely when nothing qualifies, so saving an accident whose links are
            // untouched makes no association call and shows no alert.
            if (request != null && request.ModuleAssociations != null && request.ModuleAssociations.Any())
            {
                DataServices.Shared.Contracts.UpdateResponse<bool> response = null;

                // The busy indicator is released in the finally block even if the call throws.
                this.AddIsBusy();
                try
                {
                    response = await this.VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, cancelToken);

                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }
                // As with the job save, cancellation leaves response null and shows the failure
                // alert.
                if (response != null && response.OperationSuccess)
                {
                    this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Linked WO History Succesfully");
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Linked WO History Failed");
                }
            }
        }

        /// <summary>
        /// Save Summary Changes
        /// </summary>
        private void Save()
        {
            // A save only starts when a summary exists and its Validate passes. SaveAsync is
            // started without being awaited, so Save returns before the save finishes.
            if (this._summary != null && this._summary.Validate())
            {
                Task saveTask = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            if (this._summary == null)
            {
                return;
            }

            // Casts to the summary type that matches the report kind, which relies on
            // SetSummaryView having built the summary from the same Parameter; the kinds are
            // tested here in a different order, but only one flag is expected per report.
            if (this.Parameter.IncidentCommon.IsAccident)
            {
                var summary = (AccSummaryViewModel)this.Summary;
                await summary.Save();
            }
            else if (this.Parameter.IncidentCommon.IsIncident)
            {
                var summary = (IncSummaryViewModel)this.Summary;
                await summary.Save();
            }
            else if (this.Parameter.IncidentCommon.IsNearMiss)
            {
                var summary = (NMSummaryViewModel)this.Summary;
                await summary.Save();
            }
            else if (this.Parameter.IncidentCommon.IsObservation)
            {
                var summary = (ObsSummaryViewModel)this.Summary;
                await summary.Save();
            }
            else if (this.Parameter.IncidentCommon.IsIllnessReport)
            {
                var summary = (IllnessSummaryViewModel)this.Summary;
                await summary.Save();
            }
        }

        #region View Related Events
        /// <summary>
        /// Check if VieRelatedEvents Button can be executed
        /// </summary>
        /// <returns>true or false</returns>
        private bool CanViewRelatedEvents()
        {
            // Always returns true, so the command never disables itself.
            return true;
        }

        /// <summary>
        /// Handles the View Related Events Button (To open View Related Events Dialog Window)
        /// </summary>
        private void ViewRelatedEvents()
        {
            if (this.Parameter != null)
            {
                // The related-events view receives the current report, its parent report and its
                // vessel, with ParentId set to this tab's ID.
                var param = new Common.ModuleNavigation.HazOcs.HazOcsParameter()
                {
                    SelectedIncidentId = this.Parameter.Identifier,
                    ParentReportId = this.Parameter.ParentReportId,
                    VesselId = this.Parameter.VesselId,
                    ParentId = ID,
                };

                this.VMService.ModuleNavigationService.HazOcs.NavigateViewRelatedEventsView(this.NavigationContext, param);
            }
        }
        #endregion

        #region Copy Child 
        /// <summary>
        /// Check if Copy Child Button can be executed
        /// </summary>
        /// <returns>true or false</returns>
        private bool CanNavigateCopyChild()
        {
            // Always returns true, so the command never disables itself.
            return true;
        }

        /// <summary>
        /// Handles the Copy Child Button (To open Copy To Child View)
        /// </summary>
        private void NavigateCopyChild()
        {
            if (this.Parameter != null)
            {
                // Same parameter as for related events, without the parent report id.
                var param = new Common.ModuleNavigation.HazOcs.HazOcsParameter()
                {
                    SelectedIncidentId = this.Parameter.Identifier,
                    VesselId = this.Parameter.VesselId,
                    ParentId = ID,
                };

                this.VMService.ModuleNavigationService.HazOcs.NavigateCopyToChildView(this.NavigationContext, param);
            }
        }
        #endregion

        private void CleanupSummary()
        {
            // Cleans up and drops the summary, so a later refresh or cleanup does not clean it up
            // a second time.
            if (this._summary != null)
            {
                this._summary.Cleanup();
                this._summary = null;
            }
        }

        public override void Cleanup()
        {
            // Dropping the cached commands means any later access to these properties builds new
            // instances.
            this._saveCommand = null;
            this._cancelCommand = null;
            this._editReportCommand = null;
            this._viewRelatedEventsCommand = null;

            this.CleanupSummary();

            // Base cleanup runs last, after this tab's own commands and summary are released.
            base.Cleanup();
        }
    }
}
