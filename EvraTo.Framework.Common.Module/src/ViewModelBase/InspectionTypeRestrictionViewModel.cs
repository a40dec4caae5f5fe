/*
 * Wraps one InspectionTypeRestriction entity so a view can bind to its fields and be told when
 * they change. Each property reads from the wrapped entity and writes back into it. A write first
 * passes the value through a partial Changing hook, which may replace it. The value is stored, and
 * AddConditionalIsDirty and a Changed hook are called, only when it differs from what is there.
 * PropertyChanged is then raised by name either way. With no entity, getters return null (false
 * for ItrDeleted) and setters do nothing, while a real change of the decimal ItrValue is mirrored
 * as text into SelectedValue.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;

    using EvraTo.Contracts.Custom.Inspections;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;

    public partial class InspectionTypeRestrictionViewModel : BaseEntityWrapper<InspectionTypeRestriction>
    {
        private bool _isRestrictionDuplicate;
        private string _selectedValue;
        private bool _isUnitsVisible = false;

        /// <summary>
        /// Sets and gets the ItrId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string ItrId
        {
            get
            {
                return Entity == null ? null : Entity.ItrId;
            }

            set
            {
                // This null check makes the whole setter a no-op without an entity: no hook runs
                // and no PropertyChanged is raised, so a bound view keeps showing the null from
                // the getter.
                if (Entity != null)
                {
                    // The hook receives the value by ref before the comparison, so whatever it
                    // leaves in value is what gets compared and stored.
                    OnItrIdChanging(ref value);
                    // object.Equals compares by value and treats two nulls as equal, so writing
                    // the same id back skips the entity write, AddConditionalIsDirty and
                    // OnItrIdChanged.
                    if (!object.Equals(Entity.ItrId, value))
                    {
                        Entity.ItrId = value;
                        AddConditionalIsDirty();
                        OnItrIdChanged();
                    }
                    // This is raised outside the equality check, so bindings are notified again
                    // even when the value was equal and nothing was stored.
                    RaisePropertyChanged(() => ItrId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the VgtId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string VgtId
        {
            get
            {
                return Entity == null ? null : Entity.VgtId;
            }

            set
            {
                if (Entity != null)
                {
                    OnVgtIdChanging(ref value);
                    if (!object.Equals(Entity.VgtId, value))
                    {
                        Entity.VgtId = value;
                        AddConditionalIsDirty();
                        OnVgtIdChanged();
                    }
                    RaisePropertyChanged(() => VgtId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the VtyId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string VtyId
        {
            get
            {
                return Entity == null ? null : Entity.VtyId;
            }

            set
            {
                if (Entity != null)
                {
                    OnVtyIdChanging(ref value);
                    if (!object.Equals(Entity.VtyId, value))
                    {
                        Entity.VtyId = value;
                        AddConditionalIsDirty();
                        OnVtyIdChanged();
                    }
                    RaisePropertyChanged(() => VtyId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the VrpId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string VrpId
        {
            get
            {
                return Entity == null ? null : Entity.VrpId;
            }

            set
            {
                if (Entity != null)
                {
                    OnVrpIdChanging(ref value);
                    if (!object.Equals(Entity.VrpId, value))
                    {
                        Entity.VrpId = value;
                        AddConditionalIsDirty();
                        OnVrpIdChanged();
                    }
                    RaisePropertyChanged(() => VrpId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IalIdRestrictionType property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string IalIdRestrictionType
        {
            get
            {
                return Entity == null ? null : Entity.IalIdRestrictionType;
            }

            set
            {
                if (Entity != null)
                {
                    OnIalIdRestrictionTypeChanging(ref value);
                    if (!object.Equals(Entity.IalIdRestrictionType, value))
                    {
                        Entity.IalIdRestrictionType = value;
                        AddConditionalIsDirty();
                        OnIalIdRestrictionTypeChanged();
                    }
                    RaisePropertyChanged(() => IalIdRestrictionType);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IalIdMathematicalOperator property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string IalIdMathematicalOperator
        {
            get
            {
                return Entity == null ? null : Entity.IalIdMathematicalOperator;
            }

            set
            {
                if (Entity != null)
                {
                    OnIalIdMathematicalOperatorChanging(ref value);
                    if (!object.Equals(Entity.IalIdMathematicalOperator, value))
                    {
                        Entity.IalIdMathematicalOperator = value;
                        AddConditionalIsDirty();
                        OnIalIdMathematicalOperatorChanged();
                    }
                    RaisePropertyChanged(() => IalIdMathematicalOperator);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ItrValue property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public decimal? ItrValue
        {
            get
            {
                // A missing Entity and an entity whose ItrValue is null both give null here, so a
                // binding cannot tell the two apart.
                return Entity == null ? null : Entity.ItrValue;
            }

            set
            {
                if (Entity != null)
                {
                    OnItrValueChanging(ref value);
                    // Decimal equality ignores trailing zeros: with 1.0 stored, setting 1.00
                    // counts as equal, so nothing is stored, nothing is marked dirty and
                    // SelectedValue keeps "1.0".
                    if (!object.Equals(Entity.ItrValue, value))
                    {
                        Entity.ItrValue = value;
                        AddConditionalIsDirty();
                        // Unlike most Changed hooks, this one has a body in this class, so every
                        // real change of ItrValue refreshes SelectedValue.
                        OnItrValueChanged();
                    }
                    RaisePropertyChanged(() => ItrValue);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ItrValueBit property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool? ItrValueBit
        {
            get
            {
                return Entity == null ? null : Entity.ItrValueBit;
            }

            set
            {
                if (Entity != null)
                {
                    OnItrValueBitChanging(ref value);
                    // A bool? has three distinct states, so replacing a stored false with null
                    // counts as a change and is written through.
                    if (!object.Equals(Entity.ItrValueBit, value))
                    {
                        Entity.ItrValueBit = value;
                        AddConditionalIsDirty();
                        OnItrValueBitChanged();
                    }
                    RaisePropertyChanged(() => ItrValueBit);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ItrValueText property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string ItrValueText
        {
            get
            {
                return Entity == null ? null : Entity.ItrValueText;
            }

            set
            {
                if (Entity != null)
                {
                    OnItrValueTextChanging(ref value);
                    // String equality here is ordinal and case-sensitive, so "abc" over "ABC" is a
                    // change, and an empty string over null is also a change.
                    if (!object.Equals(Entity.ItrValueText, value))
                    {
                        Entity.ItrValueText = value;
                        AddConditionalIsDirty();
                        OnItrValueTextChanged();
                    }
                    RaisePropertyChanged(() => ItrValueText);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ItrDate property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public DateTime? ItrDate
        {
            get
            {
                return Entity == null ? null : Entity.ItrDate;
            }

            set
            {
                if (Entity != null)
                {
                    OnItrDateChanging(ref value);
                    // DateTime equality compares ticks only, so a value that differs from the
                    // stored one just in Kind counts as equal and is not stored.
                    if (!object.Equals(Entity.ItrDate, value))
                    {
                        Entity.ItrDate = value;
                        AddConditionalIsDirty();
                        OnItrDateChanged();
                    }
                    RaisePropertyChanged(() => ItrDate);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ItrDeleted property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool ItrDeleted
        {
            get
            {
                // Without an entity the row reads as not deleted, since a plain bool cannot return
                // null.
                return Entity == null ? false : Entity.ItrDeleted;
            }

            set
            {
                if (Entity != null)
                {
                    OnItrDeletedChanging(ref value);
                    if (!object.Equals(Entity.ItrDeleted, value))
                    {
                        Entity.ItrDeleted = value;
                        AddConditionalIsDirty();
                        OnItrDeletedChanged();
                    }
                    RaisePropertyChanged(() => ItrDeleted);
                }
            }
        }

        #region "Constructors"
        /// <summary>
        /// The wrapper always starts from a new, empty InspectionTypeRestriction. The caller only
        /// chooses isStartMarkingDirty, and the other base flags are fixed to true.
        /// </summary>
        public InspectionTypeRestrictionViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InspectionTypeRestriction(), context, true, isStartMarkingDirty, true)
        {
            // These run after the base constructor has received the new entity, OnCreated first
            // and then OnInitialised.
            OnCreated();
            OnInitialised();
        }
        #endregion

        /// <summary>
        /// This formats with the current culture: 12.5 becomes "12.5" where the decimal separator
        /// is a dot and "12,5" where it is a comma. A null ItrValue sets SelectedValue to null.
        /// </summary>
        private void OnItrValueChanged()
        {
            SelectedValue = ItrValue.HasValue ? Convert.ToString(ItrValue) : null;
        }
        /// <summary>
        /// A partial hook with no body in another part of the class is removed along with its
        /// calls, so the setter then only stores, marks dirty and notifies.
        /// </summary>
        partial void OnItrIdChanging(ref string value);
        partial void OnItrIdChanged();
        partial void OnVgtIdChanging(ref string value);
        partial void OnVgtIdChanged();
        partial void OnVtyIdChanging(ref string value);
        partial void OnVtyIdChanged();
        partial void OnVrpIdChanging(ref string value);
        partial void OnVrpIdChanged();
        partial void OnIalIdRestrictionTypeChanging(ref string value);
        partial void OnIalIdRestrictionTypeChanged();
        partial void OnIalIdMathematicalOperatorChanging(ref string value);
        partial void OnIalIdMathematicalOperatorChanged();
        /// <summary>
        /// ItrValue has a partial Changing hook, but its Changed step is the private method above
        /// rather than a partial declaration.
        /// </summary>
        partial void OnItrValueChanging(ref decimal? value);
        partial void OnItrValueBitChanging(ref bool? value);
        partial void OnItrValueBitChanged();
        partial void OnItrValueTextChanging(ref string value);
        partial void OnItrValueTextChanged();
        partial void OnItrDateChanging(ref DateTime? value);
        partial void OnItrDateChanged();
        partial void OnItrDeletedChanging(ref bool value);
        partial void OnItrDeletedChanged();

        /// <summary>
        /// SelectedValue keeps its own backing field rather than an entity column. Setting it from
        /// the view never changes ItrValue and does not call AddConditionalIsDirty. It is
        /// overwritten only when ItrValue really changes.
        /// </summary>
        public string SelectedValue
        {
            get { return _selectedValue; }
            set
            {
                // There is no equality check here, so every assignment, even of the same text,
                // raises PropertyChanged.
                _selectedValue = value;
                RaisePropertyChanged(() => SelectedValue);
            }
        }
    }
}
