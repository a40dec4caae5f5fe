/*
 * Collects a mandatory reason and asks ShipsureMaintainerService to close one company service by
 * sending CancelOrCloseCompanyServices a request with IsCancelled set to false. It shares that
 * service call with the cancel dialog and differs only in the flag and messages. Refresh has to
 * run first: it blanks Reason and reads the ids and an optional refresh callback from a
 * dictionary. The save runs only when the navigation context is dirty and Reason is not blank. A
 * successful save clears the dirty flag, runs the callback and closes the dialog, while a failed
 * one shows an error and leaves the dialog open.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CurrencyAndServices
{
    public partial class CloseServiceDialogViewModel : BaseNavigationViewModel
    {
        #region PRIVATE_VARIABLES
        /// <summary>
        /// Comes from the "RefreshList" entry of the Refresh parameter. It is null when that entry
        /// is absent or is not an Action.
        /// </summary>
        private Action _refreshServiceList;

        /// <summary>
        /// Sent as CMS_ID. It is an empty string when the parameter has no "CmsId" key.
        /// </summary>
        private string _cmsId;
        /// <summary>
        /// Sent as CSS_ID. It is an empty string when the parameter has no "CssId" key.
        /// </summary>
        private string _cssId;
        private string _reason;
        private RelayCommand _saveCommand;
        #endregion

        #region PROPERTIES

        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily. Cleanup resets it to null, so the next read creates a fresh
                // command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #region CONSTRUCTOR

        public CloseServiceDialogViewModel()
            : base("Close Service", "Close Service", null)
        {
            // Called only from the constructor, so the Reason rule is added once per instance.
            AddValidationRules();
        }

        #endregion

        #region PRIVATE_METHODS

        /// <summary>
        /// An async void command handler that no caller awaits. Its outcome is shown only through
        /// alerts and closing.
        /// </summary>
        private async void Save()
        {
            // Validate fails when Reason is null, empty or whitespace, and in that case no request
            // is built.
            if (Validate())
            {
                bool isSaved = false;
                // Any token from an earlier save is released before a new one is created for this
                // request.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                CompanyServiceStatusChangeRequest request = new CompanyServiceStatusChangeRequest()
                {
                    CMS_ID = _cmsId,
                    CSS_ID = _cssId,
                    IsCancelled = false,
                    CloseCancelRemarks = Reason
                };

                AddIsBusy();
                try
                {
                    // Only OperationCanceledException is caught. It leaves isSaved false, so the
                    // user sees "Unable to close service".
                    isSaved = await VMService.DataService.ShipsureMaintainerService.CancelOrCloseCompanyServices(request, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    // Paired with the busy count added above on every path out of the try block.
                    RemoveIsBusy();
                }

                if (isSaved)
                {
                    // After this CanSave returns false, so the command cannot resubmit before the
                    // dialog closes.
                    ClearIsDirty();
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Service closed successfully.");

                    if (_refreshServiceList != null)
                    {
                        _refreshServiceList();
                    }
                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Unable to close service");
                }
            }
        }

        #endregion

        /// <summary>
        /// Registers a rule under Reason's property name. It returns the message when Reason is
        /// blank and null when Reason passes.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRules.Add(GetPropertyName(() => Reason), () =>
            {
                if (string.IsNullOrWhiteSpace(Reason))
                {
                    return "Reason is mandatory";
                }

                return null;
            });
        }

        /// <summary>
        /// Blanks Reason on every refresh. Only a Dictionary&lt;string, object&gt; parameter
        /// updates the ids and callback, and any other parameter leaves earlier values untouched. A
        /// present id value that is not a string makes the cast throw.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            Reason = string.Empty;

            if (parameter != null)
            {
                var paraObject = parameter as Dictionary<string, object>;
                if (paraObject != null)
                {
                    _refreshServiceList = paraObject.ContainsKey("RefreshList") ? paraObject["RefreshList"] as Action : null;
                    _cmsId = paraObject.ContainsKey("CmsId") ? (string)paraObject["CmsId"] : string.Empty;
                    _cssId = paraObject.ContainsKey("CssId") ? (string)paraObject["CssId"] : string.Empty;
                }
            }

            base.Refresh(parameter);
        }

        #region Cleanup

        /// <summary>
        /// Re-evaluates CanSave only when the command already exists, then lets the base refresh
        /// its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Nulls the command and reason before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            Reason = null;

            base.Cleanup();
        }
        #endregion

        public string Reason
        {
            get { return _reason; }
            set
            {
                _reason = value;
                RaisePropertyChanged(() => Reason);
            }
        }

        /// <summary>
        /// True only while a navigation context exists and is dirty. An empty reason is caught
        /// later by Validate, not here.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }
    }
}
