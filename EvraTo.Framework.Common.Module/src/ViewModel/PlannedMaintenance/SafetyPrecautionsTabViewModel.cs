/*
 * Hosts the safety precautions sub-tab of a planned-maintenance screen, wrapping one
 * SafetyPrecautionViewModel. Refresh copies the vessel, source and mode values from the navigation
 * parameter, takes a private copy of any shared precaution list, and starts building the child
 * view model. SaveAsync either hands a copy of the child's save request to the caller's callback
 * or, when there is no callback, saves through the child. In that case it reports the outcome in a
 * dialog and, on success, a Messenger message. Changes reported by the child are forwarded to
 * ExternalChanges.
 */
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance.SafetyPrecaution;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public class SafetyPrecautionsTabViewModel : TabItemViewModel<PMSNavigationParameter>
    {
        /// <summary>
        /// Invoked whenever the child view model reports changes, so the owning screen can re-check
        /// its commands.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// When set, saving is handed to this callback instead of going through the child's save
        /// call.
        /// </summary>
        private Action<object> OnSafetyPrecautionsSave;

        private string _vesselId;
        private string _sourceId;
        private bool _isViewMode;
        private string _mlaIdSource;
        private string _parentId;
        private bool _isFromBreakInPassage;

        private List<MappedSafetyPrecautionResponse> _localSaveSafetyPrecautionList;

        private SafetyPrecautionViewModel _safetyPrecaution;
        public SafetyPrecautionViewModel SafetyPrecaution
        {
            get => _safetyPrecaution;
            set => Set(() => SafetyPrecaution, ref _safetyPrecaution, value);
        }

        public SafetyPrecautionsTabViewModel(INavigationContext navigationContext, PMSNavigationParameter parameters = null)
            : base(navigationContext, "SAFETY PRECAUTIONS", isSubTab: true)
        {
            Parameter = parameters;
        }

        public SafetyPrecautionsTabViewModel()
            : base(NavigationContext.DesignContext(), "SAFETY PRECAUTIONS", isSubTab: true)
        {
            if (IsInDesignMode)
            {

            }
        }

        public override void Refresh(PMSNavigationParameter parameter)
        {
            if (parameter != null)
            {
                _vesselId = parameter.VesselId;
                _sourceId = parameter.SourceId;
                _mlaIdSource = parameter.SafetyPrecautionSourceTypeId;
                _isViewMode = parameter.IsInViewMode;
                _parentId = parameter.ParentId;
                _isFromBreakInPassage = parameter.IsFromBreakInPassage;
                OnSafetyPrecautionsSave = parameter.OnSafetyPrecautionsSave;

                // Only a List<MappedSafetyPrecautionResponse> is copied; any other shared object
                // yields null, so no local list is pushed into the child.
                _localSaveSafetyPrecautionList = GetSafetyPrecautions(parameter.SharedSafetyPrecautionsObject);

                // Initialisation is started but not awaited, so base.Refresh runs while the child
                // may still be loading.
                var initialiseTask = InitialiseSafetyPrecautions();

                base.Refresh(parameter);
            }
        }

        private List<MappedSafetyPrecautionResponse> GetSafetyPrecautions(object sharedObject)
        {
            if (sharedObject != null && sharedObject is List<MappedSafetyPrecautionResponse>)
            {
                // The JSON round trip produces a deep copy, so edits in this tab do not change the
                // shared list's objects.
                var serializedMapsafetyPerc = JsonConvert.SerializeObject(sharedObject);
                var localCopyMapperSafetyPrecauStr = JsonConvert.DeserializeObject<List<MappedSafetyPrecautionResponse>>(serializedMapsafetyPerc);

                return localCopyMapperSafetyPrecauStr;
            }
            return null;
        }

        private async Task InitialiseSafetyPrecautions()
        {
            // The child is built only once. Later refreshes update the stored fields but keep the
            // existing child.
            if (SafetyPrecaution == null)
            {
                SafetyPrecaution = new SafetyPrecautionViewModel(NavigationContext, _vesselId, _sourceId, _mlaIdSource);
                SafetyPrecaution.IsViewMode = _isViewMode;
                // The local list is pushed into the child before its Refresh, and only when that
                // list is non-empty.
                if (_localSaveSafetyPrecautionList != null && _localSaveSafetyPrecautionList.Any())
                {
                    SafetyPrecaution.SetSafetyPrecautionsList(_localSaveSafetyPrecautionList);
                }
                SafetyPrecaution.IsFromBreakInPassage = _isFromBreakInPassage;
                SafetyPrecaution.ExternalChanges += RaiseCommandChanges;
                AddIsBusy();
                try
                {
                    await SafetyPrecaution.Refresh();
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        private void RaiseCommandChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }
        public async Task SaveAsync()
        {
            if (SafetyPrecaution != null)
            {
                // A callback takes priority, and its request is sent even when nothing changed.
                // Without a callback, the save runs only if the child reports an update.
                if (OnSafetyPrecautionsSave != null)
                {
                    RaiseOnSafetyPrecautionsSave(SafetyPrecaution.GetSaveRequest());
                }
                else if (SafetyPrecaution.IsSafetyPrecautionUpdated())
                {
                    AddIsBusy();
                    UpdateResponse<bool> response = await SafetyPrecaution.SaveSafetyPrecautions();
                    RemoveIsBusy();

                    if (response != null && response.Result)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.SavedSuccessfully, "Safety precaution details saved successfully.");
                        // Listeners registered with the parent id plus 'SafetyPrecautionsSaved' as
                        // their token receive true.
                        Messenger.Default.Send<bool>(true, _parentId + "SafetyPrecautionsSaved");

                    }
                    else
                    {
                        // A null response and a false result both show the failure alert.
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save safety precaution details.");
                    }
                }

            }
        }

        private void RaiseOnSafetyPrecautionsSave(MappedSafetyPrecautionRequest request)
        {
            if (request != null)
            {
                // The request is copied through JSON so the callback gets an object independent of
                // the child's state. A null request is skipped.
                OnSafetyPrecautionsSave(JsonConvert.DeserializeObject<MappedSafetyPrecautionRequest>(JsonConvert.SerializeObject(request)));
            }
        }

        public void SetSourceAndSourceTypeId(string sourceId, string mlaIdSource)
        {
            _sourceId = sourceId;
            _mlaIdSource = mlaIdSource;
            // The stored ids and the existing child are updated together; the child must already
            // have been created by a refresh.
            SafetyPrecaution.SetSourceAndSourceTypeId(sourceId, _mlaIdSource);
        }
        public override void Cleanup()
        {
            // The child is cleaned up and dropped, and both callbacks are cleared so the owner's
            // delegates are released.
            if (_safetyPrecaution != null)
            {
                _safetyPrecaution.Cleanup();
                _safetyPrecaution = null;
            }
            if (_localSaveSafetyPrecautionList != null)
            {
                _localSaveSafetyPrecautionList = null;
            }

            OnSafetyPrecautionsSave = null;
            ExternalChanges = null;
            base.Cleanup();
        }
    }
}
