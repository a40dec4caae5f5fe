/*
 * Tab that lists the actions of one insurance claim. Refresh takes an InsuranceClaimViewModel,
 * keeps it and its entity, and reloads the list from the service. The list is also reloaded
 * whenever the navigation context is activated and after each delete. Add and Edit open the
 * add/edit view with the claim id and either an empty or the selected action id. Delete asks for
 * confirmation, saves the selected action with IsDeleted set, then reloads. Any property change on
 * the tab re-evaluates all three commands, and Initialise runs Add at once when the navigation
 * parameter names this tab.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using Unity.Resolution;
using System;
using System.Linq;
using System.Windows;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.Insurance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;

namespace EvraTo.Framework.Insurance.ViewModel.Start.Actions
{
    class ActionsTabViewModel : TabItemViewModel
    {
        #region Private Fields
        private InsuranceClaimViewModel _param;
        private InsuranceClaimActions _action;
        private InsuranceClaimActions _selectedAction;
        private InsuranceClaim _claims;

        private SpecialisedObservableCollection<InsuranceClaimActions> _actionsList;
        private int _actionCount;
        #endregion

        #region Public Properties
        public InsuranceClaimActions Action
        {
            get { return _action; }
            set { this.Set(() => this.Action, ref _action, value); }
        }
        public InsuranceClaimActions SelectedAction
        {
            get { return _selectedAction; }
            set { this.Set(() => this.SelectedAction, ref _selectedAction, value); }
        }
        public InsuranceClaim Claims
        {
            get { return _claims; }
            set { this.Set(() => this.Claims, ref _claims, value); }
        }
        public SpecialisedObservableCollection<InsuranceClaimActions> ActionsList
        {
            get { return _actionsList; }
            set { this.Set(() => this.ActionsList, ref _actionsList, value); }
        }

        public int ActionCount
        {
            get { return _actionCount; }
            set { this.Set(() => this.ActionCount, ref _actionCount, value); }
        }
        #endregion

        #region Constructor
        public ActionsTabViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(context, "ACTIONS")
        {
            // Both handlers are detached again in Cleanup.
            this.PropertyChanged += ActionsTabViewModel_PropertyChanged;
            context.Activated += context_Activated;
        }
        public ActionsTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "")
        {
            if (IsInDesignMode) { }
        }
        #endregion

        #region Initialisation
        public override void Initialise()
        {
            // activeTab stays "" unless the current view's parameter is a VesselListParameter, and
            // then it takes that parameter's SelectedTab. When it equals Title, Add runs straight
            // away. AddAction itself does nothing until a claim has been loaded.
            string activeTab = !(this.NavigationContext != null && NavigationContext.CurrentView != null 
                && NavigationContext.CurrentView.Parameter != null && NavigationContext.CurrentView.Parameter is VesselListParameter) ? "" : ((VesselListParameter)NavigationContext.CurrentView.Parameter).SelectedTab;
            if (activeTab == this.Title)
            {
                AddActionCommand.Execute(null);
            }
            base.Initialise();
        }
        #endregion

        public override void Refresh(object parameter)
        {
            if (parameter == null) return;

            // A non-null parameter must be an InsuranceClaimViewModel, because any other type
            // makes the cast yield null and the Entity read throws.
            _claims = (parameter as InsuranceClaimViewModel).Entity;
            _param = parameter as InsuranceClaimViewModel;

            // Clearing Action first leaves the reload below with no id to re-select, so a new
            // claim starts with no action chosen.
            Action = null;
            ActionsList = null;
            CallGetInsuranceClaimsActionsById();
            base.Refresh(parameter);
        }
        #region Event Handlers
        /// <summary>
        /// Execute when navigation context is in activated
        /// </summary>
        private void context_Activated(object sender, EventArgs e)
        {
            this.RefreshOnActivated();
        }

        private void ActionsTabViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // All three commands are re-checked on every property change, which also covers
            // SelectedAction and Claims.
            AddActionCommand.RaiseCanExecuteChanged();
            EditActionCommand.RaiseCanExecuteChanged();
            DeleteActionCommand.RaiseCanExecuteChanged();
            switch (e.PropertyName)
            {
                case "SelectedAction":
                    EditActionCommand.RaiseCanExecuteChanged();
                    break;
            }
        }

        private void RefreshOnActivated()
        {
            this.CallGetInsuranceClaimsActionsById();
        }

        #endregion

        #region  Action Window
        private async void CallGetInsuranceClaimsActionsById()
        {
            // Until Refresh has supplied a claim with an entity, there is nothing to load.
            if (_param == null || _param.Entity == null) return;

            string selectedClaimId = string.Empty;
            if (Action != null)
                selectedClaimId = Action.Id;

            System.Threading.CancellationToken token;
            token = new System.Threading.CancellationToken();
            try
            {
                // The claim in use is captured before the await. If Refresh swaps in another claim
                // while the call runs, requestedParam no longer equals _param and the stale result
                // is dropped.
                var requestedParam = _param;
                var result = await VMService.DataService.VesselServiceCoreAPI.GetAllActionsByClaimId(requestedParam.Entity.Id, token);
                if (result != null && requestedParam == _param)
                {
                    ActionsList = new SpecialisedObservableCollection<InsuranceClaimActions>(result);
                    if (ActionsList != null)
                    {
                        ActionCount = ActionsList.Count;

                        // The previously chosen action is picked again by id. For example, if
                        // Action had Id "A2" before the load, Action becomes the new item with Id
                        // "A2", or null if that action is no longer returned.
                        if (!string.IsNullOrWhiteSpace(selectedClaimId))
                            Action = ActionsList.Where(x => x.Id == selectedClaimId).FirstOrDefault();
                    }
                }
            }
            catch (System.OperationCanceledException)
            {
                //do nothing!
            }
        }

        private void AddAction()
        {
            // Adding needs a loaded claim; the new action is opened for that claim, as the overview opens it.
            if (_claims == null) return;
            VMService.ModuleNavigationService.Insurance.NavigateAddEditAction(NavigationContext, _claims.Id, "");
        }

        private bool CanAddAction()
        {
            return _claims != null;
        }

        private void EditAction()
        {
            // The dialog reads the action again by its id and the claim's.
            VMService.ModuleNavigationService.Insurance.NavigateAddEditAction(NavigationContext, _claims.Id, _selectedAction.Id);
        }

        private bool CanEditAction()
        {
            // Only the selection is checked, but EditAction also reads _claims.Id, so it relies on
            // Refresh having loaded a claim.
            return SelectedAction != null;
        }
        #endregion

        #region Actions

        private bool CanDeleteAction()
        {
            return SelectedAction != null;
        }

        private void DeleteAction()
        {
            this.AddIsBusy();
            // The dialog service calls DeleteConfirm with the user's answer.
            this.VMService.DialogService.Confirm(Messages.DeleteConfirmationAction, this.DeleteConfirm);
            this.RemoveIsBusy();
        }

        private async void DeleteConfirm(bool? deleteConfirmation)
        {
            // Only an explicit yes with a selection goes on. A null answer or false does nothing.
            if (deleteConfirmation.HasValue && deleteConfirmation.Value && SelectedAction != null)
            {
                this.ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken token;
                token = new System.Threading.CancellationToken();
                // The delete is done by flagging the item and saving it.
                SelectedAction.IsDeleted = true;
                var result = await VMService.DataService.VesselServiceCoreAPI.SaveInsuranceClaimAction(SelectedAction,true, token);
                // A null response, a null Result or zero affected records shows an alert. The list
                // is reloaded either way, so it reflects whatever the service now returns.
                if (result == null || result.Result == null || result.RecordsAffected == 0)
                    this.VMService.DialogService.Alert("Delete operation failed.");


                CallGetInsuranceClaimsActionsById();
            }
        }
        #endregion

        public override void Cleanup()
        {
            this.PropertyChanged -= ActionsTabViewModel_PropertyChanged;
            NavigationContext.Activated -= context_Activated;

            _addActionCommand = null;
            _editActionCommand = null;
            _deleteActionCommand = null;
            if (ActionsList != null)
            {
                ActionsList.CleanupItems();
                ActionsList.Clear();
                ActionsList = null;
            }
            if (_param != null)
            {
                // This also cleans up the claim view model that was passed into Refresh.
                _param.Cleanup();
                _param = null;
            }
            if (this.Claims != null)
            {
                this.Claims = null;
            }
            if (SelectedAction != null)
            {
                SelectedAction = null;
            }
            if (Action != null)
                Action = null;
            base.Cleanup();
        }

        private RelayCommand _addActionCommand;
        public RelayCommand AddActionCommand
        {
            get
            {
                // The command fields are cleared in Cleanup, so a later read builds new commands.
                return this._addActionCommand ?? (this._addActionCommand = new RelayCommand(this.AddAction, this.CanAddAction));
            }
        }

        private RelayCommand _editActionCommand;
        public RelayCommand EditActionCommand
        {
            get
            {
                return this._editActionCommand ?? (this._editActionCommand = new RelayCommand(this.EditAction, this.CanEditAction));
            }
        }
        private RelayCommand _deleteActionCommand;
        public RelayCommand DeleteActionCommand
        {
            get
            {
                return this._deleteActionCommand ?? (this._deleteActionCommand = new RelayCommand(this.DeleteAction, this.CanDeleteAction));
            }
        }

    }
}
