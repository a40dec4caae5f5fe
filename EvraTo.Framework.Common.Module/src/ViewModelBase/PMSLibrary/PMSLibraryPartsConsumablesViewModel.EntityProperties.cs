/*
 * Wraps a PMSLibraryPartsConsumables entity so WPF views can bind to it. Each entity-backed
 * property reads through to Entity and writes back through the same steps: a changing hook, an
 * equality check, conditional dirty marking, a changed hook, then change notification. The
 * Selected* properties turn a lookup chosen in the UI into the entity's code fields by calling
 * those same setters, so dirty tracking and notification still apply. The remaining flags live
 * only on the wrapper, not on the entity. The constructors that take a context hand an entity to
 * the base wrapper and then call OnInitialised to build validations, and OnCreated runs only when
 * the wrapper creates the entity itself.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.PMSLibrary
{
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using System;
    using System.Linq.Expressions;

    using GalaSoft.MvvmLight.CommandWpf;

    using EvraTo.Contracts.Custom.SpareMaintainer;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using System.Windows;
    using EvraTo.DataServices.Shared.Contracts.Custom;
    using Telerik.Windows.Controls;
    using EvraTo.Contracts.Custom.PlannedMaintenance;

    /// <summary>
    /// Represents a ViewModel wrapper around a Contracts.PMSLibraryPartsConsumables .
    /// </summary>   
    public partial class PMSLibraryPartsConsumablesViewModel : BaseEntityWrapper<PMSLibraryPartsConsumables>
    {

        #region Instance Members (Private)
        #region Instance Fields (Private)
        #endregion

        #region Property Methods (Private)
        #region Property Methods (Private, Generated)
        /// <summary>
        /// Called only by the constructor that builds a new entity, just before OnInitialised; its
        /// body is empty, so that path currently adds nothing beyond validation setup.
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// Called at the end of both constructors that invoke the base wrapper, so every
        /// constructor chained through them reaches it; the parameterless constructor does not.
        /// </summary>
        private void OnInitialised()
        {

            // Runs after the base constructor has received the entity, so the validations are
            // created against the wrapped instance.
            this.CreateValidations();
        }
        /// <summary>
        /// Changing hooks receive the incoming value by ref, so assigning to it replaces the value
        /// the setter then compares and stores; every hook in this file leaves it unchanged.
        /// </summary>
        private void OnVivIdChanging(ref string value)
        {
        }
        /// <summary>
        /// Changed hooks run only when the stored value really differed, after dirty marking, and
        /// never while Entity is null.
        /// </summary>
        private void OnVivIdChanged()
        {
        }
        private void OnParIdChanging(ref string value) { }
        private void OnParIdChanged()
        {}

        private void OnPartNameChanging(ref string value)
        {
        }
        private void OnPartNameChanged()
        {
        }
        private void OnMakerReferenceNumberChanging(ref string value)
        {
        }
        private void OnMakerReferenceNumberChanged()
        {
        }
        private void OnDrawingPositionChanging(ref string value)
        {
        }
        private void OnDrawingPositionChanged()
        {
        }
        private void OnPlateSheetNumberChanging(ref string value)
        {
        }
        private void OnPlateSheetNumberChanged()
        {
        }
        private void OnCommentsChanging(ref string value)
        {
        }
        private void OnCommentsChanged()
        {
        }
        private void OnMeasurementUnitChanging(ref string value)
        {
        }
        private void OnMeasurementUnitChanged()
        {
        }
        private void OnIsCriticalChanging(ref bool value)
        {
        }



        private void OnIsTechnicalCriticalChanging(ref bool value)
        {
        }
        private void OnIsTechnicalCriticalChanged()
        {
           
        }
        /// <summary>
        /// The nullable int hooks may see null as the incoming value and can substitute another
        /// value through the ref parameter.
        /// </summary>
        private void OnTechnicalMinimumStockChanging(ref int? value)
        {
        }
        private void OnTechnicalMinimumStockChanged()
        {
        }
        private void OnMinimumStockChanging(ref int? value)
        {
        }
        private void OnMinimumStockChanged()
        {
        }
        private void OnMinimumReorderLevelChanging(ref int? value)
        {
        }
        private void OnMinimumReorderLevelChanged()
        {
        }
        private void OnIsOperationalCriticalChanging(ref bool value)
        {
        }
        private void OnIsOperationalCriticalChanged()
        {

        }
        private void OnOperationalMinimumStockChanging(ref int? value)
        {
        }
        private void OnOperationalMinimumStockChanged()
        {
        }
        private void OnIsDeletedChanging(ref bool value)
        {
        }
        private void OnIsDeletedChanged()
        {
        }
        private void OnPartTypeIdChanging(ref string value)
        {
        }
        private void OnPartTypeIdChanged()
        {
        }

        #endregion
        #region Property Methods (Private, Validations)
        #endregion
        #endregion
        #endregion

        #region Instance Members (Protected)
        #region Property Methods (Protected, Generated)
        /// <summary>VivId - Represents the VivId property of the entity</summary>
		public string VivId
        {
            // Returns null instead of throwing when no entity is attached, so bindings evaluated
            // before an entity exists show an empty value.
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.VivId;
                }

                return default(string);
            }

            set
            {
                // With no entity the assignment is dropped silently and no change notification is
                // raised either.
                if(this.Entity != null)
                {
					// The hook runs before the comparison, so any value it substitutes is the one
					// that gets checked and stored.
					this.OnVivIdChanging(ref value);
                    // object.Equals handles null on either side: null to null counts as no change,
                    // while null to "" counts as a change and marks the wrapper dirty.
                    if(!object.Equals(this.Entity.VivId, value))
                    {
						this.Entity.VivId = value;
						// Reached only for a real change, so assigning the value already stored
						// never touches dirty state.
						this.AddConditionalIsDirty();
						this.OnVivIdChanged();
                    }

					// Raised even when nothing changed, so bound controls re-read the value after
					// an equal assignment or a hook substitution; the lambda supplies the property
					// name without a string literal.
					this.RaisePropertyChanged(() => this.VivId);
                }
            }
        }
        /// <summary>ParId - Represents the ParId property of the entity</summary>
		public string ParId
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.ParId;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnParIdChanging(ref value);
                    if(!object.Equals(this.Entity.ParId, value))
                    {
						this.Entity.ParId = value;
						this.AddConditionalIsDirty();
						this.OnParIdChanged();
                    }

					this.RaisePropertyChanged(() => this.ParId);
                }
            }
        }
		/// <summary>PartName - Represents the PartName property of the entity</summary>
		public string PartName
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.PartName;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnPartNameChanging(ref value);
                    // For example, assigning "Pump" when PartName is already "Pump" skips the
                    // store, the dirty mark and OnPartNameChanged, but still raises
                    // PropertyChanged.
                    if(!object.Equals(this.Entity.PartName, value))
                    {
						this.Entity.PartName = value;
						this.AddConditionalIsDirty();
						this.OnPartNameChanged();
                    }

					this.RaisePropertyChanged(() => this.PartName);
                }
            }
        }
		/// <summary>MakerReferenceNumber - Represents the MakerReferenceNumber property of the entity</summary>
		public string MakerReferenceNumber
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.MakerReferenceNumber;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnMakerReferenceNumberChanging(ref value);
                    if(!object.Equals(this.Entity.MakerReferenceNumber, value))
                    {
						this.Entity.MakerReferenceNumber = value;
						this.AddConditionalIsDirty();
						this.OnMakerReferenceNumberChanged();
                    }

					this.RaisePropertyChanged(() => this.MakerReferenceNumber);
                }
            }
        }
		/// <summary>DrawingPosition - Represents the DrawingPosition property of the entity</summary>
		public string DrawingPosition
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.DrawingPosition;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnDrawingPositionChanging(ref value);
                    if(!object.Equals(this.Entity.DrawingPosition, value))
                    {
						this.Entity.DrawingPosition = value;
						this.AddConditionalIsDirty();
						this.OnDrawingPositionChanged();
                    }

					this.RaisePropertyChanged(() => this.DrawingPosition);
                }
            }
        }
		/// <summary>PlateSheetNumber - Represents the PlateSheetNumber property of the entity</summary>
		public string PlateSheetNumber
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.PlateSheetNumber;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnPlateSheetNumberChanging(ref value);
                    if(!object.Equals(this.Entity.PlateSheetNumber, value))
                    {
						this.Entity.PlateSheetNumber = value;
						this.AddConditionalIsDirty();
						this.OnPlateSheetNumberChanged();
                    }

					this.RaisePropertyChanged(() => this.PlateSheetNumber);
                }
            }
        }
		/// <summary>Comments - Represents the Comments property of the entity</summary>
		public string Comments
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.Comments;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnCommentsChanging(ref value);
                    if(!object.Equals(this.Entity.Comments, value))
                    {
						this.Entity.Comments = value;
						this.AddConditionalIsDirty();
						this.OnCommentsChanged();
                    }

					this.RaisePropertyChanged(() => this.Comments);
                }
            }
        }
		/// <summary>MeasurementUnit - Represents the MeasurementUnit property of the entity</summary>
		public string MeasurementUnit
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.MeasurementUnit;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnMeasurementUnitChanging(ref value);
                    // MeasurementUnit is also written by SelectedMeasurementUnit, so a lookup
                    // choice runs through this same check and dirty marking.
                    if(!object.Equals(this.Entity.MeasurementUnit, value))
                    {
						this.Entity.MeasurementUnit = value;
						this.AddConditionalIsDirty();
						this.OnMeasurementUnitChanged();
                    }

					this.RaisePropertyChanged(() => this.MeasurementUnit);
                }
            }
        }
		/// <summary>IsCritical - Represents the IsCritical property of the entity</summary>
		public bool IsCritical
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.IsCritical;
                }

                return default(bool);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnIsCriticalChanging(ref value);
                    // Both bools are boxed for object.Equals, which compares them by value; false
                    // to false is no change.
                    if(!object.Equals(this.Entity.IsCritical, value))
                    {
						// IsCritical is also written by SelectedCriticality, so picking a
						// criticality lookup marks the wrapper dirty only if the flag actually
						// flips.
						this.Entity.IsCritical = value;
						this.AddConditionalIsDirty();
						this.OnIsCriticalChanged();
                    }

					this.RaisePropertyChanged(() => this.IsCritical);
                }
            }
        }

		/// <summary>IsTechnicalCritical - Represents the IsTechnicalCritical property of the entity</summary>
		public bool IsTechnicalCritical
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.IsTechnicalCritical;
                }

                return default(bool);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnIsTechnicalCriticalChanging(ref value);
                    if(!object.Equals(this.Entity.IsTechnicalCritical, value))
                    {
						this.Entity.IsTechnicalCritical = value;
						this.AddConditionalIsDirty();
						this.OnIsTechnicalCriticalChanged();
                    }

					this.RaisePropertyChanged(() => this.IsTechnicalCritical);
                }
            }
        }
		/// <summary>IsOperationalCritical - Represents the IsOperationalCritical property of the entity</summary>
		public bool IsOperationalCritical
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.IsOperationalCritical;
                }

                return default(bool);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnIsOperationalCriticalChanging(ref value);
                    if(!object.Equals(this.Entity.IsOperationalCritical, value))
                    {
						this.Entity.IsOperationalCritical = value;
						this.AddConditionalIsDirty();
						this.OnIsOperationalCriticalChanged();
                    }

					this.RaisePropertyChanged(() => this.IsOperationalCritical);
                }
            }
        }
		/// <summary>IsDeleted - Represents the IsDeleted property of the entity</summary>
		public bool IsDeleted
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.IsDeleted;
                }

                return default(bool);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnIsDeletedChanging(ref value);
                    if(!object.Equals(this.Entity.IsDeleted, value))
                    {
						this.Entity.IsDeleted = value;
						this.AddConditionalIsDirty();
						this.OnIsDeletedChanged();
                    }

					this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
		/// <summary>PartTypeId - Represents the PartTypeId property of the entity</summary>
		public string PartTypeId
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.PartTypeId;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnPartTypeIdChanging(ref value);
                    // PartTypeId is also written by SelectedPartTypeId from the chosen lookup's
                    // AttributeId.
                    if(!object.Equals(this.Entity.PartTypeId, value))
                    {
						this.Entity.PartTypeId = value;
						this.AddConditionalIsDirty();
						this.OnPartTypeIdChanged();
                    }

					this.RaisePropertyChanged(() => this.PartTypeId);
                }
            }
        }

        /// <summary>
        /// Holds the lookup chosen for the unit; the entity stores only the lookup's Identifier,
        /// not the lookup object.
        /// </summary>
        public Lookup SelectedMeasurementUnit
        {
            get
            {
                return this._selectedMeasurementUnit;
            }

            set
            {
                // Set stores the value and raises notification only when it differs from the
                // current field, and returns whether it did; re-selecting an equal lookup skips
                // the copy below.
                if (this.Set(() => this.SelectedMeasurementUnit, ref this._selectedMeasurementUnit, value))
                {
                    // Clearing the selection to null leaves MeasurementUnit holding its previous
                    // code rather than blanking it.
                    if (SelectedMeasurementUnit != null)
                    {
                        // Going through the MeasurementUnit setter rather than Entity directly
                        // applies the hooks, dirty marking and notification; if the Identifier
                        // equals the stored code, nothing is marked dirty.
                        this.MeasurementUnit = SelectedMeasurementUnit.Identifier;
                    }
                }
            }
        }

        public MaintenanceAttributeLookup SelectedPartTypeId
        {
            get
            {
                return this._selectedPartTypeId;
            }

            set
            {
                // Same rule as the unit lookup: the entity is updated only when the selection
                // actually changed.
                if (this.Set(() => this.SelectedPartTypeId, ref this._selectedPartTypeId, value))
                {
                    // A null selection keeps the previously stored PartTypeId.
                    if (SelectedPartTypeId != null)
                    {
                        // The lookup's AttributeId is the code written to the entity, through the
                        // PartTypeId setter.
                        this.PartTypeId = SelectedPartTypeId.AttributeId;
                    }
                }
            }
        }

        /// <summary>
        /// Kept in a wrapper field only, so toggling it never marks the entity dirty.
        /// </summary>
        public bool IsErrorTraingleVisible
        {
            get
            {
                return this._isErrorTraingleVisible;
            }

            set
            {
                this.Set(() => this.IsErrorTraingleVisible, ref this._isErrorTraingleVisible, value);
            }
        }

        /// <summary>
        /// Turns a Yes/No lookup into the entity's IsCritical flag; the lookup object itself is
        /// kept only on the wrapper.
        /// </summary>
        public Lookup SelectedCriticality
        {
            get
            {
                return this._selectedCriticality;
            }

            set
            {
                 if (this.Set(() => this.SelectedCriticality, ref this._selectedCriticality, value))
                {
                    // Unlike the other lookups, a null selection still writes a value, false.
                    // Examples: Description "Yes" gives true; "No", "yes" or "YES" give false,
                    // because string equality here is case-sensitive.
                    this.IsCritical = this.SelectedCriticality != null && this.SelectedCriticality.Description == "Yes";
                }
            }
        }

        /// <summary>
        /// This and the flags below are wrapper-only state; Set raises PropertyChanged only when
        /// the value actually changes.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this._isSelected;
            }

            set
            {
                this.Set(() => this.IsSelected, ref this._isSelected, value);
            }
        }

        /// <summary>
        /// Stored only on the wrapper, separate from the results of the validations built in
        /// OnInitialised.
        /// </summary>
        public bool IsInvalid
        {
            get
            {
                return this._isInvalid;
            }

            set
            {
                this.Set(() => this.IsInvalid, ref this._isInvalid, value);
            }
        }

        /// <summary>
        /// Not derived from the other fields here; whatever sets it must also clear it.
        /// </summary>
        public bool ShowDuplicateAlert
        {
            get
            {
                return this._showDuplicateAlert;
            }

            set
            {
                this.Set(() => this.ShowDuplicateAlert, ref this._showDuplicateAlert, value);
            }
        }

        /// <summary>
        /// Like the other wrapper flags, it is never copied to the entity, so it has no effect on
        /// dirty tracking.
        /// </summary>
        public bool DuplicateInImportedList
        {
            get
            {
                return this._duplicateInImportedList;
            }

            set
            {
                this.Set(() => this.DuplicateInImportedList, ref this._duplicateInImportedList, value);
            }
        }
        #endregion
        #endregion
        #region Constructors (Public)

        /// <summary>
        /// Initializes a new instance of the PMSLibraryPartsConsumablesViewModel class.
        /// </summary>
        /// <param name="entity">PMSLibraryPartsConsumables instance to simple bind to the view model.</param>
        /// <param name="context">INavigationContext instance.</param>
        public PMSLibraryPartsConsumablesViewModel(PMSLibraryPartsConsumables entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the PMSLibraryPartsConsumablesViewModel class.
        /// </summary>
        /// <param name="entity">PMSLibraryPartsConsumables instance to simple bind to the view model.</param>
        /// <param name="context">INavigationContext instance.</param>
        /// <param name="isStartMarkingDirty">Constructor parameter to determine to start marking the entity as dirty when instantiating the view model.</param>
        public PMSLibraryPartsConsumablesViewModel(PMSLibraryPartsConsumables entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has attached the supplied entity; OnCreated is
            // skipped because the entity came from the caller.
            this.OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the PMSLibraryPartsConsumablesViewModel class.
        /// </summary>
        /// <param name="context">INavigationContext instance.</param>
        public PMSLibraryPartsConsumablesViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the PMSLibraryPartsConsumablesViewModel class.
        /// </summary>
        /// <param name="context">INavigationContext instance.</param>
        /// <param name="isStartMarkingDirty">Constructor parameter to determine to start marking the entity as dirty when instantiating the view model.</param>
        public PMSLibraryPartsConsumablesViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PMSLibraryPartsConsumables(), context, true, isStartMarkingDirty, true)
        {
            // On this path the wrapper creates the entity itself and passes true to the base
            // instead of the false used when an entity is supplied; OnCreated runs first, then
            // OnInitialised.
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the PMSLibraryPartsConsumablesViewModel class.
        /// </summary>
        public PMSLibraryPartsConsumablesViewModel()
        {
        }

        #endregion
        #region Overriden Methods
        #endregion
    }
}
