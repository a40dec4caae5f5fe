/*
 * Wraps one bill line of a billing-inputs response (RNRAndHOBDetailsResponse) for editing. Its
 * amounts, quantities, counts, date and flags are nullable and are written through to the entity,
 * with dirty marking only on a real change. FilteredDate offers a display string of the entry
 * date. The public constructor keeps a callback for making a line the selected item and a shared
 * tax-code list, and it preselects the tax code that matches the entity's TaxCode. Cleanup
 * releases the callback before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    public partial class BillingInputsInvBillLinesResponseViewModel : BaseEntityWrapper<RNRAndHOBDetailsResponse>
    {
        /// <summary>
        /// The tax code entry that matches Entity.TaxCode, assigned only by the constructor.
        /// </summary>
        private TaxCodeAndRateViewModel _selectedTaxCodeLine;
        /// <summary>
        /// The shared list of tax codes passed in by the owner; it is used here only for the
        /// initial match.
        /// </summary>
        private List<TaxCodeAndRateViewModel> _taxCodeList;
        private bool _isDocPresent;
        /// <summary>
        /// Callback supplied by the owner for selecting this line; it is released in Cleanup.
        /// </summary>
        private Action<BillingInputsInvBillLinesResponseViewModel> _setSelectedItem;
        /// <summary>
        /// Same write-through pattern as the other properties: with a null Entity the setter does
        /// nothing, and PropertyChanged fires even when the value is unchanged.
        /// </summary>
        public decimal? AmtInLineCurr
        {
            get { return Entity?.AmtInLineCurr; }
            set
            {
                if (Entity != null)
                {
                    // Value equality on decimal? means that assigning 5.0 over a stored 5 neither
                    // marks the line dirty nor replaces the stored value.
                    if (!object.Equals(Entity.AmtInLineCurr, value))
                    {
                        Entity.AmtInLineCurr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AmtInLineCurr);
                }
            }
        }
        public decimal? AmtInBaseCurr
        {
            get { return Entity?.AmtInBaseCurr; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AmtInBaseCurr, value))
                    {
                        Entity.AmtInBaseCurr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AmtInBaseCurr);
                }
            }
        }
        public decimal? Quantity
        {
            get { return Entity?.Quantity; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Quantity, value))
                    {
                        Entity.Quantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Quantity);
                }
            }
        }
        /// <summary>
        /// The integer fields use the same pattern, so assigning null over null or 3 over 3 never
        /// marks the line dirty.
        /// </summary>
        public int? RecordNo
        {
            get { return Entity?.RecordNo; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecordNo, value))
                    {
                        Entity.RecordNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecordNo);
                }
            }
        }
        public int? CurrencyType
        {
            get { return Entity?.CurrencyType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyType, value))
                    {
                        Entity.CurrencyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyType);
                }
            }
        }
        public int? Aux
        {
            get { return Entity?.Aux; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Aux, value))
                    {
                        Entity.Aux = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Aux);
                }
            }
        }
        public int? ActualAuxCount
        {
            get { return Entity?.ActualAuxCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActualAuxCount, value))
                    {
                        Entity.ActualAuxCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualAuxCount);
                }
            }
        }
        public DateTime? DateEntered
        {
            get { return Entity?.DateEntered; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DateEntered, value))
                    {
                        Entity.DateEntered = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateEntered);
                }
            }
        }

        /// <summary>
        /// The "dd MMM yyyy" format gives a two-digit day, a month abbreviation taken from the
        /// current culture, and a four-digit year. The result is null when there is no entity or no
        /// date. The DateEntered setter raises no notification for this property.
        /// </summary>
        public string FilteredDate
        {
            get
            {
                if (Entity != null && Entity.DateEntered.HasValue)
                {
                    return Entity.DateEntered.Value.ToString("dd MMM yyyy");
                }
                return null;
            }
        }

        /// <summary>
        /// All three states (null, true and false) are stored exactly as given.
        /// </summary>
        public bool? IsInterCo
        {
            get { return Entity?.IsInterCo; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsInterCo, value))
                    {
                        Entity.IsInterCo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsInterCo);
                }
            }
        }
        public int? DocCount
        {
            get { return Entity?.DocCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocCount, value))
                    {
                        Entity.DocCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocCount);
                }
            }
        }
        public decimal? HBI_PerItemRate
        {
            get { return Entity?.HBI_PerItemRate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HBI_PerItemRate, value))
                    {
                        Entity.HBI_PerItemRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HBI_PerItemRate);
                }
            }
        }
        /// <summary>
        /// Chains to this(entity, context, true) first, so Entity is already set when the tax code
        /// lookup below runs.
        /// </summary>
        public BillingInputsInvBillLinesResponseViewModel(RNRAndHOBDetailsResponse entity, INavigationContext context, Action<BillingInputsInvBillLinesResponseViewModel> setSelectedItemAction, List<TaxCodeAndRateViewModel> taxCodeList) : this(entity, context, true)
        {
            _setSelectedItem = setSelectedItemAction;
            _taxCodeList = taxCodeList;
            // The lookup is skipped when no list is given or the line has no tax code, which
            // leaves the selection null.
            if (_taxCodeList != null && !string.IsNullOrEmpty(Entity.TaxCode))
            {
                // Takes the first entry whose TaxCodeId equals the entity's TaxCode under ordinal
                // string comparison; if nothing matches, the selection stays null.
                var selectedItem = _taxCodeList.Where(x => x.TaxCodeId == Entity.TaxCode)?.FirstOrDefault();
                if (selectedItem != null)
                {
                    _selectedTaxCodeLine = selectedItem;
                }
            }
        }
        /// <summary>
        /// Drops the reference to the owner's selection callback before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_setSelectedItem != null)
            {
                _setSelectedItem = null;
            }
            base.Cleanup();
        }
    }
}
