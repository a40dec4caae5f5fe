/*
 * Wraps a finance response entity as one editable billing line for a bound grid or form. The
 * string properties read and write straight through to Entity. A setter stores the value and calls
 * AddConditionalIsDirty only when object.Equals reports a difference, and it raises its change
 * notification on every assignment. The tax code selection is kept in a view-model field rather
 * than on Entity. Assigning it, directly or through ChangeTaxCode, marks the row dirty and passes
 * the row to a selection callback when one is set. The constructors either wrap an existing entity
 * as not new or create an empty entity flagged as new, and both turn off validation on property
 * change.
 */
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
    public partial class BillingInputsInvBillLinesResponseViewModel : BaseEntityWrapper<RNRAndHOBDetailsResponse>
    {
        #region Public Properties
        /// <summary>
        /// The view model keeps no copy of its own, so every getter reflects the entity's current
        /// state, including changes made to the entity directly rather than through these setters.
        /// </summary>
        public string AccountId
        {
            get
            {
                // A row with no Entity yields null here, so a bound cell shows empty instead of
                // throwing.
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
                        // The entity is written before the dirty mark, so the stored value has
                        // already changed by the time AddConditionalIsDirty runs.
                        Entity.AccountId = value;
                        // Worked case: stored null, assigned null. Equals returns true, nothing is
                        // written or marked, and only the notification below runs.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so a bound control re-reads and
                    // shows the stored value after an edit that made no difference.
                    this.RaisePropertyChanged(() => this.AccountId);
                }
            }
        }

        /// <summary>
        /// CurId and ChartCurrencyId are separate entity fields; setting one never updates the
        /// other.
        /// </summary>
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
                    // Stored "EUR", assigned "EUR": the branch is skipped and only the
                    // notification fires. Assigned "USD": the value is stored and the row is
                    // marked.
                    if (!Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CurId);
                }
            }
        }

        /// <summary>
        /// LineText is compared ordinally as a whole string, so a trailing space typed by the user
        /// counts as a change and marks the row dirty.
        /// </summary>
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
                    // As with every string field here, no trimming or format check happens before
                    // the comparison; any string, including empty, is stored as given.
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

        /// <summary>
        /// No check against a fixed set of line types is made here. Whatever string arrives is
        /// stored if it differs from the current one.
        /// </summary>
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
                    // HobRank is a string, so ranks compare as text. "10" and "010" are different
                    // values, and switching between them marks the row dirty.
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
                        // Changing AttachedDocId does not touch IsDocPresent. The two are
                        // maintained separately, and either can change without the other.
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
                    // Setting AuxStatus raises a change only for AuxStatus, not for
                    // IsAuxCompleted. A binding to IsAuxCompleted is therefore not refreshed by
                    // this setter.
                    if (!Equals(Entity.AuxStatus, value))
                    {
                        Entity.AuxStatus = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AuxStatus);
                }
            }
        }

        /// <summary>
        /// Setting TaxCode writes only Entity.TaxCode. TaxCodeDesc, RatId and SelectedTaxCodeLine
        /// keep their values, so keeping them in step is left to the caller.
        /// </summary>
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
                    // RatId is compared and stored on its own; nothing here derives it from
                    // TaxCode or from the selected tax code line.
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
                    // Editing only the description marks the row dirty in exactly the same way as
                    // editing the code itself.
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

        /// <summary>
        /// Backed by _selectedTaxCodeLine rather than Entity, so unlike the entity-backed
        /// properties it can be read and assigned even when Entity is null.
        /// </summary>
        public TaxCodeAndRateViewModel SelectedTaxCodeLine
        {
            get
            {
                // Returns whatever was last assigned through the setter or ChangeTaxCode.
                return _selectedTaxCodeLine;
            }
            // No equality check here, unlike the entity-backed setters. Every assignment,
            // including re-selecting the same item or null, raises the change and calls
            // AddConditionalIsDirty. When a callback was supplied, it also calls AddIsDirty and
            // hands this row to the callback.
            set
            {
                _selectedTaxCodeLine = value;
                // The change is raised before the dirty marking. Listeners on SelectedTaxCodeLine
                // therefore run before AddConditionalIsDirty and before the callback.
                this.RaisePropertyChanged(() => this.SelectedTaxCodeLine);
                AddConditionalIsDirty();
                // With no callback, only AddConditionalIsDirty runs for this assignment;
                // AddIsDirty is reached only when _setSelectedItem is non-null.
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
                // There is no setter, and this class raises no change for IsAuxCompleted. A
                // binding keeps the value it last read until a change for this property is raised
                // somewhere.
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
                // Set writes the field and raises the change only on a real difference. Assigning
                // true twice in a row raises once, on the first assignment.
                this.Set(() => this.IsDocPresent, ref _isDocPresent, value);
            }
        }

        #endregion
        #region Private Properties
        #endregion 

        #region Constructor
        /// <summary>
        /// Wraps an existing entity by chaining to the three-argument constructor with false.
        /// </summary>
        public BillingInputsInvBillLinesResponseViewModel(RNRAndHOBDetailsResponse entity, INavigationContext context)
            : this(entity, context, false)
        { }

        /// <summary>
        /// The given entity becomes the wrapped Entity, treated as existing (isNew false), with
        /// validation on property change switched off.
        /// </summary>
        public BillingInputsInvBillLinesResponseViewModel(RNRAndHOBDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isNew: false, validateOnPropertyChanged: false, isStartMarkingDirty: true)
        { }

        /// <summary>
        /// Chains to the two-argument constructor below with false.
        /// </summary>
        public BillingInputsInvBillLinesResponseViewModel(INavigationContext context)
            : this(context, false)
        { }

        /// <summary>
        /// Builds a fresh empty entity flagged as new, so every setter has an Entity to write to.
        /// </summary>
        public BillingInputsInvBillLinesResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RNRAndHOBDetailsResponse(), context, isNew: true, validateOnPropertyChanged: false, isStartMarkingDirty: true)
        { }

        /// <summary>
        /// Passes no entity. Whether Entity is set depends on the base's parameterless constructor,
        /// and while it is null, reading IsAuxCompleted throws.
        /// </summary>
        public BillingInputsInvBillLinesResponseViewModel() { }
        #endregion

        #region Public Methods
        /// <summary>
        /// Goes through SelectedTaxCodeLine, so it has the same dirty marking and callback effects
        /// as a direct assignment.
        /// </summary>
        public void ChangeTaxCode(TaxCodeAndRateViewModel taxCode)
        {
            // No check is made against the row's TaxCode, so the selected line and Entity.TaxCode
            // can disagree after this call.
            SelectedTaxCodeLine = taxCode;
        }
        #endregion
    }
}
