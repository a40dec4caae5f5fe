/*
 * Wraps a VesselCertificateRestrictionEntity for editing and holds the view-only state next to it:
 * the selected operator enum, units visibility and the duplicate flag. Each entity property setter
 * runs a Changing hook, compares, writes, calls AddIsDirty and runs a Changed hook, then raises
 * PropertyChanged. The hooks are mostly empty. OnOperatorChanged resets the duplicate flag, and
 * OnInitialised registers the validation rules. The operator lives in two places: the entity's
 * description text and the private enum field.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using RestrictionOperator = EvraTo.DataServices.Shared.Enumerations.Vessel.RestrictionOperator;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Edits one certificate restriction. The entity stores the operator as description text, which
    /// the combobox sees as the RestrictionOperator enum. The Date of Construction type uses a
    /// date, and every other type uses a numeric value.
    /// </summary>
    public partial class VesselCertificateRestrictionEntityViewModel : BaseEntityWrapper<VesselCertificateRestrictionEntity>
    {

        #region Properties

        public string CrtId
        {
            get { return Entity != null ? Entity.CrtId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // The hook gets value by ref before the equality check, so whatever it leaves
                    // in value is what gets compared and stored.
                    OnCrtIdChanging(ref value);
                    if (!object.Equals(Entity.CrtId, value))
                    {
                        Entity.CrtId = value;
                        AddIsDirty();
                        // The Changed hook runs only after a real write and after AddIsDirty, so
                        // it sees the new value on the entity.
                        OnCrtIdChanged();
                    }
                    RaisePropertyChanged(() => CrtId);
                }
            }
        }

        public string CrtRestId
        {
            get { return Entity != null ? Entity.CrtRestId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnCrtRestIdChanging(ref value);
                    if (!object.Equals(Entity.CrtRestId, value))
                    {
                        Entity.CrtRestId = value;
                        AddIsDirty();
                        OnCrtRestIdChanged();
                    }
                    RaisePropertyChanged(() => CrtRestId);
                }
            }
        }

        /// <summary>
        /// A real change runs OnCrtRstIdChanged, which also wipes the date and units.
        /// </summary>
        public string CrtRstId
        {
            get { return Entity != null ? Entity.CrtRstId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnCrtRstIdChanging(ref value);
                    if (!object.Equals(Entity.CrtRstId, value))
                    {
                        Entity.CrtRstId = value;
                        AddIsDirty();
                        // The new type is already stored when OnCrtRstIdChanged runs, so its
                        // date-of-construction check tests the type just chosen. Its nested writes
                        // to the date and units go through their own setters and notifications.
                        OnCrtRstIdChanged();
                    }
                    RaisePropertyChanged(() => CrtRstId);
                }
            }
        }

        /// <summary>
        /// SelectedOperator writes Entity.Operator without going through this setter, so that path
        /// raises no Operator notification and skips OnOperatorChanged.
        /// </summary>
        public string Operator
        {
            get { return Entity != null ? Entity.Operator : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnOperatorChanging(ref value);
                    if (!object.Equals(Entity.Operator, value))
                    {
                        Entity.Operator = value;
                        AddIsDirty();
                        // Runs only when the text really differs, and clears
                        // IsRestrictionDuplicate.
                        OnOperatorChanged();
                    }
                    RaisePropertyChanged(() => Operator);
                }
            }
        }

        public string VgtId
        {
            get { return Entity != null ? Entity.VgtId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnVgtIdChanging(ref value);
                    if (!object.Equals(Entity.VgtId, value))
                    {
                        Entity.VgtId = value;
                        AddIsDirty();
                        OnVgtIdChanged();
                    }
                    RaisePropertyChanged(() => VgtId);
                }
            }
        }

        public string VtyId
        {
            get { return Entity != null ? Entity.VtyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnVtyIdChanging(ref value);
                    if (!object.Equals(Entity.VtyId, value))
                    {
                        Entity.VtyId = value;
                        AddIsDirty();
                        OnVtyIdChanged();
                    }
                    RaisePropertyChanged(() => VtyId);
                }
            }
        }

        public VescertmasterEntity Vescertmaster
        {
            get { return Entity != null ? Entity.Vescertmaster : default(VescertmasterEntity); }
            set
            {
                if (Entity != null)
                {
                    OnVescertmasterChanging(ref value);
                    // object.Equals returns true for the same instance, so reassigning the current
                    // master entity counts as no change.
                    if (!object.Equals(Entity.Vescertmaster, value))
                    {
                        Entity.Vescertmaster = value;
                        AddIsDirty();
                        OnVescertmasterChanged();
                    }
                    RaisePropertyChanged(() => Vescertmaster);
                }
            }
        }

        public VesselGeneralTypeEntity VesselGeneralType
        {
            get { return Entity != null ? Entity.VesselGeneralType : default(VesselGeneralTypeEntity); }
            set
            {
                if (Entity != null)
                {
                    OnVesselGeneralTypeChanging(ref value);
                    if (!object.Equals(Entity.VesselGeneralType, value))
                    {
                        Entity.VesselGeneralType = value;
                        AddIsDirty();
                        OnVesselGeneralTypeChanged();
                    }
                    RaisePropertyChanged(() => VesselGeneralType);
                }
            }
        }

        public VestypeEntity Vestype
        {
            get { return Entity != null ? Entity.Vestype : default(VestypeEntity); }
            set
            {
                if (Entity != null)
                {
                    OnVestypeChanging(ref value);
                    if (!object.Equals(Entity.Vestype, value))
                    {
                        Entity.Vestype = value;
                        AddIsDirty();
                        OnVestypeChanged();
                    }
                    RaisePropertyChanged(() => Vestype);
                }
            }
        }
        #endregion

		#region Combobox operator selection of enum values

		/// <summary>
		/// The getter reads only the private field, never Entity. A write to Entity.Operator
		/// through the Operator setter leaves this selection unchanged.
		/// </summary>
		public RestrictionOperator? SelectedOperator
		{
			get
			{
				return _selectedOperator;
			}
			set
			{
				// The body runs only when the selection really changes. It clears the duplicate
				// flag before writing, so validation re-runs without the stale message.
				if (Set(() => SelectedOperator, ref _selectedOperator, value))
				{
                    IsRestrictionDuplicate = false;
					// With no entity, the selection is still stored and notified, but nothing is
					// written and the row is not marked dirty.
					if (Entity != null)
					{
						if (SelectedOperator.HasValue)
						{
							// The stored text is the enum description. The constructor maps it
							// back by matching the description, so each value's description must
							// be unique.
							Entity.Operator = EnumsHelper.GetDescription(SelectedOperator.Value);
						}
						else
						{
							// Clearing the selection stores null text, so Operator reads null and
							// the operator rule reports it as blank.
							Entity.Operator = null;
						}
						// The row is marked dirty on every selection change, even if the
						// description text written equals what was stored.
						AddIsDirty();
					}
				}
			}
		}

        /// <summary>
        /// The validation rules do not read this flag; they test CrtRstId directly. It is set from
        /// the entity in one constructor and after each real type change.
        /// </summary>
        public bool IsUnitsVisible
		{
			get { return _isUnitsVisible; }
			set { Set(() => IsUnitsVisible, ref _isUnitsVisible, value); }
		}

        /// <summary>
        /// The type and operator validation rules read this flag. While it is true, a row that has
        /// both a type and an operator gets the duplicate message on both fields.
        /// </summary>
        public bool IsRestrictionDuplicate
        {
            get => _isRestrictionDuplicate;
            set => Set(() => IsRestrictionDuplicate, ref _isRestrictionDuplicate, value);
        }

		#endregion
		#region Constructors

		/// <summary>
		/// A fresh entity has no operator and no type, so nothing is derived here. _isUnitsVisible
		/// keeps its false initializer until a type is picked, while wrapping an existing entity
		/// with no type makes it true.
		/// </summary>
		public VesselCertificateRestrictionEntityViewModel(INavigationContext context)
			: base(new VesselCertificateRestrictionEntity(), context, true, true)
		{
			// OnInitialised registers validation, so both entity constructors get the rules.
			OnCreated();
			OnInitialised();
		}
		/// <summary>
		/// OnInitialised is not called here, so no validation rules are registered.
		/// </summary>
		public VesselCertificateRestrictionEntityViewModel() { }

		#endregion
		#region ModelExtensions

		/// <summary>
		/// Empty. Only the context constructor calls it, just before OnInitialised.
		/// </summary>
		private void OnCreated()
        {
        }

		/// <summary>
		/// CreateValidation is virtual, so a subclass override replaces the rules registered here.
		/// </summary>
		private void OnInitialised()
        {
			CreateValidation();
        }

		/// <summary>
		/// The empty Changing/Changed pairs here are called by the property setters of this class.
		/// Code added to them runs on every assignment or on every real change.
		/// </summary>
		private void OnCrtIdChanging(ref string value)
        {
        }

		private void OnCrtIdChanged()
        {
        }

		private void OnCrtrestDateChanging(ref DateTime? value)
        {
        }

		private void OnCrtrestDateChanged()
        {
        }

		private void OnCrtRestDeleteChanging(ref bool? value)
        {
        }

		private void OnCrtRestDeleteChanged()
        {
        }

		private void OnCrtRestIdChanging(ref string value)
        {
        }

		private void OnCrtRestIdChanged()
        {
        }

		/// <summary>
		/// The matching OnCrtRstIdChanged holds the type-change logic and sits next to
		/// CreateValidation.
		/// </summary>
		private void OnCrtRstIdChanging(ref string value)
        {
        }

		private void OnOperatorChanging(ref string value)
        {
        }

		private void OnOperatorChanged()
        {
            // Assigning the same text again skips this hook, so the duplicate flag stays as it
            // was.
            IsRestrictionDuplicate = false;
        }

		private void OnRowguidChanging(ref Guid value)
        {
        }

		private void OnRowguidChanged()
        {
        }

		private void OnUnitsChanging(ref decimal? value)
        {
        }

		private void OnUnitsChanged()
        {
        }

		private void OnVgtIdChanging(ref string value)
        {
        }

		private void OnVgtIdChanged()
        {
        }

		private void OnVtyIdChanging(ref string value)
        {
        }

		private void OnVtyIdChanged()
        {
        }

		private void OnVescertmasterChanging(ref VescertmasterEntity value)
        {
        }

		private void OnVescertmasterChanged()
        {
        }

		private void OnVesselGeneralTypeChanging(ref VesselGeneralTypeEntity value)
        {
        }

		private void OnVesselGeneralTypeChanged()
        {
        }

		/// <summary>
		/// The id and the related entity (VtyId and Vestype, VgtId and VesselGeneralType) are set
		/// independently. With these hooks empty, nothing keeps each pair in step.
		/// </summary>
		private void OnVestypeChanging(ref VestypeEntity value)
        {
        }

		private void OnVestypeChanged()
        {
        }

		#endregion
	}
}
