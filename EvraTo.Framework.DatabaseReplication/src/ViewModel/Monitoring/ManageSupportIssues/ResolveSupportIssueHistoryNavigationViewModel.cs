/*
 * Records resolve remarks for one support issue. Refresh reads the issue id, the vessel name and
 * the dashboard flag from a dictionary, and Initialise registers a rule that the remarks are
 * mandatory. Save validates the remarks and starts SaveAsync. SaveAsync calls the resolve API,
 * shows a success or failure alert and broadcasts a message whose token depends on whether the
 * dashboard opened this screen, then closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ManageSupportIssues
{
    public class ResolveSupportIssueHistoryNavigationViewModel : BaseNavigationViewModel
    {
        #region Properties       
        private int? _supportId;
        /// <summary>
        /// Set in Refresh. It decides which message SaveAsync sends after a successful save.
        /// </summary>
        private bool isNavigationFromDashboard;

        private string _vesselName;
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        private string _resolveRemarks;
        public string ResolveRemarks
        {
            get { return _resolveRemarks; }
            set
            {
                if (Set(() => ResolveRemarks, ref _resolveRemarks, value))
                {
                    // The screen is marked dirty only when the text actually changes.
                    AddIsDirty(); 
                    RaiseCommandChanges();
                }
            }
        }

        #endregion

        #region Command

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion

        #region Constructor

        public ResolveSupportIssueHistoryNavigationViewModel(): base
        (
            "Resolve Support Issue",
            "Resolve Support Issue",
            null
        )
        { }

        #endregion

        #region Overrides

        protected override void Refresh(object parameter)
        {
            var parameterDictionary = parameter as Dictionary<string, object>;
            // The parameter must be a dictionary with these three keys and value types. Otherwise
            // the cast or the key lookup throws.
            _supportId = (int)parameterDictionary["SupportIssueId"];
            VesselName = (string)parameterDictionary["VesselName"];
            isNavigationFromDashboard = (bool)parameterDictionary["IsNavigationFromDashboard"];
            base.Refresh(parameter);
        }

        protected override void Initialise()
        {
            // Mandatory validations:
            AddPropertyValidation(() => ResolveRemarks, () => string.IsNullOrWhiteSpace(ResolveRemarks)
            ? "Resolve remarks are mandatory."
            : string.Empty);

            base.Initialise();
        }

        public override void RaiseCommandChanges()
        {
            SaveCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        #endregion

        #region Methods

        private bool CanSave()
        {
            // Enabled when the remarks are non-blank or the view model is already dirty. Validate
            // in Save still rejects blank remarks.
            return !string.IsNullOrWhiteSpace(ResolveRemarks) || IsDirty;
        }

        private void Save()
        {
            if (Validate())
            {
                // Started without being awaited, so Save returns at once.
                Task SaveTask = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            ReleaseCurrentCancelationToken();

            #region Try-Catch

            AddIsBusy();
            bool result = false;
            try
            {
                // If _supportId was never set, 0 is sent as the issue id.
                result = await VMService.DataService.ReplicationCoreAPI
                    .ResolveSupportIssue(_supportId.GetValueOrDefault(), ResolveRemarks, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
                // Means that the task was explicity canceled
            }
            finally
            {
                // This can be called from a background thread
                RemoveIsBusy();
            }

            #endregion

            // A cancelled call leaves result false, so cancellation shows the failure alert.
            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Resolve remarks saved successfully.");

                if (isNavigationFromDashboard)
                {
                    // The dashboard listens on this token, and ManageSupportIssuesListViewModel
                    // listens on "ResolveRemarkSaveToken" to rerun its search.
                    Messenger.Default.Send<bool>(true, "SupportIssueAddFromDashboard");
                }
                else
                {
                    Messenger.Default.Send<string>("Resolve remarks saved successfully.", "ResolveRemarkSaveToken");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Resolve remarks save failed.");
            }
            // Runs after both success and failure.
            CloseAfterSave();
        }

        public override void Cleanup()
        {
            _saveCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
