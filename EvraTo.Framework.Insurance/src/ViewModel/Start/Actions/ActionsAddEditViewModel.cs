/*
 * Add-or-edit view model for one action on an insurance claim. RefreshAsync reads a claim id and
 * an action id from a dictionary. A blank action id builds a new child view model dated now, and
 * any other id switches the title to Edit and loads that action from the service. Either path
 * hooks the child's PropertyChanged so that SaveCommand re-checks CanSave, then runs
 * StartMarkDirty. Save validates the child and awaits its Save. When the child raises
 * SaveExecuted, the view closes and the claim id is sent on the "UpdateSideListItem" messenger
 * token.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using vasol = EvraTo.Contracts;

namespace EvraTo.Framework.Insurance.ViewModel.Start.Actions
{
    class ActionsAddEditViewModel : BaseNavigationViewModel
    {
        #region Private Fields  
        private string _insuranceClaimId;
        private string _actionId;

        private InsuranceClaimActionsViewModel insuranceClaimAction;

        private RelayCommand _saveCommand;

        private vasol.DtoClasses.InsuranceClaim _claim;

        private DateTime _closedDate;
        #endregion

        #region Public Properties
        public InsuranceClaimActionsViewModel InsuranceClaimAction
        {
            get
            {
                return insuranceClaimAction;
            }
            set
            {
                this.Set(() => this.InsuranceClaimAction, ref insuranceClaimAction, value);
            }
        }
        public RelayCommand SaveCommand
        {
            get
            {
                // The command is created on first read. Cleanup clears the field, so the next read
                // builds a new one.
                return this._saveCommand ?? (this._saveCommand = new RelayCommand(this.Save, this.CanSave));
            }
        }
        #endregion

        #region Constructor
        public ActionsAddEditViewModel() : base("Add Action", "Add Action")
        {
            // Design mode gets a sample action so the designer shows filled fields without any
            // service call.
            if (IsInDesignMode)
            {
                var context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                InsuranceClaimAction = new InsuranceClaimActionsViewModel(new vasol.DtoClasses.InsuranceClaimActions()
                {
                    Date = DateTime.Now,
                    Name = "Action name",
                    Action = "Insurance claims successfully"
                }, context);

            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Any parameter that is not a dictionary is ignored. A dictionary must hold both
            // "ClaimId" and "ActionId", or the indexer throws KeyNotFoundException.
            // Convert.ToString turns a null value into "", so ActionId = null gives "" and takes
            // the add path below, and so does a whitespace-only id.
            var param = parameter as Dictionary<string, object>;
            if (param != null)
            {
                _insuranceClaimId = Convert.ToString(param["ClaimId"]);
                _actionId = Convert.ToString(param["ActionId"]);

                if (!string.IsNullOrWhiteSpace(_actionId))
                {
                    this.Title = "Edit Action";
                    this.Description = "Edit Action";

                    await GetActionByActionIdandClaimIdAsync();
                }
                else
                {
                    InsuranceClaimAction = new InsuranceClaimActionsViewModel(NavigationContext, false);
                    // The claim info load is started but not awaited, so RefreshAsync returns
                    // while it may still be running.
                    var covTask = InsuranceClaimAction.GetClaimInfo(_insuranceClaimId);
                    InsuranceClaimAction.PropertyChanged += InsuranceClaimAction_PropertyChanged;
                    InsuranceClaimAction.Date = DateTime.Now;

                    StartMarkDirty();
                }
            }
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        private async Task GetActionByActionIdandClaimIdAsync()
        {
            InsuranceClaimActions insuranceClaimActions = null;
            // RemoveIsBusy sits in finally so the busy state is cleared even if the call throws. A
            // cancellation is swallowed and leaves the result null.
            this.AddIsBusy();
            var token = CreateCurrentCancelationToken();
            try
            {
                insuranceClaimActions = await VMService.DataService.VesselServiceCoreAPI.GetActionByActionIdandClaimId(new Common.Model.VesselDetails.GetActionByActionIdandClaimIdRequest()
                {
                    ClaimId = _insuranceClaimId,
                    ActionId = _actionId,
                }, token);
            }
            catch (System.OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }

            // When nothing comes back, no child view model is built here, so CanSave stays false
            // and nothing can be saved.
            if (insuranceClaimActions != null)
            {
                InsuranceClaimAction = new InsuranceClaimActionsViewModel(insuranceClaimActions, NavigationContext, false);
                var covTask = InsuranceClaimAction.GetClaimInfo(_insuranceClaimId);
                InsuranceClaimAction.PropertyChanged += InsuranceClaimAction_PropertyChanged;
                StartMarkDirty();
            }
        }

        private void StartMarkDirty()
        {
            // The claim id and IsDeleted = false are set before SetStartMarkDirty runs.
            InsuranceClaimAction.InsuranceClaimId = _insuranceClaimId;
            InsuranceClaimAction.IsDeleted = false;
            InsuranceClaimAction.SetStartMarkDirty();
        }

        private void InsuranceClaimAction_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            this.RaiseCommandChanges();
        }

        private bool CanSave()
        {
            // Saving needs a child, its entity and unsaved changes. For example, an action that
            // was just loaded and not yet touched cannot be saved.
            return (InsuranceClaimAction != null) && (InsuranceClaimAction.Entity != null) && (InsuranceClaimAction.IsDirty);
        }
        private void Save()
        {
            // If validation fails, nothing is saved.
            if (InsuranceClaimAction.Validate())
            {
                var saveTask = this.SaveAsync();
            }
        }
        private async Task SaveAsync()
        {
            this.AddIsBusy();
            // The handler is attached before Save is awaited, so it is in place when the child
            // raises SaveExecuted during the save.
            this.InsuranceClaimAction.SaveExecuted += InsuranceClaimAction_SaveExecuted;
            try
            {
                await this.InsuranceClaimAction.Save();
            }
            catch (System.OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }
        }
    

        private void InsuranceClaimAction_SaveExecuted(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> eventArgs)
        {
            // The bool in eventArgs is not read, so the close and the message follow every raise
            // of the event. Messenger recipients registered for a string on this token receive the
            // claim id.
            this.CloseAfterSave();
            Messenger.Default.Send(_insuranceClaimId, "UpdateSideListItem");
        }

        public override void Cleanup()
        {
            _saveCommand = null;

            if (InsuranceClaimAction != null)
            {
                // The handler is detached before the child is cleaned up and dropped, so the child
                // no longer calls back into this view model.
                InsuranceClaimAction.PropertyChanged -= InsuranceClaimAction_PropertyChanged;
                InsuranceClaimAction.Cleanup();
                InsuranceClaimAction = null;
            }
            base.Cleanup();
        }

        public vasol.DtoClasses.InsuranceClaim Claim
        {
            get { return _claim; }
            set { this.Set(() => this.Claim, ref _claim, value); }
        }

        public DateTime ClosedDate
        {
            get { return _closedDate; }
            set { this.Set(() => this.ClosedDate, ref _closedDate, value); }
        }
        #endregion

    }
}
