/*
 * Runs the screen for adding an accident report against one vessel, with its detail tab and an
 * optional child report tab. RefreshAsync reads the navigation parameter, creates the shared
 * report model once, loads the vessel header into it, and then builds the tabs and refreshes each
 * one with that same report. Save validates every tab, has each tab write its data into the
 * report, and then saves the report. When the report raises SaveExecuted, any work order history
 * links are saved first. Dirty flags are then cleared, the parent is sent a refresh message and
 * the screen closes. Changes to report properties, the vessel or child links re-evaluate whether
 * the save command is enabled.
 */
namespace EvraTo.Framework.HazOcs.ViewModel.Data.Start.AddHazOcc.Accident
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Threading;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Microsoft.Practices.ObjectBuilder2;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Events;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Marine;
    using EvraTo.Framework.Common.Model.Marine.Common;
    using EvraTo.Framework.Common.Model.Marine.HazOcc;
    using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
    using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
    using EvraTo.Framework.Common.ViewModel;
    using VesselPreview = EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview;

    /// <summary>
    /// Defines the <see cref="AddAccidentViewModel" />.
    /// </summary>
    public class AddAccidentViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// These four values come from a HazOcsParameter in ExtractParameters. They keep their
        /// earlier values when RefreshAsync gets any other parameter type.
        /// </summary>
        private string _reportTypeId;
        private string _vesselId;
        private string _parentId;
        private string _vesselName;
        /// <summary>
        /// Set in GetVesselHeaderDetail to whether the current time falls inside the vessel's
        /// management window.
        /// </summary>
        private bool _vesselInManagement;
        private LinkChildReportTabViewModel _linkChildReportTab;
        /// <summary>
        /// Detail tab whose LinkWorkOrderHistoryList decides, after the report saves, whether the
        /// two linking calls run before the screen closes.
        /// </summary>
        private AddAccidentDetailTabViewModel _linkAddAccidentDetailTab;
        /// <summary>
        /// When true, InitialiseTabs adds the child report tab after the detail tab.
        /// </summary>
        private bool _canLinkChildReports;

        private IncidentLightViewModel _report;

        private TabCollectionViewModel _items;
        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets or sets the Report.
        /// </summary>
        public IncidentLightViewModel Report
        {
            get
            {
                return this._report;
            }

            set
            {
                this.Set(() => this.Report, ref this._report, value);
            }
        }

        /// <summary>
        /// Gets or sets the Items.
        /// </summary>
        public TabCollectionViewModel Items
        {
            get
            {
                return this._items;
            }

            set
            {
                this.Set(() => this.Items, ref this._items, value);
            }
        }

        /// <summary>
        /// Gets the SaveCommand.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access. RaiseCommandChanges checks the backing field, so it
                // never creates the command just to refresh its state.
                return this._saveCommand
                    ?? (this._saveCommand = new RelayCommand(this.Save, this.CanSave));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddAccidentViewModel"/> class.
        /// </summary>
        public AddAccidentViewModel()
            : base("Add Accident Report", "Add Accident Report")
        {
            if (this.IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }

        /// <summary>
        /// The RefreshAsync.
        /// </summary>
        /// <param name="parameter">The parameter<see cref="object"/>.</param>
        /// <returns>The <see cref="Task"/>.</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Order matters here. GetVesselHeaderDetail writes Report.SelectedVessel, so the
            // report must exist first, and the tabs are refreshed with a report that already has
            // its vessel set.
            this.ExtractParameters(parameter);
            this.InitialiseReport();
            await this.GetVesselHeaderDetail(this.GetCurrentCancellationToken());
            this.InitialiseTabs();
        }

        /// <summary>
        /// The raise command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this._saveCommand != null)
            {
                this.SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The Validate.
        /// </summary>
        /// <returns>The <see cref="bool"/>.</returns>
        public override bool Validate()
        {
            var tabItemsValidation = true;
            // Validate is the left operand so that every tab is validated even after one fails.
            // For example, if the first tab returns false, the second tab's Validate still runs
            // and the flag stays false.
            foreach (var item in this.Items)
            {
                tabItemsValidation = item.Validate() && tabItemsValidation;
            }

            // The combined result is true only when the base validation and every tab pass.
            return base.Validate() && tabItemsValidation;
        }

        private void ExtractParameters(object parameter)
        {
            if (parameter is HazOcsParameter)
            {
                var navParam = parameter as HazOcsParameter;

                if (navParam != null)
                {
                    this._vesselId = navParam.VesselId;
                    this._parentId = navParam.ParentId;
                    this._vesselName = navParam.VesselName;
                    this._canLinkChildReports = navParam.CanLinkChildHazoccReports;
                }
            }
        }

        private void InitialiseReport()
        {
            // The report is built only on the first refresh. Later refreshes keep the same
            // instance and its event handlers.
            if (this._report == null)
            {
                // ExternalChanges lets the report itself trigger a refresh of command state.
                this.Report = new IncidentLightViewModel(this.NavigationContext, false)
                {
                    ExternalChanges = this.RaiseCommandChanges
                };
                this.Report.VesselId = this._vesselId;
                // Any report property change re-evaluates CanSave through RaiseCommandChanges.
                this.Report.PropertyChanged += this.Report_PropertyChanged;

                if (this.Report.CrewLookup != null)
                {
                    this.Report.CrewLookup.VesselId = this._vesselId;
                }

                this.Report.SaveExecuted += this.SaveExecuted;
                this.Report.SetStartMarkDirty();
            }
        }

        private void Report_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Raised by the report after its save. If the detail tab holds at least one non-deleted
        /// work order history link, the links are saved before closing; otherwise the screen closes
        /// at once.
        /// </summary>
        private void SaveExecuted(object sender, EventArgs<bool> e)
        {
            var savedReport = sender as IncidentLightViewModel;

            if (this._linkAddAccidentDetailTab != null && this._linkAddAccidentDetailTab.LinkWorkOrderHistoryList != null && this._linkAddAccidentDetailTab.LinkWorkOrderHistoryList.Any(x => !x.IsDeleted))
            {
                // The returned task is only kept in a local. Closing happens at the end of
                // SaveLinkingDetails, once both link calls have finished.
                var t = this.SaveLinkingDetails(savedReport);
            }
            else
            {
                this.OnSaveExecuted(savedReport);
            }
        }

        private void OnSaveExecuted(IncidentLightViewModel savedReport)
        {
            if (savedReport != null)
            {
                // Copies the new report id into this screen's report entity before the dirty flags
                // are cleared.
                this.Report.Entity.ImrId = savedReport.ImrId;
                // Dirty state is cleared on this view model, on each tab and on the navigation
                // context before CloseAfterSave runs.
                this.ClearIsDirty();
                this.ClearIsDirtyFromAllTabs();
                if (this.NavigationContext != null)
                {
                    this.NavigationContext.ClearIsDirty();
                }

                // The message token is the parent id followed by "RefreshAfterClose", so parent
                // "P1" gives "P1RefreshAfterClose", and the payload is the new report id. A null
                // parent id gives just "RefreshAfterClose".
                Messenger.Default.Send(savedReport.ImrId, this._parentId + "RefreshAfterClose");
                this.CloseAfterSave();
            }
        }

        private async Task SaveLinkingDetails(IncidentLightViewModel savedReport)
        {
            var cancelToken = this.GetCurrentCancellationToken();
            // The two link saves run one after the other with the same token. OnSaveExecuted runs
            // whatever their outcome, because each call reports its own result in an alert.
            await this.SaveVesModuleAssociation(savedReport.ImrId, cancelToken);
            await this.SaveHazoccReportedOnJob(savedReport.ImrId, cancelToken);
            this.OnSaveExecuted(savedReport);
        }

        private async Task SaveHazoccReportedOnJob(string imrId, CancellationToken cancelToken)
        {
            // Nothing is sent, and no alert is shown, when either the report id or the vessel id
            // is blank.
            if (!string.IsNullOrWhiteSpace(imrId) && !string.IsNullOrWhiteSpace(this._vesselId))
            {
                var request = new SaveHazoccReportedOnJobRequest() { ImrId = imrId, VesselId = this._vesselId };
                request.PmsLibraryPjdIds = new List<PmsLibraryPjdIdDetail>();
                // Deleted entries are included here with their IsDeleted flag, but only entries
                // with a non-blank PmsLibraryPjbId. For example, three entries of which one has a
                // blank id give two request items.
                this._linkAddAccidentDetailTab.LinkWorkOrderHistoryList.ForEach(x =>
                 {
                     if (!string.IsNullOrWhiteSpace(x.PmsLibraryPjbId))
                     {
                         request.PmsLibraryPjdIds.Add(new PmsLibraryPjdIdDetail()
                         {
                             PmsLibraryPjbId = x.PmsLibraryPjbId,
                             IsDeleted = x.IsDeleted
                         });
                     }
                 });
                // With no items collected, the service is not called and no alert appears.
                if (request.PmsLibraryPjdIds != null && request.PmsLibraryPjdIds.Any())
                {
                    this.AddIsBusy();
                    UpdateResponse<bool> response = null;
                    // A cancelled call leaves the response null, which falls through to the
                    // failure alert.
                    try
                    {
                        response = await this.VMService.DataService.VesselHazoccService.SaveHazoccReportedOnJob(request, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                        /* Ignore as it is raised when the load operation is cancelled externally */
                    }
                    finally
                    {
                        this.RemoveIsBusy();
                    }

                    if (response != null && response.OperationSuccess)
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Success, "Linked WO Job Succesfully");
                    }
                    else
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Failure, "Linked WO Job Failed");
                    }
                }
            }
        }

        /// <summary>
        /// The SaveVesModuleAssociation.
        /// </summary>
        /// <param name="imrId">The imrId<see cref="string"/>.</param>
        /// <param name="cancelToken">The cancelToken<see cref="CancellationToken"/>.</param>
        /// <returns>The <see cref="Task"/>.</returns>
        public async Task SaveVesModuleAssociation(string imrId, CancellationToken cancelToken)
        {
            // Unlike the job save, this runs without checking the ids. The busy indicator covers
            // building the request as well as the call.
            this.AddIsBusy();
            var request = new VesselModuleAssociationRequest()
            {
                SourcePkId = imrId,
                ModuleAssociations = new List<VesModuleAssociationDetail>()
            };
            // Only non-deleted entries become associations. Each one links this vessel's Hazop
            // source record to one work order history id.
            this._linkAddAccidentDetailTab.LinkWorkOrderHistoryList.ForEach(x =>
            {
                if (!x.IsDeleted)
                {
                    request.ModuleAssociations.Add(new VesModuleAssociationDetail()
                    {
                        VesId = this._vesselId,
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkOrderHistory),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Hazop),
                        RelatedId = x.WorkOrderHistoryId,
                        RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkOrderHistory),
                        IsDeleted = x.IsDeleted
                    });
                }
            });
            UpdateResponse<bool> response = null;
            try
            {
                response = await this.VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
                /* Ignore as it is raised when the load operation is cancelled externally */
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A null response, from cancellation, or an unsuccessful one shows the failure alert.
            if (response != null && response.OperationSuccess)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Linked WO History Succesfully");
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Failure, "Linked WO History Failed");
            }
        }

        private void ClearIsDirtyFromAllTabs()
        {
            // Null tabs are skipped, and an empty or missing collection is a no-op.
            if (this.Items != null && this.Items.Any())
            {
                foreach (var item in this.Items)
                {
                    if (item != null)
                    {
                        item.ClearIsDirty();
                    }
                }
            }
        }

        private async Task GetVesselHeaderDetail(CancellationToken token)
        {
            this.AddIsBusy();
            VesselPreview vesselDetail = null;
            try
            {
                // With a blank vessel id no call is made, vesselDetail stays null, and the
                // report's selected vessel is left unchanged.
                if (!string.IsNullOrWhiteSpace(this._vesselId))
                {
                    vesselDetail = await this.VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(this._vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
                /* Ignore as it is raised when the load operation is cancelled externally */
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (vesselDetail != null)
            {
                // The vessel counts as in management only when start is on or before now and end
                // is on or after now. For example, a start a month ago and an end a month ahead
                // give true, while an end of yesterday gives false.
                if (vesselDetail.MangagementEnd < DateTime.Now || vesselDetail.MangagementStart > DateTime.Now)
                {
                    this._vesselInManagement = false;
                }
                else
                {
                    this._vesselInManagement = true;
                }

                // The report receives the vessel with its management dates, and CanSave depends on
                // the report's IsSelectedVesselInManagement.
                this.Report.SelectedVessel = new VesselLookupWrapper(new ManagementVesselDetail()
                {
                    VesselId = vesselDetail.Id,
                    VesselName = vesselDetail.Name,
                    ManagementStartDate = vesselDetail.MangagementStart,
                    ManagementEndDate = vesselDetail.MangagementEnd
                });
            }
        }

        private void InitialiseTabs()
        {
            // The detail tab gets a callback so that a vessel change there reaches the child
            // report tab and the save command.
            this._linkAddAccidentDetailTab = new AddAccidentDetailTabViewModel(this.NavigationContext, this._vesselId, this._vesselName)
                {
                    RaiseSelectedVesselChanged = this.RaiseSelectedVesselChanged
                };
            // The detail tab is always the first tab; the child report tab is appended only when
            // linking is allowed.
            this.Items = new TabCollectionViewModel(
                this.NavigationContext,
                true,
                this._linkAddAccidentDetailTab);
            if (this._canLinkChildReports)
            {
                this._linkChildReportTab = new LinkChildReportTabViewModel(this.NavigationContext)
                    {
                        OnChildReportLinked = this.RaiseCommandChanges
                    };
                this.Items.Add(this._linkChildReportTab);
            }

            // Every tab is refreshed with the same Report instance, so all tabs edit one shared
            // model.
            foreach (var item in this.Items)
            {
                item.Refresh(this.Report);
            }
        }

        private void RaiseSelectedVesselChanged()
        {
            // The child report tab exists only when linking was allowed, so this may be null.
            if (this._linkChildReportTab != null)
            {
                this._linkChildReportTab.RaiseSelectedVesselChanged();
            }

            this.RaiseCommandChanges();
        }

        private bool CanSave()
        {
            // Saving needs a report, a selected vessel inside its management window, and unsaved
            // changes.
            return (this._report != null)
                && this._report.IsSelectedVesselInManagement
                && this._report.IsDirty;
        }

        private void Save()
        {
            // With no tabs, Save does nothing. Validation failure also stops before any tab data
            // is written into the report.
            if (this.Items != null && this.Items.Any())
            {
                if (this.Validate())
                {
                    this.SetSaveDetails();
#pragma warning disable VSSpell001 // Spell Check
                    var t = this.SaveAsync();
#pragma warning restore VSSpell001 // Spell Check
                }
            }
        }

        private void SetSaveDetails()
        {
            foreach (var item in this.Items)
            {
                // The checks use exact type equality, so a subclass of either tab type would not
                // have SetSave called.
                if (item.GetType() == typeof(AddAccidentDetailTabViewModel))
                {
                    ((AddAccidentDetailTabViewModel)item).SetSave();
                }

                if (item.GetType() == typeof(LinkChildReportTabViewModel))
                {
                    ((LinkChildReportTabViewModel)item).SetSave();
                }
            }
        }

        /// <summary>
        /// The busy indicator wraps only the report's own save. Linking and closing follow later,
        /// through the SaveExecuted event.
        /// </summary>
        private async Task SaveAsync()
        {
            this.AddIsBusy();

            try
            {
                await this._report.Save();
            }
            catch (OperationCanceledException)
            {
                /* Ignore as it is raised when the load operation is cancelled externally */
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Detaches the save handler before cleaning up the report, then cleans up the tabs and the
        /// detail tab. Nulling the command means a later SaveCommand access builds a new one.
        /// </summary>
        public override void Cleanup()
        {
            if (this._report != null)
            {
                this._report.SaveExecuted -= this.SaveExecuted;
                this._report.Cleanup();
                this._report = null;
            }

            if (this._items != null)
            {
                this._items.Cleanup();
                this._items = null;
            }

            if (this._linkAddAccidentDetailTab != null)
            {
                this._linkAddAccidentDetailTab.Cleanup();
                this._linkAddAccidentDetailTab = null;
            }

            this._saveCommand = null;
            base.Cleanup();
        }
    }
}
