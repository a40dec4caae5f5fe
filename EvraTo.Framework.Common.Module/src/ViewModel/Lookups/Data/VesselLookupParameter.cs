/*
 * Carries the options for a vessel lookup as properties whose setters all go through the base
 * class's Set helper. The options are flags for purchasing date columns and for management,
 * purchasing, post-fixture and activated-company filtering, an optional list of vessel types, and
 * a callback that receives the chosen vessel. Several flags are nullable, so "not set" stays
 * distinct from false.
 */
using System;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class VesselLookupParameter : EvraTo.Framework.Common.ViewModel.BaseViewModel
    {
        #region Private & Protected

        private bool _showPurchasingDateColumns;
        private bool _isVesselsCurrentlyInManagement;
        /// <summary>
        /// The bool? options have a third, unset state; a null value is stored as given, and no
        /// default is put in its place here.
        /// </summary>
        private bool? _avoidCoyIdCheck;
        private Action<object> _selectedVesselChange;
        private bool _fetchOnlyActivatedAccountingCompanies;
        private bool? _fetchOnlyActivatedCoys;
        private bool _isVesselsInPurchasingManagement;
        private bool? _isPostFixtureCoy;
        /// <summary>
        /// The list is held by reference, so adding to or removing from it after assignment changes
        /// the stored list without going through Set.
        /// </summary>
        private List<string> _vesselTypes;
        private bool _isFetchActiveUserResVessel;

        #endregion Private & Protected

        #region Public Properties

        public bool ShowPurchasingDateColumns
        {
            get => _showPurchasingDateColumns;
            set => Set(() => ShowPurchasingDateColumns, ref _showPurchasingDateColumns, value);
        }
        public bool IsVesselsCurrentlyInManagement
        {
            get => _isVesselsCurrentlyInManagement;
            set => Set(() => IsVesselsCurrentlyInManagement, ref _isVesselsCurrentlyInManagement, value);
        }
        public bool? AvoidCoyIdCheck
        {
            get => _avoidCoyIdCheck;
            set => Set(() => AvoidCoyIdCheck, ref _avoidCoyIdCheck, value);
        }
        /// <summary>
        /// The callback's argument is typed object, so a handler must cast it to the vessel item
        /// type it expects.
        /// </summary>
        public Action<object> SelectedVesselChange
        {
            get => _selectedVesselChange;
            set => Set(() => SelectedVesselChange, ref _selectedVesselChange, value);
        }
        public bool FetchOnlyActivatedAccountingCompanies
        {
            get => _fetchOnlyActivatedAccountingCompanies;
            set => Set(() => FetchOnlyActivatedAccountingCompanies, ref _fetchOnlyActivatedAccountingCompanies, value);
        }
        public bool? FetchOnlyActivatedCoys
        {
            get => _fetchOnlyActivatedCoys;
            set => Set(() => FetchOnlyActivatedCoys, ref _fetchOnlyActivatedCoys, value);
        }
        public bool IsVesselsInPurchasingManagement
        {
            get => _isVesselsInPurchasingManagement;
            set => Set(() => IsVesselsInPurchasingManagement, ref _isVesselsInPurchasingManagement, value);
        }
        public bool? IsPostFixtureCoy
        {
            get => _isPostFixtureCoy;
            set => Set(() => IsPostFixtureCoy, ref _isPostFixtureCoy, value);
        }
        public List<string> VesselTypes
        {
            get => _vesselTypes;
            set => Set(() => VesselTypes, ref _vesselTypes, value);
        }
        public bool IsFetchActiveUserResVessel
        {
            get => _isFetchActiveUserResVessel;
            set => Set(() => IsFetchActiveUserResVessel, ref _isFetchActiveUserResVessel, value);
        }
        #endregion Public Properties
    }
}
