/*
 * Runs a dialog that changes a vessel's working regime. A refresh takes the vessel id and builds a
 * new regime record plus two tabs: one for editing the regime and one for regime logs. Save stays
 * disabled until that record is dirty. Saving validates the edit tab, asks for confirmation, then
 * sends the record to the vessel service and closes the dialog whether or not the call succeeded.
 * A successful change is broadcast through the default messenger.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public class ChangeRegimeDialogViewModel : BaseNavigationViewModel
    {
        #region Properties

        #region Member Variables
        /// <summary>
        /// Set only by Refresh, and only when it receives a non-null parameter; otherwise the
        /// previous id is kept for the next rebuild.
        /// </summary>
        private string _vesselId;
        private TabCollectionViewModel _items;
        private string _closeCancelLabel;
        private bool _isSendRequest;
        /// <summary>
        /// Shared by reference with the edit tab, so edits made in that tab are the ones saved
        /// here.
        /// </summary>
        private RegimeDetailViewModel _newRegime;
        #endregion

        #region Public Properties

        public TabCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            } 
        }

        public string CloseCancelLabel
        {
            get
            {
                return _closeCancelLabel;
            }
            set
            {
                Set(() => CloseCancelLabel, ref _closeCancelLabel, value);
            }
        }

        public bool IsSendRequest
        {
            get
            {
                return _isSendRequest;
            }
            set
            {
                Set(() => IsSendRequest, ref _isSendRequest, value);
            }
        }

        public RegimeDetailViewModel NewRegime
        {
            get
            {
                return _newRegime;
            }
            set
            {
                Set(() => NewRegime, ref _newRegime, value);
            }
        }

        #endregion

        #region Commands

        private RelayCommand _saveCommand;
        

        #endregion

        #endregion

        #region Constructor

        public ChangeRegimeDialogViewModel() : base("Change Regime", "Change Regime", null)
        {
        }

        #endregion

        #region Command Implementations

        public RelayCommand SaveCommand
        {
            // Created lazily on first read, so the command is rebuilt even after Cleanup has
            // cleared the field.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        private bool CanSave()
        {
            // Re-evaluated whenever NewRegime raises PropertyChanged, through
            // NewRegime_PropertyChanged and RaiseCommandChanges.
            return NewRegime != null  && NewRegime.IsDirty;
        }

        private void Save()
        {
            foreach (var t in Items)
            {
                // Exact type comparison, so a subclass of ChangeRegimeViewModel is not matched;
                // the logs tab is skipped.
                if (t.GetType() == typeof(ChangeRegimeViewModel))
                {
                    var regime = t as ChangeRegimeViewModel;
                    // Nothing happens when validation fails; the user gets no confirmation prompt.
                    if (regime.Validate() && NewRegime!=null)
                    {
                        var parameters = new DialogParameters
                        {
                            Content = "Do you want to change Regime ?",
                            CancelButtonContent = "No",
                            Header = "Change Regime",
                            OkButtonContent = "Yes",
                            Closed = value =>
                            {
                                // Value is a nullable bool, so only an explicit "Yes" continues;
                                // "No" or a dismissed dialog (false or null) does nothing.
                                if (value == true)
                                {
                                    // Started without awaiting; the dialog's busy state, not this
                                    // callback, keeps the dialog open until the call finishes.
                                    var task = ChangeRegime();
                                }
                            }
                        };
                        VMService.DialogService.Confirm(parameters);
                    }
                }
            }
        }

        private async Task ChangeRegime()
        {
            UpdateResponse<RegimeDetail> saveRegime = null;
            if (NewRegime != null && NewRegime.Entity != null)
            {
                // Keeps only the date part. A null picker value becomes default(DateTime), so the
                // stored start date would then be DateTime.MinValue.
                NewRegime.Entity.RegimeStartDate = NewRegime.RegimeStartOnDate.GetValueOrDefault().Date;
                AddIsBusy();
                // Cancels any earlier request's token before creating a fresh one, so only the
                // latest change request can complete.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                try
                {
                    // The false argument is passed to the service call unchanged.
                    saveRegime =
                        await
                            VMService.DataService.VesselServiceCoreAPI.ChangeVesselRegime(NewRegime.Entity, false,
                                token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Runs even on cancellation or an exception, so the busy count stays balanced
                    // and CanClose becomes true again.
                    RemoveIsBusy();
                }
                // A cancelled call leaves saveRegime null and ends in the failure alert below.
                if (saveRegime != null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information,
                        "Change regime  Successfully");
                    // Clears dirty flags before closing, so the close path sees no unsaved
                    // changes.
                    NewRegime.ClearIsDirty();
                    Items.ClearIsDirty();
                    // Subscribers listen on the "ChangeRegimeSuccessfully" token and receive the
                    // saved entity.
                    Messenger.Default.Send(NewRegime.Entity, "ChangeRegimeSuccessfully");
                    CloseAfterSave(); //close after save is successfull.
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error,
                        "Change regime failed.");
                    CloseAfterSave();
                }
            }
        }
        #endregion

        #region Private Methods


        /// <summary>
        /// Callback given to both tabs, letting the active tab set the send-request flag and the
        /// close or cancel button text.
        /// </summary>
        private void SelectedTab(bool isSendRequest, string closeCancelLabel)
        {
            IsSendRequest = isSendRequest;
            CloseCancelLabel = closeCancelLabel;
        }

        private void NewRegime_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        private void InitialiseItems()
        {
            // Each new record starts marked as extended and bound to the current vessel id.
            NewRegime = new RegimeDetailViewModel(new RegimeDetail { IsRegimeExtended = true, VesselId = _vesselId }, NavigationContext);
            NewRegime.PropertyChanged += NewRegime_PropertyChanged;
            Items = new TabCollectionViewModel(NavigationContext,true,
                new ChangeRegimeViewModel(NavigationContext, NewRegime, SelectedTab),
                new RegimeLogsViewModel(NavigationContext, SelectedTab));

        }

        #endregion

        #region Overidden methods



        /// <summary>
        /// Blocks closing while a save is in flight.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // A non-string parameter becomes null here.
                _vesselId = parameter as string;
            }
            // Builds fresh tabs before refreshing them, so Items is never null when Refresh is
            // called on it.
            InitialiseItems();
            Items.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
        }
        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            if (_newRegime != null)
            {
                // Unsubscribes before cleanup so a disposed regime cannot trigger command updates
                // on this dialog.
                _newRegime.PropertyChanged -= NewRegime_PropertyChanged;
                _newRegime.Cleanup();
                _newRegime = null;
            }
            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }
            _saveCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
