/*
 * Lists appraisal forms and starts the navigation for each action on them. Refresh loads every
 * form and numbers the rows 1 to n in TempNo, in the order the service returns them. Edit, View
 * and Map Client each open another view for the selected form's AfmId. Delete is allowed only for
 * forms whose status is draft: after a confirmation it calls the delete service and reloads the
 * list if the call succeeds. In design mode the list is filled with sample rows and the service is
 * not called.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Model.Icons;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Resources;
using EvraTo.Contracts.Custom.AppraisalManagement;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class AppraisalMaintainerCollectionViewModel : BaseEntityCollection<AppraisalFormMaintainerViewModel>
    {
        #region "--- View Command"
        private RelayCommand _viewCommand;
        public RelayCommand ViewCommand
        {
            get
            {
                // Created lazily; enabled whenever a row is selected.
                return _viewCommand ?? (_viewCommand = new RelayCommand(ViewDetails, CanViewDetails));
            }
        }
        #endregion

        #region "--- Map Client
        private RelayCommand _mapClientCommand;

        public RelayCommand MapClientCommand
        {
            get
            {
                // Enabled only for a selected form with a non-blank AfmId whose IsDefault is not
                // true; a null IsDefault counts as false.
                return _mapClientCommand ?? (_mapClientCommand = new RelayCommand(this.MapClient, this.CanMapClient));
            }
        }
        #endregion

        #region "--- Constructor"
        public AppraisalMaintainerCollectionViewModel(INavigationContext context) : base(context)
        {
            // The designer shows sample rows and never calls the data service.
            if (this.IsInDesignMode)
            {
                GetDesignTimeData();
            }
        }
        #endregion

        #region "--- Refresh"
        protected override async Task Refresh(CancellationToken token)
        {
            List<AppraisalFormMaintainer> result = null;

            this.AddIsBusy();

            try
            {
                // A cancellation is swallowed, leaving result null, so nothing is added; an empty
                // list is also skipped.
                result = await VMService.DataService.VesselOnboardCrewService.GetAppraisalFormList(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                int count = 0;
                // The counter is captured by the lambda and increases as AddRange enumerates the
                // rows, so three forms get TempNo 1, 2 and 3.
                this.AddRange(result.Select(x =>
                             {
                                 var entity = new AppraisalFormMaintainerViewModel(x, this.NavigationContext,false);
                                 entity.TempNo = ++count;
                                 return entity;
                             }));
            }
        }
        #endregion

        #region "--- Execute Edit"
        protected override void ExecuteEdit(AppraisalFormMaintainerViewModel item)
        {
            // The status is read from SelectedItem, not from item. It is case-insensitive: "Draft"
            // gives true, while "Submitted" or a blank status gives false. The same flag is passed
            // for both of the middle arguments.
            bool isStatus = !string.IsNullOrWhiteSpace(base.SelectedItem.Status) && base.SelectedItem.Status.ToLower().Equals("draft");
            VMService.ModuleNavigationService.CrewMaintenance.NavigateToAppraisalSystem(item.AfmId,isStatus, isStatus, true);
        }
        #endregion

        #region "--- Can Edit"
        protected override bool CanEdit()
        {
            return base.CanEdit();
        }
        #endregion

        #region "-- Initialise Context Menu --"
        protected override List<MenuItem> InitialiseContextMenu()
        {
            // Keeps the base menu entries and appends View.
            var contextMenu = base.InitialiseContextMenu();

            contextMenu.Add(new MenuItem
            {
                Label = "View",
                Command = this.ViewCommand,
                Icon = new ResourceIcon("ViewGeometry"),
                EllipseSize = 20,
            });
            return contextMenu;
        }
        #endregion

        #region "--- Raise Command Changes"
        protected override void RaiseCommandChanges()
        {
            // Both commands are lazy, so each is refreshed only once it has been created.
            if (this._viewCommand != null)
            {
                this._viewCommand.RaiseCanExecuteChanged();
            }
            if (this._mapClientCommand != null)
            {
                this._mapClientCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion 

        #region "--- Can Delete"
        protected override bool CanDelete()
        {
            // Deletion also needs the selected form's status to be "draft" in any letter case; any
            // other status, or a blank one, disables it.
            return base.CanDelete() && (!string.IsNullOrWhiteSpace(base.SelectedItem.Status) && base.SelectedItem.Status.ToLower().Equals("draft")) ;
        }
        #endregion

        #region "--- Execute Delete"
        protected override Task ExecuteDelete(AppraisalFormMaintainerViewModel item)
        {
            // On a true answer the deletion is started without awaiting it, so this method returns
            // a completed task before the dialog or the service call has finished.
            this.VMService.DialogService.Confirm("Are you sure you want to delete selected item?", result =>
            {
                if (result.HasValue && result.Value)
                {
                    var task = this.DeleteAppraisalAsync();
                }
            });

            return Task.FromResult<CrewObjectiveDetailViewModel>(null);
        }
        #endregion

        #region "--- Map Client"
        private void MapClient()
        {
            // Sends the selected form's AfmId; CanMapClient ensures it is not blank.
            this.VMService.ModuleNavigationService.CrewMaintenance.NavigateToMapClientView(this.NavigationContext, SelectedItem.AfmId, true);
        }

        private bool CanMapClient()
        {
            return this.SelectedItem != null && !string.IsNullOrWhiteSpace(this.SelectedItem.AfmId) && !(this.SelectedItem.IsDefault.GetValueOrDefault());
        }
        #endregion

        #region "--- Get Design Time Data"
        private void GetDesignTimeData()
        {
            // Sample rows for the designer only, each wrapped around an empty
            // AppraisalFormMaintainer.
            var items = new List<AppraisalFormMaintainerViewModel>
            {
                new AppraisalFormMaintainerViewModel(new AppraisalFormMaintainer(),base.NavigationContext)
                {
                    FormName = "Crew Appraisal_FY 2018-2019",
                    SubmittedOn = new DateTime(2018,10,01),
                    SubmittedBy = "Doe, Alex",
                    CreatedOn = new DateTime(2018,10,1),
                    CreatedBy = "Jane Roe",
                    IsActive = true
                },
                 new AppraisalFormMaintainerViewModel(new AppraisalFormMaintainer(),base.NavigationContext)
                {
                    FormName = "Crew Appraisal_FY 2018-2019",
                    SubmittedOn = new DateTime(2018,2,05),
                    SubmittedBy = "Sam Carter",
                    CreatedOn = new DateTime(2018,1,2),
                    CreatedBy = "Lee Morgan",
                    IsActive = true
                },
                 new AppraisalFormMaintainerViewModel(new AppraisalFormMaintainer(),base.NavigationContext)
                {
                    FormName = "Crew Appraisal_FY 2018-2019",
                    SubmittedOn = new DateTime(2018,6,20),
                    SubmittedBy = "Robin Hale",
                    CreatedOn = new DateTime(2018,6,18),
                    CreatedBy = "Pat Quinn",
                    IsActive = false
                },
                  new AppraisalFormMaintainerViewModel(new AppraisalFormMaintainer(),base.NavigationContext)
                {
                    FormName = "Crew Appraisal_FY 2018-2019",SubmittedOn = new DateTime(2018,12,01),
                    SubmittedBy = "Doe, Alex",
                    CreatedOn = new DateTime(2018,11,25),                    CreatedBy = "Kim Ellis",
                    IsActive = true
                },
            };

            AddRange(items);
        }
        #endregion

        #region "--- Delete Object"
        private async Task DeleteAppraisalAsync()
        {
            // Releases the current cancellation token and creates a new one, so this call runs
            // under its own token.
            base.ReleaseCurrentCancelationToken();
            CancellationToken token = base.CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;

            this.AddIsBusy();

            try
            {
                // Deletes the form that is selected when the confirmation is answered, not
                // necessarily the item that was passed to ExecuteDelete.
                response = await this.VMService.DataService.VesselOnboardCrewService.DeleteAppraisalForm(this.SelectedItem.AfmId,true, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            // Only a response whose Result is true shows the note and reloads; a cancellation, a
            // null response or a false result leaves the list unchanged and shows nothing.
            if (response != null && response.Result)
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Note, "Appraisal form deleted successfully.");
                this.Refresh();
            }
        }
        #endregion

        #region "--- View Details"
        private void ViewDetails()
        {
            // The guard is repeated because ViewDetails can be called without going through the
            // command's CanExecute.
            if (CanViewDetails())
            {
                // Unlike ExecuteEdit, this passes false as the second and last arguments and the
                // form's IsClientMapped as the third.
                this.VMService.ModuleNavigationService.CrewMaintenance.NavigateToAppraisalSystem(SelectedItem.AfmId, false, SelectedItem.IsClientMapped, false);
            }
        }

        private bool CanViewDetails()
        {
            return SelectedItem != null;
        }
        #endregion

        #region "--- Dispose"
        public override void Cleanup()
        {
            base.Cleanup();
        }
        #endregion
    }
}
