using System;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Edits one certificate restriction. The entity stores the operator as description text, which
    /// the combobox sees as the RestrictionOperator enum. The Date of Construction type uses a
    /// date, and every other type uses a numeric value.
    /// </summary>
    public class VesselCertificateRestrictionEntityViewModel : BaseEntityWrapper<VesselCertificateRestrictionEntity>
    {
        /// <summary>
        /// Written only by the constructor and the SelectedOperator setter. Assigning Operator
        /// directly leaves this field unchanged.
        /// </summary>
        private RestrictionOperator? _selectedOperator;
        /// <summary>
        /// The fresh-entity constructor leaves this false, so units stay hidden until a restriction
        /// type is chosen.
        /// </summary>
        private bool _isUnitsVisible = false;
        /// <summary>
        /// Cleared whenever the type, Operator or SelectedOperator changes, so a duplicate message
        /// does not outlive the edit that caused it.
        /// </summary>
        private bool _isRestrictionDuplicate;

        #region Properties

        public string CrtId
        {
            get { return Entity != null ? Entity.CrtId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnCrtIdChanging(ref value);
                    if (!object.Equals(Entity.CrtId, value))
                    {
                        Entity.CrtId = value;
                        AddIsDirty();
                        OnCrtIdChanged();
                    }
                    RaisePropertyChanged(() => CrtId);
                }
            }
        }

        public DateTime? CrtrestDate
        {
            get { return Entity != null ? Entity.CrtrestDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnCrtrestDateChanging(ref value);
                    if (!object.Equals(Entity.CrtrestDate, value))
                    {
                        Entity.CrtrestDate = value;
                        AddIsDirty();
                        OnCrtrestDateChanged();
                    }
                    RaisePropertyChanged(() => CrtrestDate);
                }
            }
        }

        public bool? CrtRestDelete
        {
            get { return Entity != null ? Entity.CrtRestDelete : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    OnCrtRestDeleteChanging(ref value);
                    if (!object.Equals(Entity.CrtRestDelete, value))
                    {
                        Entity.CrtRestDelete = value;
                        AddIsDirty();
                        OnCrtRestDeleteChanged();
                    }
                    RaisePropertyChanged(() => CrtRestDelete);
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
                        OnOperatorChanged();
                    }
                    RaisePropertyChanged(() => Operator);
                }
            }
        }

        public Guid Rowguid
        {
            get { return Entity != null ? Entity.Rowguid : default(Guid); }
            set
            {
                if (Entity != null)
                {
                    OnRowguidChanging(ref value);
                    if (!object.Equals(Entity.Rowguid, value))
                    {
                        Entity.Rowguid = value;
                        AddIsDirty();
                        OnRowguidChanged();
                    }
                    RaisePropertyChanged(() => Rowguid);
                }
            }
        }

        public decimal? Units
        {
            get { return Entity != null ? Entity.Units : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    OnUnitsChanging(ref value);
                    if (!object.Equals(Entity.Units, value))
                    {
                        Entity.Units = value;
                        AddIsDirty();
                        OnUnitsChanged();
                    }
                    RaisePropertyChanged(() => Units);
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
							Entity.Operator = null;
						}
						// The row is marked dirty on every selection change, even if the
						// description text written equals what was stored.
						AddIsDirty();
					}
				}
			}
		}

        public bool IsUnitsVisible
		{
			get { return _isUnitsVisible; }
			set { Set(() => IsUnitsVisible, ref _isUnitsVisible, value); }
		}

        public bool IsRestrictionDuplicate
        {
            get => _isRestrictionDuplicate;
            set => Set(() => IsRestrictionDuplicate, ref _isRestrictionDuplicate, value);
        }

		#endregion

		#region Constructors

		public VesselCertificateRestrictionEntityViewModel(VesselCertificateRestrictionEntity entity, INavigationContext context)
			: base(entity, context, false, true)
		{
			if (Entity != null)
			{
				if (!string.IsNullOrWhiteSpace(Entity.Operator))
				{
					// Matching is by exact description text. A blank or whitespace Operator leaves
					// the selection null.
					_selectedOperator = EnumsHelper.GetValues<RestrictionOperator>().ToList().Where(x => EnumsHelper.GetDescription(x) == Entity.Operator).FirstOrDefault();
				}

				// Units are shown for every type except Date of Construction, including when no
				// type is set.
				_isUnitsVisible = CrtRstId == null || CrtRstId != EnumsHelper.GetKeyValue(CertificateRestrictionTypes.DateofConstruction);
			}
			OnInitialised();
		}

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

		private void OnCreated()
        {
        }

		private void OnInitialised()
        {
			CreateValidation();
        }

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

		private void OnCrtRstIdChanging(ref string value)
        {
        }

		/// <summary>
		/// Each type uses either a date or a value, so switching type wipes both. These go through
		/// the setters, so they mark the row dirty and notify bindings.
		/// </summary>
		private void OnCrtRstIdChanged()
        {
            IsRestrictionDuplicate = false;
            CrtrestDate = null;
            Units = null;
            if (CrtRstId == EnumsHelper.GetKeyValue(CertificateRestrictionTypes.DateofConstruction))
            {
                IsUnitsVisible = false;
            }
            else
            {
                IsUnitsVisible = true;
            }
        }

		private void OnOperatorChanging(ref string value)
        {
        }

		private void OnOperatorChanged()
        {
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

		private void OnVestypeChanging(ref VestypeEntity value)
        {
        }

		private void OnVestypeChanged()
        {
        }

		/// <summary>
		/// An empty string means valid. The duplicate message is attached to both the type and the
		/// operator, so both fields show it.
		/// </summary>
		protected virtual void CreateValidation()
        {
            AddPropertyValidation(() => CrtRstId, () => string.IsNullOrWhiteSpace(CrtRstId) ? "Restriction type cannot be blank."
                                                                : IsRestrictionDuplicate ? "Restriction already added for group/type." : string.Empty);
            
            AddPropertyValidation(() => SelectedOperator, () => !SelectedOperator.HasValue ? "Operator cannot be blank."
                                                        : IsRestrictionDuplicate ? "Restriction already added for group/type." : string.Empty);
             
            AddPropertyValidation(() => Units, () => IsValidUnits());
            AddPropertyValidation(() => CrtrestDate, () => IsValidDate());
        }

        /// <summary>
        /// A date is required only for Date of Construction. For any other type the date is never
        /// flagged.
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
        /// For every type except Date of Construction, including no type chosen, the value must be
        /// present and positive. For example, 0 and -1.5 are rejected and 0.01 passes.
        /// </summary>
        private string IsValidUnits()
        {
            if (CrtRstId != EnumsHelper.GetKeyValue(CertificateRestrictionTypes.DateofConstruction))
            {
                if (Units==null)
                {
                    return "Value cannot be blank.";
                }
                else if(Units<=0)
                {
                    return "Value should be greater than 0.";
                }
            }
            return string.Empty;
        }

		#endregion
	}
}
