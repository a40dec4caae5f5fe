using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    /// <summary>
    /// One editable invoice billing line. Each entity-backed property reads through to the wrapped
    /// entity and marks the row dirty only when a set value differs from the stored one.
    /// </summary>
    public class BillingInputsInvBillLinesResponseViewModel : BaseEntityWrapper<RNRAndHOBDetailsResponse>
    {
        #region Public Properties
        public string AccountId
        {
            get
            {
                return Entity != null ? Entity.AccountId : null;
            }
            set
            {
                // With no Entity the assignment is dropped silently: nothing is stored, marked
                // dirty or notified. The same holds for every entity-backed property below.
                if (Entity != null)
                {
                    // Object.Equals decides dirtiness, so null and "" count as different. Clearing
                    // a field that was null to an empty box marks the row dirty. Text differing
                    // only in letter case also counts as a change.
                    if (!Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so a bound control re-reads and
                    // shows the stored value after an edit that made no difference.
                    this.RaisePropertyChanged(() => this.AccountId);
                }
            }
        }

        public string CurId
        {
            get
            {
                return Entity != null ? Entity.CurId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CurId);
                }
            }
        }

        public string LineText
        {
            get
            {
                return Entity != null ? Entity.LineText : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineText, value))
                    {
                        Entity.LineText = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LineText);
                }
            }
        }

        public string GltId
        {
            get
            {
                return Entity != null ? Entity.GltId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GltId, value))
                    {
                        Entity.GltId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GltId);
                }
            }
        }

        public string IdrId
        {
            get
            {
                return Entity != null ? Entity.IdrId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IdrId, value))
                    {
                        Entity.IdrId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IdrId);
                }
            }
        }

        public string Voucher
        {
            get
            {
                return Entity != null ? Entity.Voucher : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Voucher, value))
                    {
                        Entity.Voucher = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Voucher);
                }
            }
        }

        public string ChartCurrencyId
        {
            get
            {
                return Entity != null ? Entity.ChartCurrencyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartCurrencyId, value))
                    {
                        Entity.ChartCurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChartCurrencyId);
                }
            }
        }

        public string GlrId
        {
            get
            {
                return Entity != null ? Entity.GlrId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GlrId, value))
                    {
                        Entity.GlrId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GlrId);
                }
            }
        }

        public string VesselAux
        {
            get
            {
                return Entity != null ? Entity.VesselAux : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselAux, value))
                    {
                        Entity.VesselAux = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselAux);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        public string LineType
        {
            get
            {
                return Entity != null ? Entity.LineType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineType, value))
                    {
                        Entity.LineType = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LineType);
                }
            }
        }

        public string HobRank
        {
            get
            {
                return Entity != null ? Entity.HobRank : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HobRank, value))
                    {
                        Entity.HobRank = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HobRank);
                }
            }
        }

        public string HOBCategory
        {
            get
            {
                return Entity != null ? Entity.HOBCategory : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HOBCategory, value))
                    {
                        Entity.HOBCategory = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HOBCategory);
                }
            }
        }

        public string HOBNationality
        {
            get
            {
                return Entity != null ? Entity.HOBNationality : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HOBNationality, value))
                    {
                        Entity.HOBNationality = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HOBNationality);
                }
            }
        }

        public string HOBServiceType
        {
            get
            {
                return Entity != null ? Entity.HOBServiceType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HOBServiceType, value))
                    {
                        Entity.HOBServiceType = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HOBServiceType);
                }
            }
        }

        public string HBIId
        {
            get
            {
                return Entity != null ? Entity.HBIId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HBIId, value))
                    {
                        Entity.HBIId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HBIId);
                }
            }
        }

        public string AttachedDocId
        {
            get
            {
                return Entity != null ? Entity.AttachedDocId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttachedDocId, value))
                    {
                        Entity.AttachedDocId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AttachedDocId);
                }
            }
        }

        public string AuxStatus
        {
            get
            {
                return Entity != null ? Entity.AuxStatus : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AuxStatus, value))
                    {
                        Entity.AuxStatus = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AuxStatus);
                }
            }
        }

        public decimal? AmtInLineCurr
        {
            get
            {
                // Numeric, date and flag getters return null rather than zero or false when there
                // is no Entity, so an empty grid cell is distinct from a stored zero.
                return Entity != null ? Entity.AmtInLineCurr : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality compares numeric value, not scale. Entering 1.00 over a
                    // stored 1.0 is not a change: the row stays clean and the entity keeps 1.0.
                    if (!Equals(Entity.AmtInLineCurr, value))
                    {
                        Entity.AmtInLineCurr = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AmtInLineCurr);
                }
            }
        }

        public decimal? AmtInBaseCurr
        {
            get
            {
                return Entity != null ? Entity.AmtInBaseCurr : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AmtInBaseCurr, value))
                    {
                        Entity.AmtInBaseCurr = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AmtInBaseCurr);
                }
            }
        }

        public decimal? Quantity
        {
            get
            {
                return Entity != null ? Entity.Quantity : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Quantity, value))
                    {
                        Entity.Quantity = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Quantity);
                }
            }
        }

        public int? RecordNo
        {
            get
            {
                return Entity != null ? Entity.RecordNo : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecordNo, value))
                    {
                        Entity.RecordNo = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RecordNo);
                }
            }
        }

        public int? CurrencyType
        {
            get
            {
                return Entity != null ? Entity.CurrencyType : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrencyType, value))
                    {
                        Entity.CurrencyType = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CurrencyType);
                }
            }
        }

        public int? Aux
        {
            get
            {
                return Entity != null ? Entity.Aux : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Aux, value))
                    {
                        Entity.Aux = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Aux);
                }
            }
        }

        public int? ActualAuxCount
        {
            get
            {
                return Entity != null ? Entity.ActualAuxCount : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualAuxCount, value))
                    {
                        Entity.ActualAuxCount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActualAuxCount);
                }
            }
        }

        public DateTime? DateEntered
        {
            get
            {
                return Entity != null ? Entity.DateEntered : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateEntered, value))
                    {
                        Entity.DateEntered = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DateEntered);
                }
            }
        }

        /// <summary>
        /// Computed on every read from DateEntered. The month abbreviation follows the current
        /// culture, so day 5 of March shows as "05 Mar" plus the four-digit year under an English
        /// culture. This class raises no change for FilteredDate itself.
        /// </summary>
        public string FilteredDate
        {
            get
            {
                if (Entity != null && Entity.DateEntered.HasValue)
                {
                    return Entity.DateEntered.Value.ToString("dd MMM yyyy");
                }
                else
                {
                    return null;
                }
            }
        }

        public bool? IsInterCo
        {
            get
            {
                return Entity != null ? Entity.IsInterCo : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsInterCo, value))
                    {
                        Entity.IsInterCo = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsInterCo);
                }
            }
        }

        public string TaxCode
        {
            get
            {
                return Entity != null ? Entity.TaxCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TaxCode, value))
                    {
                        Entity.TaxCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TaxCode);
                }
            }
        }

        public string RatId
        {
            get
            {
                return Entity != null ? Entity.RatId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RatId, value))
                    {
                        Entity.RatId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RatId);
                }
            }
        }

        public string TaxCodeDesc
        {
            get
            {
                return Entity != null ? Entity.TaxCodeDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TaxCodeDesc, value))
                    {
                        Entity.TaxCodeDesc = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TaxCodeDesc);
                }
            }
        }

        public string HVSId
        {
            get
            {
                return Entity != null ? Entity.HVSId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HVSId, value))
                    {
                        Entity.HVSId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HVSId);
                }
            }
        }

        public int? DocCount
        {
            get
            {
                return Entity != null ? Entity.DocCount : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocCount, value))
                    {
                        Entity.DocCount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DocCount);
                }
            }
        }

        public string GCH_GroupDesc
        {
            get
            {
                return Entity != null ? Entity.GCH_GroupDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GCH_GroupDesc, value))
                    {
                        Entity.GCH_GroupDesc = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GCH_GroupDesc);
                }
            }
        }

        public TaxCodeAndRateViewModel SelectedTaxCodeLine
        {
            get
            {
                return _selectedTaxCodeLine;
            }
            // No equality check here, unlike the entity-backed setters. Every assignment,
            // including re-selecting the same item or null, raises the change and calls
            // AddConditionalIsDirty. When a callback was supplied, it also calls AddIsDirty and
            // hands this row to the callback.
            set
            {
                _selectedTaxCodeLine = value;
                this.RaisePropertyChanged(() => this.SelectedTaxCodeLine);
                AddConditionalIsDirty();
                if (_setSelectedItem != null)
                {
                    AddIsDirty();
                    // The callback runs after the field is stored and the change is raised, so it
                    // already sees the new selection. Entity.TaxCode is not written here; it
                    // changes only through the TaxCode property.
                    _setSelectedItem(this);
                }

            }
        }

        /// <summary>
        /// Reads Entity without the null check the other getters use, so it requires an Entity.
        /// </summary>
        public bool IsAuxCompleted
        {
            get
            {
                return Entity.IsAuxCompleted;
            }
        }

        /// <summary>
        /// Not stored on the entity and never marks the row dirty. Set raises the change only when
        /// the value actually differs.
        /// </summary>
        public bool IsDocPresent
        {
            get
            {
                return _isDocPresent;
            }
            set
            {
                this.Set(() => this.IsDocPresent, ref _isDocPresent, value);
            }
        }

        public decimal? HBI_PerItemRate
        {
            get
            {
                return Entity != null ? Entity.HBI_PerItemRate : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HBI_PerItemRate, value))
                    {
                        Entity.HBI_PerItemRate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HBI_PerItemRate);
                }
            }
        }
        #endregion

        #region Private Properties
        private TaxCodeAndRateViewModel _selectedTaxCodeLine;
        private List<TaxCodeAndRateViewModel> _taxCodeList;
        private bool _isDocPresent;
        private Action<BillingInputsInvBillLinesResponseViewModel> _setSelectedItem;
        #endregion 

        #region Constructor
        public BillingInputsInvBillLinesResponseViewModel(RNRAndHOBDetailsResponse entity, INavigationContext context)
            : this(entity, context, false)
        { }

        public BillingInputsInvBillLinesResponseViewModel(RNRAndHOBDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, raisePropertyChanged: false, raiseEntityEvents: false, isStartMarkingDirty: true)
        { }

        public BillingInputsInvBillLinesResponseViewModel(INavigationContext context)
            : this(context, false)
        { }

        /// <summary>
        /// Builds a fresh empty entity flagged as new, so every setter has an Entity to write to.
        /// </summary>
        public BillingInputsInvBillLinesResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RNRAndHOBDetailsResponse(), context, isNew: true, raisePropertyChanged: false, isStartMarkingDirty: true)
        { }

        /// <summary>
        /// Use this overload when rows must report tax-code picks back to a parent. Both the
        /// callback and the list may be null; with a null list no code is preselected.
        /// </summary>
        public BillingInputsInvBillLinesResponseViewModel(RNRAndHOBDetailsResponse entity, INavigationContext context, Action<BillingInputsInvBillLinesResponseViewModel> setSelectedItemAction, List<TaxCodeAndRateViewModel> taxCodeList)
          : this(entity, context, isStartMarkingDirty: true)
        {
            _setSelectedItem = setSelectedItemAction;
            _taxCodeList = taxCodeList;
            // Preselection needs both a list and a non-empty Entity.TaxCode; otherwise the
            // selection stays null. Matching compares TaxCodeId to TaxCode exactly (ordinal,
            // case-sensitive), and the first match wins if the list holds duplicates.
            if (_taxCodeList != null && !string.IsNullOrEmpty(Entity.TaxCode))
            {
                var taxCodeById = _taxCodeList.Where(x => x.TaxCodeId == Entity.TaxCode).FirstOrDefault();

                if (taxCodeById != null)
                {
                    // Writes the backing field rather than SelectedTaxCodeLine. Loading an
                    // existing code therefore does not mark the row dirty or invoke the selection
                    // callback during construction.
                    _selectedTaxCodeLine = taxCodeById;
                }
            }
        }

        public BillingInputsInvBillLinesResponseViewModel() { }
        #endregion

        #region Public Methods
        /// <summary>
        /// Goes through SelectedTaxCodeLine, so it has the same dirty marking and callback effects
        /// as a direct assignment.
        /// </summary>
        public void ChangeTaxCode(TaxCodeAndRateViewModel taxCode)
        {
            SelectedTaxCodeLine = taxCode;
        }

        /// <summary>
        /// Drops the selection callback before base cleanup so later selection changes no longer
        /// reach the list that created this row, and the row stops holding that callback's target.
        /// </summary>
        public override void Cleanup()
        {
            if (_setSelectedItem != null)
            {
                _setSelectedItem = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
