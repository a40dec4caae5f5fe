/*
 * Hosts the "Find Parts" popup. Each Refresh that receives a PMSNavigationParameter builds a fresh
 * PartScrollCollectionViewModel from it and listens for the list's part-added callback. That
 * callback closes the popup only when the base class allows closing. Cleanup tears down the list
 * and drops the cancel command before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddParts
{
    public class AddPartViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        private string _parentId;
        private string _componentId;
        private List<SearchPartResponseViewModel> _addedParts;
        private string _sourceId;
        private string _sourceTypeId;

        private PartScrollCollectionViewModel _partList;
        public PartScrollCollectionViewModel PartList
        {
            get => _partList;
            set => Set(() => PartList, ref _partList, value);
        }
        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Close));
            }
        }
        /// <summary>
        /// Only the design-time path creates a list here; at run time PartList stays null until
        /// Refresh receives a navigation parameter.
        /// </summary>
        public AddPartViewModel() : base("Find Parts", "Find Parts")
        {
            if (IsInDesignMode)
            {
                PartList = new PartScrollCollectionViewModel();
            }
        }
        protected override void Refresh(object parameter)
        {
            // A null parameter, or one of another type, leaves the stored fields and the current
            // PartList unchanged.
            PMSNavigationParameter addedPartParameters = parameter as PMSNavigationParameter;
            if (addedPartParameters != null)
            {
                _vesselId = addedPartParameters.VesselId;
                _parentId = addedPartParameters.ParentId;
                _componentId = addedPartParameters.ComponentId;
                _sourceId = addedPartParameters.SourceId;
                _sourceTypeId = addedPartParameters.SourceTypeId;
                _addedParts = addedPartParameters.SparesList as List<SearchPartResponseViewModel>;

                // A new list replaces any previous one on every refresh, and the close handler is
                // attached to the new instance only.
                PartList = new PartScrollCollectionViewModel(NavigationContext, addedPartParameters);
                PartList.OnPartAdded += ClosePopUp;
            }
        }

        /// <summary>
        /// Runs after the list has sent the selected parts; the popup stays open if CanClose
        /// returns false.
        /// </summary>
        private void ClosePopUp()
        {
            if (CanClose())
            {
                CloseAfterSave();
            }
        }

        public override void Cleanup()
        {
            // The list's items are cleaned up and removed before the list itself, and assigning
            // null through the property raises a change notification for bound views.
            if (PartList != null)
            {
                PartList.CleanupItems();
                PartList.Clear();
                PartList.Cleanup();
                PartList = null;
            }

            if (_cancelCommand != null)
            {
                _cancelCommand = null;
            }
            base.Cleanup();
        }
    }
}
