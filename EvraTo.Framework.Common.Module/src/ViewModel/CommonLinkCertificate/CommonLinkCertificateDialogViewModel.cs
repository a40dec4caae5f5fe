/*
 * Shows a vessel's certificates in a dialog and lets the user pick one or more of them to send
 * back to whoever opened it. Refresh reads the vessel, reply token and single-select flag from the
 * navigation parameter, then builds the type list, creates the certificate collection once with a
 * default filter and loads it. SearchEvent copies the chosen dates and type into the collection's
 * filter before reloading, and Clear only resets those inputs. Save publishes the selected
 * entities through the MVVM Light messenger on the caller's token and closes the dialog.
 * RaiseCommandChanges re-evaluates the commands and, in single-select mode, locks every checkbox
 * except the ticked one.
 */
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonLinkCertificate
{
    public partial class CommonLinkCertificateDialogViewModel : BaseNavigationViewModel
    {
        #region Properties
        /// <summary>
        /// Reply token for Save, taken from the navigation parameter; only listeners registered on
        /// the same token receive the chosen certificates.
        /// </summary>
        private string _parentId;
        private string _vesselId;
        private bool _isAllSelected;
        private CommonCertificatesScrollCollectionViewModel _certificates;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private List<Lookup> _typeList;
        private Lookup _selectedType;
        private bool _isDatesEnabled;
        private bool _isSingleSelect;
        private RelayCommand _clearCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _saveCommand;
        #endregion
        #region Commands
        public RelayCommand ClearCommand
        {
            get
            {
                // The command is created on first read and cached, so RaiseCommandChanges can
                // refresh the CanExecute state of the instance the view is bound to.
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear));
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchEvent, CanSearch));
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// The order matters: the vessel id must be read before the default filter is built, and
        /// the collection must exist before RefreshCertificates, which does nothing while it is
        /// null.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            InitialiseTypeList();
            InitialiseCertificates();
            RefreshCertificates();
        }

        public override void RaiseCommandChanges()
        {
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
            if (_clearCommand != null)
            {
                _clearCommand.RaiseCanExecuteChanged();
            }
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            // In single-select mode the first ticked item becomes the only one left enabled; with
            // nothing ticked, or in multi-select mode, selectedCert is null and every item is
            // enabled again.
            if (Certificates != null)
            {
                var selectedCert = IsSingleSelect ? _certificates.FirstOrDefault(x => x.IsSelected) : null;
                Certificates.ToList().ForEach(x => x.IsCheckEnable = selectedCert == null || selectedCert.VesselCertificateId == x.VesselCertificateId);
            }
            base.RaiseCommandChanges();
        }

        public virtual bool CanSave()
        {
            // Save is offered only once at least one certificate is ticked.
            return _certificates != null && _certificates.Any(c => c.IsSelected);
        }

        private void Save()
        {
            // Only the underlying CertificatePreview entities are sent, not the item view models,
            // and the dialog closes straight after publishing.
            List<CertificatePreview> toBeSent = _certificates.Where(c => c.IsSelected).Select(y => y.Entity).ToList();
            Messenger.Default.Send(toBeSent, _parentId);
            CloseAfterSave();
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type is ignored, leaving the vessel, token and selection mode
            // from the previous call unchanged.
            if (parameter is CommonViewNavigationParameter)
            {
                CommonViewNavigationParameter surveySearchFlyoutParameter = parameter as CommonViewNavigationParameter;
                if (surveySearchFlyoutParameter != null)
                {
                    _vesselId = surveySearchFlyoutParameter.VesselId;
                    _parentId = surveySearchFlyoutParameter.ParentId;
                    IsSingleSelect = surveySearchFlyoutParameter.IsSingleSelect;
                }
            }
        }

        private CertificatePreviewFilter GetDefaultFilter()
        {
            // The first load always uses the "due in 30 days and overdue" range for active,
            // non-deleted certificates of the vessel, with the window excluded; the dates are
            // whatever FromDate and ToDate hold at that moment.
            var filter = new CertificatePreviewFilter()
            {
                CertificateImpactId = CertificateImpact.All,
                MenuItem = new UserMenuItem()
                {
                    Identifier = _vesselId,
                    UserMenuItemType = UserMenuItemType.Vessel
                },
                RangeType = CertificateRangeType.Due30DaysAndOverdue,
                FromDate = _fromDate,
                ToDate = _toDate,
                IncludeWindow = false,
                IsDeleted = false,
                RequireShipVisit = false,
                IsCertificateActive = true
            };

            return filter;
        }

        private CertificateSummaryItemViewModel GetDefaultParameter()
        {
            // Seed item carrying only the vessel id, handed to the collection together with the
            // filter.
            return new CertificateSummaryItemViewModel(new CertificateSummaryItem { VesselId = _vesselId }, NavigationContext);
        }

        /// <summary>
        /// Creates the certificate list of the vessel once, with the default filter; the list only
        /// selects certificates, so its actions are off.
        /// </summary>
        private void InitialiseCertificates()
        {
            // Built only once, so later Refresh calls reuse the same collection and its filter;
            // the final false is passed when the collection is constructed.
            if (Certificates == null)
            {
                Certificates = new CommonCertificatesScrollCollectionViewModel(NavigationContext, GetDefaultFilter(), GetDefaultParameter(), OnRefreshComplete, false);
            }
        }

        /// <summary>
        /// Searches with the chosen type and dates.
        /// </summary>
        private void SearchEvent()
        {
            SetParameters();
            RefreshCertificates();
        }

        /// <summary>
        /// Searching needs a chosen type, because the range and certificate type sent to the filter
        /// are derived from it.
        /// </summary>
        private bool CanSearch()
        {
            return Certificates != null && _selectedType != null;
        }

        private bool CanClear()
        {
            return Certificates != null;
        }

        private void RefreshCertificates()
        {
            if (_certificates != null)
            {
                _certificates.Refresh();
            }
        }

        private void SetParameters()
        {
            // Writes into the live filter object of the collection, so the following Refresh loads
            // with these values; when the collection or its filter is missing, nothing changes and
            // the reload uses the old filter.
            if (_certificates != null && _certificates.Filter != null)
            {
                _certificates.Filter.FromDate = _fromDate;
                _certificates.Filter.ToDate = _toDate;
                _certificates.Filter.RangeType = GetRangeType();
                _certificates.Filter.CertificateType = GetCertificateType();
            }
        }

        private void OnRefreshComplete()
        {
            // Every item is re-enabled after a load, which overrides any single-select lock until
            // RaiseCommandChanges runs again.
            if (Certificates != null && Certificates.Any())
            {
                Certificates.ToList().ForEach(x => x.IsCheckEnable = true);
            }
        }

        private CertificateRangeType? GetRangeType()
        {
            // "All" and the historic type yield no range; Overdue and "due in 30 days and overdue"
            // map to their matching range. For example, choosing Overdue sets RangeType to Overdue
            // while GetCertificateType returns null.
            if (_selectedType != null && _selectedType.Identifier != EnumsHelper.GetKeyValue(CertificateType.Historic) &&
                _selectedType.Identifier != Constant.All)
            {
                if (_selectedType.Identifier ==
                    EnumsHelper.GetKeyValue(CertificateRangeType.Due30DaysAndOverdue))
                {
                    return CertificateRangeType.Due30DaysAndOverdue;
                }
                if (_selectedType.Identifier ==
                    EnumsHelper.GetKeyValue(CertificateRangeType.Overdue))
                {
                    return CertificateRangeType.Overdue;
                }
            }

            return null;
        }

        private CertificateType? GetCertificateType()
        {
            // Only the historic choice sets a certificate type; every other choice clears it.
            if (_selectedType != null &&
                _selectedType.Identifier == EnumsHelper.GetKeyValue(CertificateType.Historic))
            {
                return CertificateType.Historic;
            }

            return null;
        }

        private void Clear()
        {
            // Resets the inputs to today through today plus 30 days with the 30-day type selected;
            // it does not reload, so the list changes only on the next search.
            FromDate = DateTime.Now.Date;
            ToDate = DateTime.Now.Date.AddDays(30);
            if (_typeList != null)
            {
                SelectedType = _typeList.FirstOrDefault(t => t.Identifier == EnumsHelper.GetKeyValue(CertificateRangeType.Due30DaysAndOverdue));
            }
        }

        private void InitialiseTypeList()
        {
            if (_typeList == null)
            {
                // The list is built once; "All" uses the same constant for its identifier and its
                // label, which GetRangeType and SetDatesEnablity compare against.
                TypeList = new List<Lookup>
                {
                    new Lookup { Identifier = Constant.All, Description = Constant.All },
                    new Lookup { Identifier = EnumsHelper.GetKeyValue(CertificateRangeType.Overdue), Description = EnumsHelper.GetDescription(CertificateRangeType.Overdue) },
                    new Lookup { Identifier = EnumsHelper.GetKeyValue(CertificateRangeType.Due30DaysAndOverdue), Description = "Due in 30 days & Overdue" }
                };
                // The default selection is set together with the list, so CanSearch is true once
                // Refresh has run.
                SelectedType =
                    _typeList.FirstOrDefault(t => t.Identifier == EnumsHelper.GetKeyValue(CertificateRangeType.Due30DaysAndOverdue));
            }
        }

        /// <summary>
        /// Ticks or unticks every loaded item to match the select-all flag; an empty or missing
        /// collection is left alone.
        /// </summary>
        private void OnIsAllSelectedChanged()
        {
            if (_certificates != null && _certificates.Any())
            {
                _certificates.ToList().ForEach(y => y.IsSelected = _isAllSelected);
            }
        }
       
        private void SetDatesEnablity()
        {
            // Dates can be edited only when "All" is chosen, since every other type implies its
            // own range.
            IsDatesEnabled = _selectedType != null && _selectedType.Identifier == Constant.All;
        }

        private void UpdateDates()
        {
            // Dates are cleared first, then refilled with today through today plus 30 days only
            // when they are locked and the 30-day type is chosen; "All" and Overdue leave them
            // empty.
            FromDate = null;
            ToDate = null;
            if (!_isDatesEnabled && _selectedType != null && _selectedType.Identifier == EnumsHelper.GetKeyValue(CertificateRangeType.Due30DaysAndOverdue))
            {
                FromDate = DateTime.Now.Date;
                ToDate = DateTime.Now.Date.AddDays(30);
            }
        }
        #endregion

        public override void Cleanup()
        {
            // Releases the type list, selection and collection; the commands are only nulled, so
            // reading a command property afterwards builds a new instance.
            if (_typeList != null)
            {
                _typeList.Clear();
                _typeList = null;
            }
            if (_selectedType != null)
            {
                _selectedType = null;
            }
            if (_certificates != null)
            {
                _certificates.Cleanup();
                _certificates = null;
            }
            _searchCommand = null;
            _clearCommand = null;
            _saveCommand = null;
            base.Cleanup();
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public CommonCertificatesScrollCollectionViewModel Certificates
        {
            get { return _certificates; }
            set
            {
                _certificates = value;
                RaisePropertyChanged(() => Certificates);
            }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                _fromDate = value;
                RaisePropertyChanged(() => FromDate);
            }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                _toDate = value;
                RaisePropertyChanged(() => ToDate);
            }
        }

        public List<Lookup> TypeList
        {
            get { return _typeList; }
            set
            {
                _typeList = value;
                RaisePropertyChanged(() => TypeList);
            }
        }

        public Lookup SelectedType
        {
            get { return _selectedType; }
            set
            {
                _selectedType = value;
                RaisePropertyChanged(() => SelectedType);
            }
        }

        public bool IsDatesEnabled
        {
            get { return _isDatesEnabled; }
            set
            {
                _isDatesEnabled = value;
                RaisePropertyChanged(() => IsDatesEnabled);
            }
        }

        public bool IsSingleSelect
        {
            get { return _isSingleSelect; }
            set
            {
                _isSingleSelect = value;
                RaisePropertyChanged(() => IsSingleSelect);
            }
        }
    }
}
