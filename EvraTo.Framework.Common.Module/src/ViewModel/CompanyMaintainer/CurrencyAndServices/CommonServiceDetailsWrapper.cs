/*
 * Holds one company service row for editing: its dates, vetting category and status, audit fields,
 * a nested HistoryList of rows of the same type, and the service type and company it belongs to.
 * The constructor stores a callback and the dirty flag, then registers validation rules for
 * StartDate, EndDate and Category. Each rule returns an error message or an empty string, and it
 * is checked only while CssId and CmsId are both blank. SetDefaultMasters copies Description and
 * CmpId from CompanyTypeReadOnly and Companyservice and then calls SetCanEditData, so those two
 * properties should be set before it is called. ShowHistoryCommand toggles IsShowHistory, and it
 * is enabled only while HistoryList has items.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CurrencyAndServices
{
    public partial class CommonServiceDetailsWrapper : BaseViewModel
    {
        #region ::Variable Declaration::
        /// <summary>
        /// The callback passed to the constructor is kept here.
        /// </summary>
        private Action _raiseCommmandChanges;
        
        private DateTime? _startDate;
        private DateTime? _endDate;
        private VettingCategoryDetails _category;
        private bool _isCreditControl;
        private string _remarkNotes;
        private SpecialisedObservableCollection<CommonServiceDetailsWrapper> _historyList;
        /// <summary>
        /// Set by SetCanEditData to true only when both CssId and CmsId are blank. For example, a
        /// CssId of "A1" makes it false.
        /// </summary>
        private bool _canEditRecords;
        private RelayCommand _showHistoryCommand;
        #endregion

        #region ::Constructor::
        public CommonServiceDetailsWrapper(INavigationContext context, Action raiseCommmandChanges, bool isMarkDirty = false) : base(context)
        {
            _raiseCommmandChanges = raiseCommmandChanges;
            // This goes through the property rather than the field, so a change notification is
            // raised for IsMakeDirty.
            IsMakeDirty = isMarkDirty;
            // Each ContainsKey guard keeps a rule from being added twice for the same property
            // name.
            CreateValidations();
        }
        #endregion

        #region ::Commands::
        /// <summary>
        /// The command is built on first access and then cached. Cleanup nulls the field, so any
        /// access after Cleanup builds a new command.
        /// </summary>
        public RelayCommand ShowHistoryCommand => _showHistoryCommand ?? (_showHistoryCommand = new RelayCommand(ShowHistory, CanShowHistory));
        #endregion

        #region ::Methods::
        /// <summary>
        /// This method is to set the Edit option
        /// </summary>
        public void SetCanEditData()
        {
            // Records carrying either a CssId or a CmsId are read-only here, and the validation
            // rules below skip them for the same reason.
            _canEditRecords = string.IsNullOrWhiteSpace(CssId) && string.IsNullOrWhiteSpace(CmsId);

            // When vetting is required the flag is ANDed with true, so this branch never changes
            // the result; editability rests only on the two ids.
            if (IsVettingRequired)
            {
                _canEditRecords = _canEditRecords && IsVettingRequired;
            }
        }

        private bool CanShowHistory()
        {
            // The history command stays disabled while the list is null or empty, so ShowHistory
            // only runs with at least one entry.
            return HistoryList != null && HistoryList.Any();
        }

        /// <summary>
        /// Create validation rule for Date and Category
        /// </summary>
        private void CreateValidations()
        {
            //Date validation
            if (!ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => StartDate)))
                ValidationRules.Add(ObservableObject.GetPropertyName(() => StartDate), () =>
                {
                    // Start-date rules apply only to editable records, matching SetCanEditData;
                    // records with a CssId or CmsId always pass.
                    if (string.IsNullOrWhiteSpace(CssId) && string.IsNullOrWhiteSpace(CmsId))
                    {
                        if (StartDate is null)
                        {
                            return "Start date cannot be blank.";
                        }
                        else if (StartDate != null && EndDate != null && StartDate > EndDate)
                        {
                            // Example: with both ids blank and the start one day after the end,
                            // this message is returned here, and the EndDate rule returns its own
                            // message too.
                            return "Start date cannot be greater than end date.";
                        }
                        else
                            return string.Empty;
                    }
                    else
                    {
                        return string.Empty;
                    }
                });

            //Date validation
            if (!ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => EndDate)))
                ValidationRules.Add(ObservableObject.GetPropertyName(() => EndDate), () =>
                {
                    // The end-date rule mirrors the start-date check, so both fields show an error
                    // when start is after end, but a blank end date is allowed.
                    if (string.IsNullOrWhiteSpace(CssId) && string.IsNullOrWhiteSpace(CmsId))
                    {
                        // The check is skipped when either date is null, so an open-ended row with
                        // only a start date passes.
                        if (StartDate != null && EndDate != null && StartDate > EndDate)
                        {
                            return "End date cannot be less than start date. ";
                        }
                        else
                            return string.Empty;
                    }
                    else
                    {
                        return string.Empty;
                    }
                });

            // Category validation
            if (!ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => Category)))
                ValidationRules.Add(ObservableObject.GetPropertyName(() => Category), () =>
                {
                    // This rule uses the same id guard as the two date rules.
                    if (string.IsNullOrWhiteSpace(CssId) && string.IsNullOrWhiteSpace(CmsId))
                    {
                        // Category is required only when vetting is required; otherwise a null
                        // category passes.
                        if (IsVettingRequired && Category == null)
                        {
                            // Example: with IsVettingRequired true, both ids blank and no
                            // Category, this message is returned. Setting CssId to any non-blank
                            // value makes the rule return empty instead.
                            return "Vetting category cannot be blank.";
                        }
                        else
                            return string.Empty;
                    }
                    else
                    {
                        return string.Empty;
                    }
                });
        }


        /// <summary>
        /// Cleans up all the resources.
        /// </summary>
        public override void Cleanup()
        {
            // Lists are cleared before being dropped so bound views release their items as well as
            // the reference.
            if (HistoryList != null)
            {
                HistoryList.Clear();
                HistoryList = null;
            }
            if (Categories != null)
            {
                Categories.Clear();
                Categories = null;
            }
            // Clearing Category raises a change notification, so bound selectors drop the old
            // value.
            Category = null;

            // If the command is accessed after this, the lazy getter builds a new one.
            _showHistoryCommand = null;

            // The base cleanup runs last, after this row's own lists and command are released.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Every setter in this class assigns the value and raises PropertyChanged, even when the
        /// value has not changed.
        /// </summary>
        public DateTime? StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                RaisePropertyChanged(() => StartDate);
            }
        }

        public DateTime? EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                RaisePropertyChanged(() => EndDate);
            }
        }

        public VettingCategoryDetails Category
        {
            get { return _category; }
            set
            {
                _category = value;
                RaisePropertyChanged(() => Category);
            }
        }

        /// <summary>
        /// CanShowHistory reads this list to decide whether the history command is enabled.
        /// </summary>
        public SpecialisedObservableCollection<CommonServiceDetailsWrapper> HistoryList
        {
            get { return _historyList; }
            set
            {
                _historyList = value;
                RaisePropertyChanged(() => HistoryList);
            }
        }

        private string _cmpId;
        private string _shortCode;
        private string _cmtId;
        private string _cssId;
        private string _cmsId;
        private bool _isVettingRequired;
        private string _status;
        private string _statusId;
        private DateTime? _addedOn;
        private string _addedBy;
        private DateTime? _closedOn;
        private string _closedBy;
        private string _categoryNames;
        private string _closedCancelledReason;
        private bool _isMakeDirty;
        private bool _isShowHistory;
        private SpecialisedObservableCollection<VettingCategoryDetails> _categories;
        /// <summary>
        /// Companyservice and CompanyTypeReadOnly are the sources SetDefaultMasters copies CmpId
        /// and Description from.
        /// </summary>
        private CompanyServiceResponse _companyservice;
        private CompanyServiceType _companyTypeReadOnly;

        public string CmpId
        {
            get { return _cmpId; }
            set
            {
                _cmpId = value;
                RaisePropertyChanged(() => CmpId);
            }
        }

        public string ShortCode
        {
            get { return _shortCode; }
            set
            {
                _shortCode = value;
                RaisePropertyChanged(() => ShortCode);
            }
        }

        public string CmtId
        {
            get { return _cmtId; }
            set
            {
                _cmtId = value;
                RaisePropertyChanged(() => CmtId);
            }
        }

        /// <summary>
        /// Changing CssId or CmsId does not recompute _canEditRecords by itself; SetCanEditData
        /// must be called again. The validation rules, however, read these values each time they
        /// run.
        /// </summary>
        public string CssId
        {
            get { return _cssId; }
            set
            {
                _cssId = value;
                RaisePropertyChanged(() => CssId);
            }
        }

        public string CmsId
        {
            get { return _cmsId; }
            set
            {
                _cmsId = value;
                RaisePropertyChanged(() => CmsId);
            }
        }

        /// <summary>
        /// The Category rule reads this value when it runs, so a blank category is an error only
        /// while this is true.
        /// </summary>
        public bool IsVettingRequired
        {
            get { return _isVettingRequired; }
            set
            {
                _isVettingRequired = value;
                RaisePropertyChanged(() => IsVettingRequired);
            }
        }

        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
                RaisePropertyChanged(() => Status);
            }
        }

        public string StatusId
        {
            get { return _statusId; }
            set
            {
                _statusId = value;
                RaisePropertyChanged(() => StatusId);
            }
        }

        public DateTime? AddedOn
        {
            get { return _addedOn; }
            set
            {
                _addedOn = value;
                RaisePropertyChanged(() => AddedOn);
            }
        }

        public string AddedBy
        {
            get { return _addedBy; }
            set
            {
                _addedBy = value;
                RaisePropertyChanged(() => AddedBy);
            }
        }

        public DateTime? ClosedOn
        {
            get { return _closedOn; }
            set
            {
                _closedOn = value;
                RaisePropertyChanged(() => ClosedOn);
            }
        }

        public string ClosedBy
        {
            get { return _closedBy; }
            set
            {
                _closedBy = value;
                RaisePropertyChanged(() => ClosedBy);
            }
        }

        public string CategoryNames
        {
            get { return _categoryNames; }
            set
            {
                _categoryNames = value;
                RaisePropertyChanged(() => CategoryNames);
            }
        }

        public string RemarkNotes
        {
            get { return _remarkNotes; }
            set
            {
                _remarkNotes = value;
                RaisePropertyChanged(() => RemarkNotes);
            }
        }

        public string ClosedCancelledReason
        {
            get { return _closedCancelledReason; }
            set
            {
                _closedCancelledReason = value;
                RaisePropertyChanged(() => ClosedCancelledReason);
            }
        }

        public bool IsCreditControl
        {
            get { return _isCreditControl; }
            set
            {
                _isCreditControl = value;
                RaisePropertyChanged(() => IsCreditControl);
            }
        }

        /// <summary>
        /// The constructor sets this from its isMarkDirty argument, which defaults to false.
        /// </summary>
        public bool IsMakeDirty
        {
            get { return _isMakeDirty; }
            set
            {
                _isMakeDirty = value;
                RaisePropertyChanged(() => IsMakeDirty);
            }
        }

        /// <summary>
        /// ShowHistory flips this value each time the command runs.
        /// </summary>
        public bool IsShowHistory
        {
            get { return _isShowHistory; }
            set
            {
                _isShowHistory = value;
                RaisePropertyChanged(() => IsShowHistory);
            }
        }

        public SpecialisedObservableCollection<VettingCategoryDetails> Categories
        {
            get { return _categories; }
            set
            {
                _categories = value;
                RaisePropertyChanged(() => Categories);
            }
        }

        public CompanyServiceResponse Companyservice
        {
            get { return _companyservice; }
            set
            {
                _companyservice = value;
                RaisePropertyChanged(() => Companyservice);
            }
        }

        public CompanyServiceType CompanyTypeReadOnly
        {
            get { return _companyTypeReadOnly; }
            set
            {
                _companyTypeReadOnly = value;
                RaisePropertyChanged(() => CompanyTypeReadOnly);
            }
        }

        /// <summary>
        /// A new row takes its name and company from the service type and company it was made from.
        /// </summary>
        public void SetDefaultMasters()
        {
            // Each source is optional. When it is null, Description or CmpId keeps its current
            // value.
            if (CompanyTypeReadOnly != null)
            {
                Description = CompanyTypeReadOnly.CmtDesc;
            }
            if (Companyservice != null)
            {
                CmpId = Companyservice.CmpId;
            }
            // This runs after both copies and whether or not either source was set, so editability
            // follows whatever CssId and CmsId hold at this point.
            SetCanEditData();
        }

        /// <summary>
        /// Shows or hides the row's history.
        /// </summary>
        private void ShowHistory()
        {
            // The first run changes false to true, and a second run hides the history again.
            IsShowHistory = !IsShowHistory;
        }
    }
}
