/*
 * Wraps a vessel certificate restriction entity for editing. Each property setter writes through
 * to the entity, marks the wrapper dirty and runs its partial hooks only on a real change, and
 * raises a change notification on every set. The constructor turns the stored operator text back
 * into an enum value and decides whether units are shown. When the restriction type changes, the
 * date and units are reset. Validation depends on the type: DateofConstruction needs a date, and
 * every other type needs Units greater than 0.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.Shared.Enumerations;
using RestrictionOperator = EvraTo.DataServices.Shared.Enumerations.Vessel.RestrictionOperator;
using CertificateRestriction = EvraTo.DataServices.ShipSure.DAL.EntityClasses.VesselCertificateRestrictionEntity;
using CertificateRestrictionTypes = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CertificateRestrictionTypes;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselCertificateRestrictionEntityViewModel : BaseEntityWrapper<VesselCertificateRestrictionEntity>
    {
        /// <summary>
        /// The selected operator as an enum value. The constructor fills it by matching the
        /// entity's Operator text against each value's description; it stays null when that text is
        /// blank or there is no entity.
        /// </summary>
        private RestrictionOperator? _selectedOperator;
        /// <summary>
        /// While this is set, the CrtRstId and SelectedOperator validators both report the
        /// duplicate message. OnCrtRstIdChanged clears it.
        /// </summary>
        private bool _isRestrictionDuplicate;

        // Property CrtrestDate of type Nullable<DateTime>.
        public Nullable<DateTime> CrtrestDate
        {
            get { return (Entity == null ? default(Nullable<DateTime>) : Entity.CrtrestDate); }
            set
            {
                // With no entity, the set is dropped without notification, and the getter returns
                // null.
                if (Entity != null)
                {
                    // The hook receives the value by ref, so it can change the value before the
                    // equality check.
                    OnCrtrestDateChanging(ref value);
                    // Change the underlying property only when the new value is actually different from its current one.
                    if (!Object.Equals(Entity.CrtrestDate, value))
                    {
                        Entity.CrtrestDate = value;
                        // Dirty marking and the Changed hook run only for a real change, so
                        // setting the same date again leaves the wrapper clean.
                        AddIsDirty();
                        OnCrtrestDateChanged();
                    }
                    // Signal any change for the property, initially designated or not.
                    RaisePropertyChanged(() => CrtrestDate);
                }
            }
        }

        // Property CrtRestDelete of type Nullable<bool>.
        public Nullable<Boolean> CrtRestDelete
        {
            get { return (Entity == null ? default(Nullable<Boolean>) : Entity.CrtRestDelete); }
            set
            {
                if (Entity != null)
                {
                    OnCrtRestDeleteChanging(ref value);
                    // Change the underlying property only when the new value is actually different from its current one.
                    if (!Object.Equals(Entity.CrtRestDelete, value))
                    {
                        Entity.CrtRestDelete = value;
                        AddIsDirty();
                        OnCrtRestDeleteChanged();
                    }
                    // Signal any change for the property, initially designated or not.
                    RaisePropertyChanged(() => CrtRestDelete);
                }
            }
        }

        // Property Rowguid of type Guid.
        public Guid Rowguid
        {
            get { return (Entity == null ? default(Guid) : Entity.Rowguid); }
            set
            {
                if (Entity != null)
                {
                    OnRowguidChanging(ref value);
                    // Change the underlying property only when the new value is actually different from its current one.
                    if (!Object.Equals(Entity.Rowguid, value))
                    {
                        Entity.Rowguid = value;
                        AddIsDirty();
                        OnRowguidChanged();
                    }
                    // Signal any change for the property, initially designated or not.
                    RaisePropertyChanged(() => Rowguid);
                }
            }
        }

        // Property Units of type Nullable<decimal>.
        public Nullable<Decimal> Units
        {
            get { return (Entity == null ? default(Nullable<Decimal>) : Entity.Units); }
            set
            {
                if (Entity != null)
                {
                    OnUnitsChanging(ref value);
                    // Change the underlying property only when the new value is actually different from its current one.
                    if (!Object.Equals(Entity.Units, value))
                    {
                        Entity.Units = value;
                        AddIsDirty();
                        OnUnitsChanged();
                    }
                    // Signal any change for the property, initially designated or not.
                    RaisePropertyChanged(() => Units);
                }
            }
        }

        /// <summary>
        /// Starts false. The constructor sets it true unless the type is DateofConstruction, and it
        /// stays false when there is no entity.
        /// </summary>
        private bool _isUnitsVisible = false;

        public VesselCertificateRestrictionEntityViewModel(VesselCertificateRestrictionEntity entity, INavigationContext context)
            : base(entity, context, false, true)
        {
            if (Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(Entity.Operator))
                {
                    // Finds the operator whose description equals the stored text exactly.
                    _selectedOperator = EnumsHelper.GetValues<RestrictionOperator>().ToList().Where(x => EnumsHelper.GetDescription(x) == Entity.Operator).FirstOrDefault();
                }
                // A restriction with no type yet counts as visible, so a new row shows the units
                // field.
                _isUnitsVisible = CrtRstId == null || CrtRstId != EnumsHelper.GetKeyValue(CertificateRestrictionTypes.DateofConstruction);
            }
            // Runs after the fields above are set, and also when the entity is null.
            OnInitialised();
        }

        /// <summary>
        /// Clears the duplicate flag so the new type is checked again. Date and units are cleared
        /// because they belong to the previous type; each set goes through its setter, so a
        /// non-null old value marks the wrapper dirty.
        /// </summary>
        private void OnCrtRstIdChanged()
        {
            IsRestrictionDuplicate = false;
            CrtrestDate = null;
            Units = null;
            // DateofConstruction is measured by date rather than units, so the units field is
            // hidden.
            if (CrtRstId == EnumsHelper.GetKeyValue(CertificateRestrictionTypes.DateofConstruction))
            {
                IsUnitsVisible = false;
            }
            else
            {
                IsUnitsVisible = true;
            }
        }

        /// <summary>
        /// Each validator returns an empty string when the property is valid.
        /// </summary>
        protected virtual void CreateValidation()
        {
            // The blank check comes before the duplicate check, so a whitespace type reports
            // "cannot be blank" even when the duplicate flag is set.
            AddPropertyValidation(() => CrtRstId, () => string.IsNullOrWhiteSpace(CrtRstId) ? "Restriction type cannot be blank." : IsRestrictionDuplicate ? "Restriction already added for group/type." : string.Empty);
            AddPropertyValidation(() => SelectedOperator, () => !SelectedOperator.HasValue ? "Operator cannot be blank." : IsRestrictionDuplicate ? "Restriction already added for group/type." : string.Empty);
            AddPropertyValidation(() => Units, () => IsValidUnits());
            AddPropertyValidation(() => CrtrestDate, () => IsValidDate());

        }

        /// <summary>
        /// A date is required only for DateofConstruction; other types accept a missing date.
        /// </summary>
        private string IsValidDate()
        {
            if (CrtRstId == EnumsHelper.GetKeyValue(CertificateRestrictionTypes.DateofConstruction) && !CrtrestDate.HasValue)
            {
                return "Date cannot be blank.";
            }
            return string.Empty;
        }
        /// <summary>
        /// This mirrors IsValidDate. Every type except DateofConstruction needs Units: null gives
        /// the blank message, and 0 or -1 give the greater-than-0 message.
        /// </summary>
        private string IsValidUnits()
        {
            if (CrtRstId != EnumsHelper.GetKeyValue(CertificateRestrictionTypes.DateofConstruction))
            {
                if (Units == null)
                {
                    return "Value cannot be blank.";
                }
                if (Units <= 0)
                {
                    return "Value should be greater than 0.";
                }
            }
            return string.Empty;
        }
    }
}
