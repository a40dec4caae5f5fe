/*
 * Full dialog for searching vessels for daughter craft. Refresh reads a
 * VesselLookupForCraftParameter that carries the caller's callback and the assignment type id.
 * Initialise creates the scroll list with its own lookup request and subscribes to its selection
 * event. SearchCommand writes the company id, vessel name and stored assignment type id onto that
 * same request before refreshing the list. SelectCommand passes the selected BaseScrollItem to the
 * callback and closes the dialog. Cleanup unsubscribes, cleans up the list and drops the callback
 * and cached commands.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using System;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class VesselLookupForCraftDialogViewModel : BaseNavigationViewModel
    {
        #region Variables

        /// <summary>
        /// Callback from the opening control; it is called on Select and cleared by Cleanup.
        /// </summary>
        public Action<BaseScrollItem<VesselLookupForCraftResponseViewModel>> OnSelectedVesselChange;

        /// <summary>
        /// Set only from the open parameter and copied into the request on each search; no property
        /// exposes it.
        /// </summary>
        private string _assignmentTypeId;
        private VesselLookupForCraftScrollCollectionViewModel _vesselList;
        private string _accountingCompanyId;
        private string _vesselName;
        private bool _isInitialLoad;
        #endregion

        #region Properties

        public VesselLookupForCraftScrollCollectionViewModel VesselList
        {
            get { return _vesselList; }
            set
            {
                Set(() => VesselList, ref _vesselList, value);
            }
        }

        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set
            {
                if (Set(() => AccountingCompanyId, ref _accountingCompanyId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                if (Set(() => VesselName, ref _vesselName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsInitialLoad
        {
            get { return _isInitialLoad; }
            set { Set(() => IsInitialLoad, ref _isInitialLoad, value); }
        }

        #endregion

        #region Commands
        private GalaSoft.MvvmLight.Command.RelayCommand _searchCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Search, CanSearch)); }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _selectCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SelectCommand
        {
            get { return _selectCommand ?? (_selectCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OnSelected, CanSelect)); }
        }
        #endregion

        #region Methods
        protected override void Initialise()
        {
            IsInitialLoad = true;
            // The request is seeded with whatever AccountingCompanyId and VesselName hold at this
            // point; Search later writes onto this same object instead of replacing it.
            VesselList = new VesselLookupForCraftScrollCollectionViewModel(new VesselLookupForCraftRequest()
            {
                AccountingCompanyId = AccountingCompanyId,
                VesselName = VesselName
            });
            
            VesselList.OnSelectedItemChange += OnSelectedItemChanged;
        }

        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Reads the caller's callback and assignment type from the parameter the dialog is opened
        /// with.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
        }

        /// <summary>
        /// Event store parameter
        /// </summary>
        /// <param name="parameter"></param>
        private void ExtractParameters(object parameter)
        {
            // A parameter of any other type, or null, leaves the callback and the assignment type
            // id unchanged.
            if (parameter is VesselLookupForCraftParameter)
            {
                var vesselLookupParameter = parameter as VesselLookupForCraftParameter;
                if (vesselLookupParameter != null)
                {
                    OnSelectedVesselChange = vesselLookupParameter.SelectedVesselChange;
                    _assignmentTypeId = vesselLookupParameter.AssignmentTypeId;
                }
            }
        }

        private bool CanSearch()
        {
            // IsNullOrEmpty counts a single space as input, so VesselName " " with no company id
            // enables Search.
            return !(string.IsNullOrEmpty(VesselName) && string.IsNullOrEmpty(AccountingCompanyId));
        }

        private void Search()
        {
            if (IsInitialLoad)
            {
                IsInitialLoad = false;
            }

            // All three criteria are written on every search, so a field the user has cleared is
            // sent as cleared, not as its earlier value.
            VesselList.LookupRequest.AccountingCompanyId = AccountingCompanyId;
            VesselList.LookupRequest.VesselName = VesselName;
            VesselList.LookupRequest.AssignmentTypeId = _assignmentTypeId;

            // Refresh runs the list's search using the request just updated above.
            VesselList.Refresh();
            RaiseCommandChanges();
        }

        private bool CanSelect()
        {
            return VesselList != null && VesselList.SelectedItem != null;
        }

        private void OnSelected()
        {
            // With no selection or no callback, the dialog still closes without notifying the
            // caller.
            if (CanSelect())
            {
                if (OnSelectedVesselChange != null)
                {
                    OnSelectedVesselChange(VesselList.SelectedItem);
                }
            }
            RaiseCommandChanges();
            Close();
        }

        public override void Cleanup()
        {
            if (VesselList != null)
            {
                // The handler is removed first so the list no longer refers to this dialog once it
                // is dropped.
                VesselList.OnSelectedItemChange -= OnSelectedItemChanged;
                VesselList.Cleanup();
                VesselList = null;
            }

            OnSelectedVesselChange = null;
            // Because the command fields are nulled, a later access to SearchCommand or
            // SelectCommand creates new commands.
            _searchCommand = null;
            _selectCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
