/*
 * Holds a selected landing form, its selected item view models and two identifier values as
 * bindable properties, shared between views. Each setter stores the value and raises a change
 * notification. Cleanup cleans up the held form and item view models, empties the lists and drops
 * those references, then runs the base cleanup.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonMapLandingItem
{
    /// <summary>
    /// Holds the selected landing form and its items, shared between views.
    /// </summary>
    public class CommonMapLandingItemSharedData : BaseViewModel
    {
        private LandingFormDetailResponseViewModel _selectedLandingForm;
        private List<LandingFormItemDetailViewModel> _selectedLandingItems;
        private string _lfdId;
        private List<string> _lfiIds;

        /// <summary>
        /// Runtime constructor that hands the supplied navigation context to the base view model.
        /// </summary>
        public CommonMapLandingItemSharedData(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Parameterless constructor that uses the design-time navigation context, so an instance
        /// can be created without supplying one.
        /// </summary>
        public CommonMapLandingItemSharedData()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        /// <summary>
        /// Cleans up owned child view models before dropping references, so their own resources are
        /// released too; every field is null afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedLandingForm != null)
            {
                _selectedLandingForm.Cleanup();
                _selectedLandingForm = null;
            }
            if (_selectedLandingItems != null)
            {
                // Each item is cleaned up before the list is emptied, because after Clear the
                // items can no longer be reached from here.
                _selectedLandingItems.ForEach(x => x.Cleanup());
                _selectedLandingItems.Clear();
                _selectedLandingItems = null;
            }
            if (_lfiIds != null)
            {
                // Clear empties the list in place, so any other holder of this same list instance
                // also sees it emptied.
                _lfiIds.Clear();
                _lfiIds = null;
            }
            // Base cleanup runs last, after the child view models have been cleaned up.
            base.Cleanup();
        }

        public string LfdId
        {
            get { return _lfdId; }
            set
            {
                // The notification is raised on every assignment, even when the value is
                // unchanged.
                _lfdId = value;
                RaisePropertyChanged(() => LfdId);
            }
        }

        public List<string> LfiIds
        {
            get { return _lfiIds; }
            set
            {
                _lfiIds = value;
                RaisePropertyChanged(() => LfiIds);
            }
        }

        public LandingFormDetailResponseViewModel SelectedLandingForm
        {
            get { return _selectedLandingForm; }
            set
            {
                _selectedLandingForm = value;
                RaisePropertyChanged(() => SelectedLandingForm);
            }
        }

        public List<LandingFormItemDetailViewModel> SelectedLandingItems
        {
            get { return _selectedLandingItems; }
            set
            {
                // Only the list held when Cleanup runs is cleaned up; this class does not clean up
                // a list that an assignment here replaces.
                _selectedLandingItems = value;
                RaisePropertyChanged(() => SelectedLandingItems);
            }
        }
    }
}
