/*
 * Lets the user link a hazardous occurrence report to a parent report. Refresh reads the child
 * report's incident and vessel ids from the passed preview. It then builds a lookup of candidate
 * parents for that vessel, starting twelve months back and given the child's id. Choosing a
 * candidate stores its report id and re-evaluates SaveCommand. Saving checks that parent and child
 * differ and calls the mapping service; on success it shows an alert, sends a RefreshHazOcc
 * message and closes the dialog.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.HazOcs.ViewModel.Start
{
    public class MapParentDialogViewModel : BaseNavigationViewModel
    {
        private HazOccPreviewResponseViewModel _parameter;
        private string _incidentId;
        private string _vesselId;
        private string _parentIncidentId;
        private HazOccControlViewModel _hazOccLookup;
        private RelayCommand _saveCommand;

        public HazOccControlViewModel HazOccLookup
        {
            get => _hazOccLookup;
            set => Set(() => HazOccLookup, ref _hazOccLookup, value);
        }

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public MapParentDialogViewModel()
            : base("Map Parent", "Map Parent", null)
        {

        }

        protected override void Refresh(object parameter)
        {
            // Any other parameter type leaves the ids as they were (null on first use) but still
            // builds the lookup.
            _parameter = parameter as HazOccPreviewResponseViewModel;
            if (_parameter != null)
            {
                _incidentId = _parameter.Identifier;
                _vesselId = _parameter.VesselId;
            }

            InitialiseHazoccLookup();
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            var result = true;
            // The comparison is ordinal and case-sensitive. For example, child "R1" with parent
            // "R1" gives false and an error alert, while a blank id on either side skips the
            // check.
            if (!string.IsNullOrWhiteSpace(_parentIncidentId) && !string.IsNullOrWhiteSpace(_incidentId) && _parentIncidentId == _incidentId)
            {
                result = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, "Parent report cannot be the same as child report.");
            }

            // base.Validate() is evaluated whatever this check found, and both must pass.
            return base.Validate() && result;
        }

        private void InitialiseHazoccLookup()
        {
            if (HazOccLookup == null)
            {
                // Built only on the first Refresh; later refreshes update the ids but keep this
                // lookup with the values it was created with.
                HazOccLookup = new HazOccControlViewModel(NavigationContext, _vesselId, DateTime.Now.AddMonths(-12), _incidentId, HazOccLookup_SelectedItemChanged);
            }
        }

        private void HazOccLookup_SelectedItemChanged(BaseScrollItem<hazOccLookupWrapper> selectedItem)
        {
            if (selectedItem != null)
            {
                _parentIncidentId = selectedItem.Entity.ReportID;
            }
            else
            {
                // Set to empty rather than null; the blank check in SaveAsync treats both the
                // same.
                _parentIncidentId = string.Empty;
            }

            RaiseCommandChanges();
        }

        private bool CanSave()
        {
            // Depends on the lookup's selection rather than on _parentIncidentId, so the button is
            // enabled as soon as an item is selected.
            return HazOccLookup != null && HazOccLookup.SelectedItem != null;
        }

        private void Save()
        {
            if (Validate())
            {
                var task = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            UpdateResponse<bool> result = null;

            ReleaseCurrentCancelationToken();
            // Each save replaces the current token with a fresh one, which is passed to the
            // service call.
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_incidentId) && !string.IsNullOrWhiteSpace(_parentIncidentId))
                {
                    result = await VMService.DataService.VesselHazoccService.MapParentHazOccReport(_incidentId, _parentIncidentId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves result null. A cancelled, skipped or unsuccessful save
            // therefore only clears the busy state, and the dialog stays open.
            if (result != null && result.OperationSuccess && result.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Parent report mapped successfully.");
                // Broadcast on the RefreshHazOcc token, so listeners registered for that token
                // learn the mapping succeeded before this dialog closes.
                Messenger.Default.Send<bool>(true, "RefreshHazOcc");
                this.CloseAfterSave();
            }
        }

        public override void Cleanup()
        {
            if (_parameter != null)
            {
                // The dialog disposes the preview it was given, treating it as its own.
                _parameter.Cleanup();
                _parameter = null;
            }

            if (_hazOccLookup != null)
            {
                _hazOccLookup.Cleanup();
                _hazOccLookup = null;
            }

            _saveCommand = null;
            base.Cleanup();
        }
    }
}
