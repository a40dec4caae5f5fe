/*
 * Wraps a DaughterLaunchReturnFuelROBDetailsRequest entity so a view can bind to its fields, with
 * dirty tracking and validation. Each API property reads and writes the entity directly, and does
 * nothing while Entity is null. On construction the view model registers two validation rules,
 * then calls OnInitialised. OnInitialised maps RobType to a grade type and starts an async load of
 * the grade lookup list for that RobType. When the load finishes, SelectedGrade is restored from
 * the entity's GradeId and GradeName. Picking a grade writes its identifier and description back
 * into GradeId and GradeName.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.ComponentModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
	public partial class DaughterLaunchReturnFuelROBDetailsRequestViewModel
		: BaseEntityWrapper<DaughterLaunchReturnFuelROBDetailsRequest>
    {
		#region API Properties

		/// <summary>
		/// Every API property follows one pattern: the getter returns the type's default when
		/// Entity is null, and the setter runs the Changing hook, writes only a differing value,
		/// marks the wrapper dirty and then runs the Changed hook.
		/// </summary>
		public string PdrId
        {
            get { return Entity != null ? Entity.PdrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // The value is passed by ref, so an implementation of the hook can replace it
                    // before it is compared and stored.
                    OnPdrIdChanging( ref value );
                    if (!object.Equals( Entity.PdrId, value ))
                    {
                        Entity.PdrId = value;
                        // Dirty marking and the Changed hook run only when object.Equals finds a
                        // different value, so assigning the same value twice marks the wrapper
                        // once.
                        AddConditionalIsDirty();
                        OnPdrIdChanged();
                    }
                    // Change notification is raised on every assignment while Entity exists, even
                    // when the stored value was left as it was.
                    RaisePropertyChanged( () => PdrId );

                }
            }
        }

        public string PdlId
        {
            get { return Entity != null ? Entity.PdlId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnPdlIdChanging( ref value );
                    if (!object.Equals( Entity.PdlId, value ))
                    {
                        Entity.PdlId = value;
                        AddConditionalIsDirty();
                        OnPdlIdChanged();
                    }
                    RaisePropertyChanged( () => PdlId );

                }
            }
        }

        public string AttributeId
        {
            get { return Entity != null ? Entity.AttributeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnAttributeIdChanging( ref value );
                    if (!object.Equals( Entity.AttributeId, value ))
                    {
                        Entity.AttributeId = value;
                        AddConditionalIsDirty();
                        OnAttributeIdChanged();
                    }
                    RaisePropertyChanged( () => AttributeId );

                }
            }
        }

        public string RobType
        {
            get { return Entity != null ? Entity.RobType : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnRobTypeChanging( ref value );
                    if (!object.Equals( Entity.RobType, value ))
                    {
                        Entity.RobType = value;
                        AddConditionalIsDirty();
                        OnRobTypeChanged();
                    }
                    RaisePropertyChanged( () => RobType );

                }
            }
        }

        /// <summary>
        /// Checked by the rule in CreateValidations against TankCapacity; a null Value never fails
        /// that rule.
        /// </summary>
        public decimal? Value
        {
            get { return Entity != null ? Entity.Value : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    OnValueChanging( ref value );
                    if (!object.Equals( Entity.Value, value ))
                    {
                        Entity.Value = value;
                        AddConditionalIsDirty();
                        OnValueChanged();
                    }
                    RaisePropertyChanged( () => Value );

                }
            }
        }

        public string TankId
        {
            get { return Entity != null ? Entity.TankId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnTankIdChanging( ref value );
                    if (!object.Equals( Entity.TankId, value ))
                    {
                        Entity.TankId = value;
                        AddConditionalIsDirty();
                        OnTankIdChanged();
                    }
                    RaisePropertyChanged( () => TankId );

                }
            }
        }

        public string GradeId
        {
            get { return Entity != null ? Entity.GradeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnGradeIdChanging( ref value );
                    if (!object.Equals( Entity.GradeId, value ))
                    {
                        // Besides direct assignment, this is written by OnSelectedGradeChanged,
                        // and the SelectedGrade validation rule reads it.
                        Entity.GradeId = value;
                        AddConditionalIsDirty();
                        OnGradeIdChanged();
                    }
                    RaisePropertyChanged( () => GradeId );

                }
            }
        }

        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging( ref value );
                    if (!object.Equals( Entity.IsDeleted, value ))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged( () => IsDeleted );

                }
            }
        }

        public string DaughterVesselId
        {
            get { return Entity != null ? Entity.DaughterVesselId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnDaughterVesselIdChanging( ref value );
                    if (!object.Equals( Entity.DaughterVesselId, value ))
                    {
                        Entity.DaughterVesselId = value;
                        AddConditionalIsDirty();
                        OnDaughterVesselIdChanged();
                    }
                    RaisePropertyChanged( () => DaughterVesselId );

                }
            }
        }

        public string MotherVesselId
        {
            get { return Entity != null ? Entity.MotherVesselId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnMotherVesselIdChanging( ref value );
                    if (!object.Equals( Entity.MotherVesselId, value ))
                    {
                        Entity.MotherVesselId = value;
                        AddConditionalIsDirty();
                        OnMotherVesselIdChanged();
                    }
                    RaisePropertyChanged( () => MotherVesselId );

                }
            }
        }

        public string FuelTypeName
        {
            get { return Entity != null ? Entity.FuelTypeName : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnFuelTypeNameChanging( ref value );
                    if (!object.Equals( Entity.FuelTypeName, value ))
                    {
                        Entity.FuelTypeName = value;
                        AddConditionalIsDirty();
                        OnFuelTypeNameChanged();
                    }
                    RaisePropertyChanged( () => FuelTypeName );

                }
            }
        }

        public string TankName
        {
            get { return Entity != null ? Entity.TankName : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnTankNameChanging( ref value );
                    if (!object.Equals( Entity.TankName, value ))
                    {
                        Entity.TankName = value;
                        AddConditionalIsDirty();
                        OnTankNameChanged();
                    }
                    RaisePropertyChanged( () => TankName );

                }
            }
        }

        /// <summary>
        /// Upper bound for the Value rule; while it is null, Value is not limited.
        /// </summary>
        public decimal? TankCapacity
        {
            get { return Entity != null ? Entity.TankCapacity : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    OnTankCapacityChanging( ref value );
                    if (!object.Equals( Entity.TankCapacity, value ))
                    {
                        Entity.TankCapacity = value;
                        AddConditionalIsDirty();
                        OnTankCapacityChanged();
                    }
                    RaisePropertyChanged( () => TankCapacity );

                }
            }
        }

        public string GradeName
        {
            get { return Entity != null ? Entity.GradeName : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnGradeNameChanging( ref value );
                    if (!object.Equals( Entity.GradeName, value ))
                    {
                        Entity.GradeName = value;
                        AddConditionalIsDirty();
                        OnGradeNameChanged();
                    }
                    RaisePropertyChanged( () => GradeName );

                }
            }
        }

        #endregion API Properties

        #region Bindable Properties

        /// <summary>
        /// Public delegate that RaiseOnSelected invokes only when it is non-null.
        /// </summary>
        public Action OnSelected;
        /// <summary>
        /// Grade type chosen from RobType by SetFuelTypeGrade.
        /// </summary>
        private OillGradeTypeSpecificationForVoyage _oillGradeType;

        /// <summary>
        /// Replaced with a whole new collection on each load instead of being refilled in place.
        /// </summary>
        private SpecialisedObservableCollection<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _gradeSupplyTypes;
        public SpecialisedObservableCollection<EvraTo.DataServices.Shared.Contracts.Common.Lookup> GradeSupplyTypes
        {
            get { return _gradeSupplyTypes; }
            set { Set( () => GradeSupplyTypes, ref _gradeSupplyTypes, value ); }
        }

        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedGrade;
        /// <summary>
        /// The grade the user picks; it is kept in sync with GradeId and GradeName on the entity
        /// rather than being stored there itself.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.Lookup SelectedGrade
        {
            get { return _selectedGrade; }
            set
            {
                // Set returns true only when the stored reference actually changed, so choosing
                // the same grade again copies nothing and does not mark the wrapper dirty.
                if (Set( () => SelectedGrade, ref _selectedGrade, value ))
                {
                    OnSelectedGradeChanged();
                    // Runs after the copy, so the wrapper is marked dirty even though the GradeId
                    // and GradeName setters have already marked it for their own changes.
                    AddConditionalIsDirty();
                }
            }
        }

        private bool _isSelected;
        /// <summary>
        /// Selection state of the view model only; it is not stored on the entity and does not mark
        /// it dirty.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (Set( () => IsSelected, ref _isSelected, value ))
                {
                    OnIsSelectedChanged();
                }
            }
        }

        #endregion Bindable Properties

        #region Constructor

        /// <summary>
        /// Always starts from a fresh entity with isNew set and validation on property change
        /// enabled.
        /// </summary>
        public DaughterLaunchReturnFuelROBDetailsRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base( new DaughterLaunchReturnFuelROBDetailsRequest(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true )
        {
            // The rules are registered before the hooks, so any values set inside OnCreated or
            // OnInitialised are already checked.
            CreateValidations();
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Public, so it can be called again after RobType or GradeId are filled in to refresh the
        /// grade type and the lookup list.
        /// </summary>
        public void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace( RobType ))
            {
                SetFuelTypeGrade();
            }

            // The task is not awaited, so this method returns before GradeSupplyTypes and
            // SelectedGrade are set.
            var task = InitialiseAsync();
        }
        #endregion Constructor

        #region Processes

        /// <summary>
        /// Each rule returns an error message, or null when the value is valid.
        /// </summary>
        private void CreateValidations()
        {
            this.AddPropertyValidation( () => Value, () =>
                {
                    // With TankCapacity 500, a Value of 520 yields "Current ROB cannot be greater
                    // than Tank Capacity 500", while 500 passes because only a strictly greater
                    // value fails.
                    if (TankCapacity.HasValue && Value > TankCapacity.Value)
                    {
                        return string.Format( "Current ROB cannot be greater than Tank Capacity {0}", TankCapacity.Value );
                    }
                    return null;
                } );
            this.AddPropertyValidation( () => SelectedGrade, () =>
                {
                    // The rule is attached to SelectedGrade but tests GradeId, so a grade restored
                    // from the entity passes even before SelectedGrade is set.
                    if (string.IsNullOrWhiteSpace(GradeId))
                    {
                        return "Grade cannot be blank";
                    }
                    return null;
                });
        }

        /// <summary>
        /// Releases the previous token before getting a new one, so each load runs with its own
        /// token.
        /// </summary>
        private async Task InitialiseAsync()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            await SetOilGradeTypesAsync(token);
        }

        /// <summary>
        /// Does nothing when RobType is blank, which leaves GradeSupplyTypes and SelectedGrade
        /// unchanged.
        /// </summary>
        private async Task SetOilGradeTypesAsync(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace( RobType ))
            {
                AddIsBusy();
                List<Lookup> response = null;
                try
                {
                    // A cancelled request is swallowed and leaves response null, so the list
                    // becomes empty instead of failing; other exceptions propagate once the
                    // finally block has run.
                    response = await VMService.DataService.VesselServiceCoreAPI.GetOilGradeTypes(RobType, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // Paired with AddIsBusy in finally, so the busy count is released even when
                    // the call throws.
                    RemoveIsBusy();
                }
                // A null or empty response still yields an empty collection rather than null, so
                // bindings always have a list to show.
                if (response != null && response.Any())
                {
                    GradeSupplyTypes = new SpecialisedObservableCollection<EvraTo.DataServices.Shared.Contracts.Common.Lookup>(NavigationContext, response);
                }
                else
                {
                    GradeSupplyTypes = new SpecialisedObservableCollection<EvraTo.DataServices.Shared.Contracts.Common.Lookup>(NavigationContext);
                }
                // A grade is restored only when the entity already has a GradeId.
                if (!string.IsNullOrWhiteSpace(GradeId))
                {
                    if (!string.IsNullOrWhiteSpace(GradeName))
                    {
                        // Writing the backing field skips OnSelectedGradeChanged and dirty
                        // marking, because the values already come from the entity; notification
                        // is then raised by hand.
                        _selectedGrade = new EvraTo.DataServices.Shared.Contracts.Common.Lookup()
                        {
                            Identifier = GradeId,
                            Description = GradeName
                        };
                        RaisePropertyChanged( () => SelectedGrade );
                    }
                    else
                    {
                        // Goes through the setter, so a match copies its Description into
                        // GradeName and marks the wrapper dirty; with no match, FirstOrDefault
                        // returns null.
                        SelectedGrade = GradeSupplyTypes.FirstOrDefault( x => x.Identifier == GradeId );
                    }
                }
            }
        }

        /// <summary>
        /// Compares RobType with each FuelType key in turn and keeps the first match.
        /// </summary>
        private void SetFuelTypeGrade()
        {
            if(this.RobType == EnumsHelper.GetKeyValue(FuelType.MainBunker))
            {
                this._oillGradeType = OillGradeTypeSpecificationForVoyage.GradeType1;
            }
            else if(this.RobType == EnumsHelper.GetKeyValue(FuelType.Diesel))
            {
                this._oillGradeType = OillGradeTypeSpecificationForVoyage.GradeType3;
            }
            else if(this.RobType == EnumsHelper.GetKeyValue(FuelType.Gasoline))
            {
                this._oillGradeType = OillGradeTypeSpecificationForVoyage.GradeType4;
            }
            else if(this.RobType == EnumsHelper.GetKeyValue(FuelType.Kerosene))
            {
                this._oillGradeType = OillGradeTypeSpecificationForVoyage.GradeType5;
            }
            else if(this.RobType == EnumsHelper.GetKeyValue(FuelType.Biodiesel))
            {
                this._oillGradeType = OillGradeTypeSpecificationForVoyage.GradeType6;
            }
            else
            {
                // Any RobType that matches none of the keys gets the same grade type as
                // MainBunker.
                this._oillGradeType = OillGradeTypeSpecificationForVoyage.GradeType1;
            }
        }

        #endregion Processes

        #region Private methods

        /// <summary>
        /// A null selection leaves GradeId and GradeName as they were, so clearing the selection
        /// does not clear the entity.
        /// </summary>
        private void OnSelectedGradeChanged()
        {
            if (SelectedGrade != null)
            {
                GradeId = SelectedGrade.Identifier;
                GradeName = SelectedGrade.Description;
            }
        }

        /// <summary>
        /// Checks for null first, so invoking it with no handler attached is a no-op.
        /// </summary>
        private void RaiseOnSelected()
        {
            if (OnSelected != null)
            {
                OnSelected();
            }
        }
        #endregion Private methods
		/// <summary>
		/// Partial hooks for the API properties; any hook without an implementing declaration is
		/// removed along with its calls by the language.
		/// </summary>
		partial void OnPdrIdChanging(ref string value);
		partial void OnPdrIdChanged();
		partial void OnPdlIdChanging(ref string value);
		partial void OnPdlIdChanged();
		partial void OnAttributeIdChanging(ref string value);
		partial void OnAttributeIdChanged();
		partial void OnRobTypeChanging(ref string value);
		partial void OnRobTypeChanged();
		partial void OnValueChanging(ref decimal? value);
		partial void OnValueChanged();
		partial void OnTankIdChanging(ref string value);
		partial void OnTankIdChanged();
		partial void OnGradeIdChanging(ref string value);
		partial void OnGradeIdChanged();
		partial void OnIsDeletedChanging(ref bool value);
		partial void OnIsDeletedChanged();
		partial void OnDaughterVesselIdChanging(ref string value);
		partial void OnDaughterVesselIdChanged();
		partial void OnMotherVesselIdChanging(ref string value);
		partial void OnMotherVesselIdChanged();
		partial void OnFuelTypeNameChanging(ref string value);
		partial void OnFuelTypeNameChanged();
		partial void OnTankNameChanging(ref string value);
		partial void OnTankNameChanged();
		partial void OnTankCapacityChanging(ref decimal? value);
		partial void OnTankCapacityChanged();
		partial void OnGradeNameChanging(ref string value);
		partial void OnGradeNameChanged();
	}
}
