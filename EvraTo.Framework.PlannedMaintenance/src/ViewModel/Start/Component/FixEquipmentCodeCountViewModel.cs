/*
 * Lets the user pick one of three mutually exclusive fixes for a vessel's equipment: generate
 * missing codes, regenerate all codes, or regenerate component counts. The chosen fix is sent to
 * the vessel service. The count fix runs on a BackgroundWorker and the dialog closes at once. The
 * two code fixes are awaited with a busy indicator; on success the dialog shows an alert, notifies
 * the parent through the messenger and closes. The vessel and parent ids come from the
 * PMSNavigationParameter passed to Refresh.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component
{
    public class FixEquipmentCodeCountViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        private string _parentId;
        private bool _generateCodeforEquipment;
        private bool _regenerateEquipmentCount;
        private bool _regenerateCodes;
        private RelayCommand _saveCommand;
        public bool GenerateCodeForEquipment
        {
            get { return _generateCodeforEquipment; }
            // Switching this option on clears the other two, so at most one option is true.
            // Switching it off leaves the others unchanged.
            set
            {
                Set(() => GenerateCodeForEquipment, ref _generateCodeforEquipment, value);
                if (GenerateCodeForEquipment)
                {
                    RegenerateCodes = false;
                    RegenerateEquipmentCount = false;
                    RaiseCommandChanges();
                }
            }
        }

        public bool RegenerateEquipmentCount
        {
            get { return _regenerateEquipmentCount; }
            set
            {
                Set(() => RegenerateEquipmentCount, ref _regenerateEquipmentCount, value);
                if (RegenerateEquipmentCount)
                {
                    RegenerateCodes = false;
                    GenerateCodeForEquipment = false;
                    RaiseCommandChanges();
                }
            }
        }

        public bool RegenerateCodes
        {
            get
            { return _regenerateCodes; }
            set
            {
                Set(() => RegenerateCodes, ref _regenerateCodes, value);
                if (RegenerateCodes)
                {
                    RegenerateEquipmentCount = false;
                    GenerateCodeForEquipment = false;
                    RaiseCommandChanges();
                }
            }
        }
        public RelayCommand SaveCommand
        {
            // Created on first access, so RaiseCommandChanges always finds a command to refresh.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        public FixEquipmentCodeCountViewModel()
            : base("Fix Equipment Code & Count", "Fix Equipment Code & Count")
        {
        }
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null) SaveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Expects a PMSNavigationParameter; its VesselId goes into every fix request and its
        /// ParentId is the messenger token used after a successful save.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            PMSNavigationParameter parameter1 = (parameter as PMSNavigationParameter)!;
            _vesselId = parameter1.VesselId;
            _parentId = parameter1.ParentId;
            base.Refresh(parameter);
        }
        /// <summary>
        /// Closing is blocked while any busy counter is held, which covers the SaveAsync request.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        /// <summary>
        /// Simplifies to "any option is on". For example, with only RegenerateCodes true the result
        /// is true, and with all three false it is false.
        /// </summary>
        private bool CanSave()
        {
            return !(!RegenerateCodes && !GenerateCodeForEquipment) || RegenerateEquipmentCount;
        }

        /// <summary>
        /// The count fix does not wait for the server and closes immediately. The other fixes run
        /// as an unawaited task, and the dialog closes only if the server returns true.
        /// </summary>
        private void Save()
        {
            if (RegenerateEquipmentCount)
            {
                SaveRegenrateEquipmentCodeBackWithBackground();
                CloseAfterSave();
            }
            else
            {
                EquipmentConfigurationFixType type = GetFixType();
                Task saveTask = SaveAsync(type);
            }
        }

        private void SaveRegenrateEquipmentCodeBackWithBackground()
        {
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += new DoWorkEventHandler(this.BackgroundWorker_DoWork);
            backgroundWorker.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(this.BackgroundWorker_RunWorkerCompleted);
            backgroundWorker.RunWorkerAsync();
        }

        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs eventArgs)
        {
            (sender as BackgroundWorker)!.Dispose();
        }

        /// <summary>
        /// Recomputes the fix type and sends the request only for the count fix. GetFixType gives
        /// GenerateCodeForEquipment priority, so the request is sent only while that option is off.
        /// </summary>
        private async void BackgroundWorker_DoWork(object sender, DoWorkEventArgs eventArgs)
        {
            EquipmentConfigurationFixType type = GetFixType();
            if (type == EquipmentConfigurationFixType.RegenerateEquipmentCount)
            {
                await SaveRegenerateComponentCodeDetail(type);
            }
        }

        /// <summary>
        /// Uses a default, never-cancelled token and no busy indicator. The success alert appears
        /// only if RegenerateEquipmentCount is still true when the response arrives.
        /// </summary>
        private async Task SaveRegenerateComponentCodeDetail(EquipmentConfigurationFixType type)
        {
            bool response = false;
            CancellationToken token = new CancellationToken();
            try
            {
                var request = new FixEquipmentCodeAndCountRequest
                {
                    VesselId = this._vesselId,
                    FixType = type
                };
                response = await VMService.DataService.VesselServiceCoreAPI
                    .FixEquipmentCodeAndCount(request, token);
            }
            catch (OperationCanceledException)
            {
            }

            if (response)
            {
                if (this.RegenerateEquipmentCount)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success,
                        "The component count for the Hierarchy Explorer regenerated successfully.");
                }
            }
        }

        /// <summary>
        /// Replaces the current cancellation token and holds the busy counter until the call ends.
        /// A cancelled or false response leaves the dialog open with no message.
        /// </summary>
        private async Task SaveAsync(EquipmentConfigurationFixType type)
        {
            bool response = false;
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                var request = new FixEquipmentCodeAndCountRequest
                {
                    VesselId = this._vesselId,
                    FixType = type
                };
                response = await VMService.DataService.VesselServiceCoreAPI
                    .FixEquipmentCodeAndCount(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The alert text follows whichever option is set when the response arrives, checked in
            // the same priority order as GetFixType.
            if (response)
            {
                if (this.GenerateCodeForEquipment)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success,
                        "Code for components with no value\u00A0generated successfully.");
                }
                else if (this.RegenerateCodes)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success,
                        "Code for all components regenerated successfully.");
                }
                else if (this.RegenerateEquipmentCount)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success,
                        "The component count for the Hierarchy Explorer regenerated successfully.");
                }

                // Sends true using _parentId as the messenger token, so only recipients registered
                // under that token receive it.
                Messenger.Default.Send(true, this._parentId);
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Checks the options in priority order: generate, count, then regenerate all. It falls
        /// back to GenerateCodes when none is set.
        /// </summary>
        private EquipmentConfigurationFixType GetFixType()
        {
            return this.GenerateCodeForEquipment ? EquipmentConfigurationFixType.GenerateCodes :
                this.RegenerateEquipmentCount ? EquipmentConfigurationFixType.RegenerateEquipmentCount :
                this.RegenerateCodes ? EquipmentConfigurationFixType.RegenerateCodesForAllEquipment :
                EquipmentConfigurationFixType.GenerateCodes;
        }
        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
