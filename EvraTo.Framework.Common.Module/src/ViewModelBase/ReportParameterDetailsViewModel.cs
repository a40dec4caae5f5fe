/*
 * Wraps a ReportParameterDetails entity as an editable, validated view-model row for a report
 * parameter editor. Each entity-backed property writes through to the entity only while one is
 * attached. It marks the wrapper dirty only on a real change, and while an entity is attached it
 * raises PropertyChanged even when the value is unchanged. Changes to ParameterName, ControlName
 * and IsDeleted also run hooks: these recompute the required flags, rebuild the parameter-type
 * choices and call back into the owner through delegates supplied to the long constructor. The
 * validation rules read those flags and selections, a deleted row bypasses them, and Cleanup drops
 * the selections, callbacks and lists before handing on to the base class.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts.Custom.Reporting;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Contracts.Crew;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    ///  Representing the report parameter details viewmodel class
    /// </summary>
    /// <seealso cref="BaseEntityWrapper{TEntity}" />
    public partial class ReportParameterDetailsViewModel : BaseEntityWrapper<ReportParameterDetails>
    {
        /// <summary>
        ///  action to raise change
        /// </summary>
        private Action RaiseCustomCommandChanges;

        /// <summary>
        ///  check item name changed
        /// </summary>
        private Action<ReportParameterDetailsViewModel> ItemNameChanged;

        /// <summary>
        ///  is item deleted changed
        /// </summary>
        private Action<ReportParameterDetailsViewModel> ItemIsDeletedChanged;

        /// <summary>
        ///  add parent list
        /// </summary>
        private Action<ReportParameterDetailsViewModel> AddParentList;

        /// <summary>
        ///  matched parameter variable
        /// </summary>
        private bool _isParameterMatchedFromFile;

        /// <summary>
        ///  dependentParametrField
        /// </summary>
        private SpecialisedObservableCollection<string> _dependentParametrFieldList;

        /// <summary>
        ///  selectedControl
        /// </summary>
        private ReportStandardControl _selectedControlName;
        
        /// <summary>
        ///  selectedfetchimplementation
        /// </summary>
        private ReportFetchFilterImplementation _selectedFetchImplementation;
       
        /// <summary>
        ///  selectedParameterType
        /// </summary>
        private ReportParameterTypeDetails _selectedParameterType;
       
        /// <summary>
        ///  selectedfilterimplementation
        /// </summary>
        private ReportFetchFilterImplementation _selectedFilterImplementation;
       
        /// <summary>
        ///  Is fetch imple required
        /// </summary>
        private bool _isFetchImplementationRequired;
       
        /// <summary>
        ///  is parameter type required
        /// </summary>
        private bool _isParameterTypeRequired;
       
        /// <summary>
        ///  is read only
        /// </summary>
        private bool _isReadOnly;

        /// <summary>
        ///  selected parent parameter
        /// </summary>
        private ReportParameterDetails _selectedParentParameter;

        /// <summary>
        ///  parent parameter list
        /// </summary>
        private SpecialisedObservableCollection<ReportParameterDetails> _parentParameterList;

        /// <summary>
        ///  all parameter type list
        /// </summary>
        private List<ReportParameterTypeDetails> _allParameterTypeList;

        /// <summary>
        ///  parameter type list
        /// </summary>
        private SpecialisedObservableCollection<ReportParameterTypeDetails> _parameterTypeList;

        /// <summary>
        ///  selected file parameter
        /// </summary>
        private ReportFileParameters _selectedFileParameter;

        /// <summary>
        ///  sequence
        /// </summary>
        private int? _sequence;

        #region Properties

        /// <summary>
        ///  Parameter Id
        /// </summary>
        public string ParameterId
        {
            get
            {
                // With no entity attached the getter yields null instead of throwing.
                return this.Entity?.ParameterId;
            }

            set
            {
                // With no entity attached the assignment is dropped silently and no change
                // notification is raised.
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.ParameterId, value))
                    {
                        this.Entity.ParameterId = value;
                        // Dirty marking happens only when the stored value differs, so reassigning
                        // the same identifier does not dirty the row.
                        this.AddConditionalIsDirty();
                    }

                    // Raised even when the value was equal, so bindings refresh after every
                    // assignment while an entity is attached.
                    this.RaisePropertyChanged(() => this.ParameterId);
                }
            }
        }

        /// <summary>
        ///  Gets or sets the parameter title.
        /// </summary>
        public string ParameterTitle
        {
            get
            {
                return this.Entity?.ParameterTitle;
            }

            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.ParameterTitle, value))
                    {
                        this.Entity.ParameterTitle = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ParameterTitle);
                }
            }
        }

        /// <summary>
        ///  Gets or sets the parameter name.
        /// </summary>
        public string ParameterName
        {
            get
            {
                return this.Entity?.ParameterName;
            }

            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.ParameterName, value))
                    {
                        this.Entity.ParameterName = value;
                        this.AddConditionalIsDirty();
                        // Runs after the entity holds the new name and before this property's own
                        // notification, so the owner's ItemNameChanged callback already reads the
                        // updated value.
                        this.OnParameterNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.ParameterName);
                }
            }
        }

        /// <summary>
        ///  Gets or sets the parameterreport identifier.
        /// </summary>
        public string ParameterReportId
        {
            get
            {
                return this.Entity?.ParameterReportId;
            }

            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.ParameterReportId, value))
                    {
                        this.Entity.ParameterReportId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ParameterReportId);
                }
            }
        }

        /// <summary>
        ///  Gets or sets the name of the control.
        /// </summary>
        public string ControlName
        {
            get
            {
                return this.Entity?.ControlName;
            }

            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.ControlName, value))
                    {
                        this.Entity.ControlName = value;
                        this.AddConditionalIsDirty();
                        // OnControlNameChanged works from SelectedControlName, not from this
                        // string, so the required flags and type list follow whichever control
                        // object was last selected.
                        this.OnControlNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.ControlName);
                }
            }
        }

        /// <summary>
        ///  Gets or sets the fetch implementation.
        /// </summary>
        public string FetchImplementation
        {
            get
            {
                return this.Entity?.FetchImplementation;
            }

            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.FetchImplementation, value))
                    {
                        this.Entity.FetchImplementation = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FetchImplementation);
                }
            }
        }

        /// <summary>
        ///  Gets or sets the filter implementation.
        /// </summary>
        public string FilterImplementation
        {
            get
            {
                return this.Entity?.FilterImplementation;
            }

            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.FilterImplementation, value))
                    {
                        this.Entity.FilterImplementation = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FilterImplementation);
                }
            }
        }

        /// <summary>
        ///  Gets or sets a value indicating is nullable.
        /// </summary>
        public bool IsNullable
        {
            get
            {
                // Reads as false when no entity is attached, so a detached row is treated as not
                // nullable.
                return this.Entity is not null && this.Entity.IsNullable;
            }

            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.IsNullable, value))
                    {
                        this.Entity.IsNullable = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsNullable);
                }
            }
        }

        /// <summary>
        ///  Gets or sets a value indicating is hidden.
        /// </summary>
        public bool IsHidden
        {
            get
            {
                return this.Entity is not null && this.Entity.IsHidden;
            }

            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.IsHidden, value))
                    {
                        this.Entity.IsHidden = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsHidden);
                }
            }
        }

        /// <summary>
        ///  Gets or sets a value indicating whether this instance is deleted.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                // A detached row reads as not deleted, so Validate falls through to the base rules
                // for it.
                return this.Entity is not null && this.Entity.IsDeleted;
            }

            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                        // Only a real change reaches OnIsDeletedChanged, so assigning the current
                        // value leaves IsReadOnly and the owner's callback untouched.
                        this.OnIsDeletedChanged();
                    }

                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        ///  Gets or sets the default value.
        /// </summary>
        public string DefaultValue
        {
            get
            {
                return this.Entity?.DefaultValue;
            }

            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.DefaultValue, value))
                    {
                        this.Entity.DefaultValue = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DefaultValue);
                }
            }
        }

        /// <summary>
        ///  Gets or sets the sp index.
        /// </summary>
        public int? SPIndex
        {
            get
            {
                // Nullable, so both a detached row and an entity without an index read as null.
                return this.Entity?.SPIndex;
            }

            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.SPIndex, value))
                    {
                        this.Entity.SPIndex = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SPIndex);
                }
            }
        }
        
        /// <summary>
        ///  Gets or sets the reportparametertype identifier.
        /// </summary>
        public string ReportParameterTypeId
        {
            get
            {
                return this.Entity?.ReportParameterTypeId;
            }

            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.ReportParameterTypeId, value))
                    {
                        this.Entity.ReportParameterTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReportParameterTypeId);
                }
            }
        }

        /// <summary>
        ///  Gets or sets a value indicating whether this instance is sp parameter.
        /// </summary>
        public bool IsSPParameter
        {
            get
            {
                return this.Entity is not null && this.Entity.IsSPParameter;
            }

            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.IsSPParameter, value))
                    {
                        this.Entity.IsSPParameter = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsSPParameter);
                }
            }
        }
        
        /// <summary>
        ///  Gets or sets the sequence number.
        /// </summary>
        public int SequenceNumber
        {
            get
            {
                // Falls back to 0 when no entity is attached, unlike the reference-typed
                // properties, which fall back to null.
                return this.Entity is not null ? this.Entity.SequenceNumber : default;
            }

            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.SequenceNumber, value))
                    {
                        this.Entity.SequenceNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SequenceNumber);
                }
            }
        }

        /// <summary>
        ///  Gets or sets the name of the dependent on.
        /// </summary>
        public string DependentOn
        {
            get
            {
                return this.Entity?.DependentOn;
            }

            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.DependentOn, value))
                    {
                        this.Entity.DependentOn = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DependentOn);
                }
            }
        }

        /// <summary>
        ///  Gets or sets the temporary parameter identifier.
        /// </summary>
        public string TempParameterId
        {
            get
            {
                return this.Entity?.TempParameterId;
            }

            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.TempParameterId, value))
                    {
                        // The self-dependency rule in CreateValidationRules compares this value
                        // with the selected parent's ParameterId.
                        this.Entity.TempParameterId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TempParameterId);
                }
            }
        }

        /// <summary>
        ///  Gets or sets the name of the dependent based on property.
        /// </summary>
        public string DependentOnPropertyName
        {
            get
            {
                return this.Entity?.DependentOnPropertyName;
            }

            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.DependentOnPropertyName, value))
                    {
                        // FillDepedantParameterFieldValue also assigns this property, so a name it
                        // clears to null goes through the same dirty marking.
                        this.Entity.DependentOnPropertyName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DependentOnPropertyName);
                }
            }
        }

        /// <summary>
        ///  Gets a value indicating whether this instance is parameter parent.
        /// </summary>
        public bool IsParameterParent
        {
            get
            {
                // Asks the owner through the CheckParametersDependentOnRequested delegate, and
                // with no delegate attached the row never reports itself as a parent. The value is
                // computed on every read and raises no change notification of its own, so bindings
                // see a new answer only when they read it again.
                return this.CheckParametersDependentOnRequested is not null && this.CheckParametersDependentOnRequested.Invoke(this);
            }
        }

        /// <summary>
        ///  check parent parameter requested
        /// </summary>
        public Predicate<ReportParameterDetailsViewModel> CheckParametersDependentOnRequested;

        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportParameterDetailsViewModel"/> class.
        /// </summary>
        /// <param name="context">The context for navigation.</param>
        /// <param name="isStartMarkingDirty">  used to decide if dirty flag is required </param>
        public ReportParameterDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ReportParameterDetails(), context, true, isStartMarkingDirty, true)
        {
            // Starts from a fresh empty ReportParameterDetails and registers the validation rules
            // straight away, so a newly added row is validated from its first edit.
            this.OnInitialised();
        }

        /// <summary>
        /// Called when [initialised].
        /// </summary>
        private void OnInitialised()
        {
            // Registers the seven property rules defined in CreateValidationRules.
            this.CreateValidationRules();
            // Takes a snapshot of SequenceNumber through the property, so a detached entity would
            // yield 0.
            this._sequence = this.SequenceNumber;
        }

        /// <summary>
        ///  On Parameter Name Changed
        /// </summary>
        private void OnParameterNameChanged()
        {
            // The callback is optional; rows built without it raise no name notifications.
            if (this.ItemNameChanged is not null)
            {
                this.ItemNameChanged(this);
            }
        }

        /// <summary>
        ///  On Control Name Changed
        /// </summary>
        private void OnControlNameChanged()
        {
            // The flags are recomputed first, so they read SelectedParameterType as it stood
            // before the type list is rebuilt on the next line.
            this.UpdateRequiredFlags();
            // Rebuilds the type choices for the current SelectedControlName and reselects the type
            // whose identifier matches ReportParameterTypeId.
            this.UpdateParameterTypeList();
            // ControlName changes reuse the ItemNameChanged callback, so the owner hears about
            // both name and control edits through one delegate.
            if (this.ItemNameChanged is not null)
            {
                this.ItemNameChanged(this);
            }
        }

        /// <summary>
        ///  On Is Deleted Changed
        /// </summary>
        private void OnIsDeletedChanged()
        {
            if (this.IsDeleted)
            {
                // A deleted row is locked for editing regardless of what the control requires.
                this.IsReadOnly = true;
            }
            else
            {
                // A restored row becomes read-only exactly when a fetch implementation is
                // required. For example, this happens after a control requiring one was chosen
                // with a type that has no SPIndex; otherwise the row becomes editable.
                this.IsReadOnly = this.IsFetchImplementationRequired;
            }

            // IsReadOnly is updated before the owner is notified, so the callback sees the final
            // lock state.
            if (this.ItemIsDeletedChanged is not null)
            {
                this.ItemIsDeletedChanged(this);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportParameterDetailsViewModel" /> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="raiseCustomCommandChanges">The raise custom command changes.</param>
        /// <param name="context">The context.</param>
        /// <param name="selectedControl">The selected control.</param>
        /// <param name="selectedfetchimplementation">The selectedfetchimplementation.</param>
        /// <param name="selectedfilterimplementation">The selectedfilterimplementation.</param>
        /// <param name="parameterTypeList">The parameter type list.</param>
        /// <param name="itemNameChanged">The item name changed.</param>
        /// <param name="itemIsDeletedChanged">The item is deleted changed.</param>
        /// <param name="addParentList">The add parent list.</param>
        public ReportParameterDetailsViewModel(
            ReportParameterDetails entity,
            Action raiseCustomCommandChanges,
            INavigationContext context,
            ReportStandardControl selectedControl,
            ReportFetchFilterImplementation selectedfetchimplementation,
            ReportFetchFilterImplementation selectedfilterimplementation,
            List<ReportParameterTypeDetails> parameterTypeList,
            Action<ReportParameterDetailsViewModel> itemNameChanged = null,
            Action<ReportParameterDetailsViewModel> itemIsDeletedChanged = null,
            Action<ReportParameterDetailsViewModel> addParentList = null)
            : this(entity, context, false)
        {
            // Chains through the three-argument constructor, which hands the entity to the base
            // class without calling OnInitialised. The type catalogue is kept by reference as the
            // source that UpdateParameterTypeList filters from.
            this._allParameterTypeList = parameterTypeList;
            if (selectedControl is not null)
            {
                // These assignments only store and notify. They do not run UpdateRequiredFlags or
                // UpdateParameterTypeList, which start only from a ControlName change.
                this.SelectedControlName = selectedControl;
            }
            if (selectedfetchimplementation is not null)
            {
                this.SelectedFetchImplementation = selectedfetchimplementation;
            }

            if (selectedfilterimplementation is not null)
            {
                this.SelectedFilterImplementation = selectedfilterimplementation;
            }

            // A new list is created only when none exists yet. An existing ParentParameterList
            // is kept here.
            if (this.ParentParameterList is null)
            {
                this.ParentParameterList = new SpecialisedObservableCollection<ReportParameterDetails>();
            }

            // All owner callbacks are wired only when raiseCustomCommandChanges is supplied.
            // Without it, the name, delete and parent-list delegates passed in are ignored as
            // well.
            if (raiseCustomCommandChanges is not null)
            {
                this.RaiseCustomCommandChanges = raiseCustomCommandChanges;
                this.ItemIsDeletedChanged = itemIsDeletedChanged;
                this.ItemNameChanged = itemNameChanged;
                this.AddParentList = addParentList;
                // Every base CommandsChanged event is forwarded to the owner's refresh action
                // through ReportParameterDetailsViewModel_CommandsChanged.
                this.CommandsChanged += this.ReportParameterDetailsViewModel_CommandsChanged;
                if (this.AddParentList is not null)
                {
                    // Called last, after the other callbacks are stored, so the owner receives a
                    // fully wired row.
                    this.AddParentList(this);
                }
            }

            // Preselects the stored type only when the type list already has entries and the
            // entity names a type. FirstOrDefault leaves the selection null when no identifier
            // matches.
            if (this.ParameterTypeList is not null && this.ParameterTypeList.Any() && !string.IsNullOrWhiteSpace(this.ReportParameterTypeId))
            {
                this.SelectedParameterType = this.ParameterTypeList.FirstOrDefault(x => x.Identifier == this.ReportParameterTypeId);
            }

            // Always starts with an empty field list, replacing any earlier one.
            // FillDepedantParameterFieldValue needs this list to be non-null.
            this.DependentParametrFieldList = new SpecialisedObservableCollection<string>();
        }

        /// <summary>
        /// Updates the parameter type list.
        /// </summary>
        private void UpdateParameterTypeList()
        {
            // With a control selected, the list is rebuilt from _allParameterTypeList; with none,
            // it is emptied and the selection cleared.
            if (this.SelectedControlName is not null)
            {
                if (this.ParameterTypeList is null)
                {
                    // Created lazily on the first rebuild and reused after that.
                    this.ParameterTypeList = new SpecialisedObservableCollection<ReportParameterTypeDetails>();
                }
                if (this.ParameterTypeList.Any())
                {
                    // Existing items are cleaned up and removed before refilling, so the list
                    // holds only the types for the current control.
                    this.ParameterTypeList.CleanupItems();
                    this.ParameterTypeList.ClearList();
                }

                // A null IsFetchImplementationRequired on the control counts as false here.
                if (!this.SelectedControlName.IsFetchImplementationRequired.GetValueOrDefault())
                {
                    // Offers the base types plus the currently stored type, sorted by Description.
                    // Example: a catalogue holds base types described 'Text' and 'Number' and a
                    // non-base 'Vessel' whose identifier equals ReportParameterTypeId; the result
                    // is Number, Text, Vessel. With no stored id, only Number and Text remain.
                    this.ParameterTypeList.AddRange(this._allParameterTypeList.Where(x => x.IsBaseType || (!string.IsNullOrWhiteSpace(this.ReportParameterTypeId) && x.Identifier == this.ReportParameterTypeId)).OrderBy(y => y.Description).ToList());
                }
                else
                {
                    // Controls requiring a fetch implementation offer every type, in catalogue
                    // order and unsorted.
                    this.ParameterTypeList.AddRange(this._allParameterTypeList.ToList());
                }

                // Reselects by identifier, so a stored type missing from the new list leaves
                // SelectedParameterType null.
                this.SelectedParameterType = this.ParameterTypeList.FirstOrDefault(x => x.Identifier == this.ReportParameterTypeId);
            }
            else
            {
                if (this.ParameterTypeList is not null && this.ParameterTypeList.Any())
                {
                    this.ParameterTypeList.CleanupItems();
                    this.ParameterTypeList.ClearList();
                }

                // With no control selected, no type can be chosen.
                this.SelectedParameterType = null;
            }
        }

        /// <summary>
        /// Handles the CommandsChanged event of the ReportParameterDetailsViewModel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void ReportParameterDetailsViewModel_CommandsChanged(object sender, EventArgs e)
        {
            // Only forwards the event. After Cleanup clears RaiseCustomCommandChanges, later
            // events do nothing.
            if (this.RaiseCustomCommandChanges is not null)
            {
                this.RaiseCustomCommandChanges();
            }
        }

        /// <summary>
        /// Creates the validation rules.
        /// </summary>
        public void CreateValidationRules()
        {
            // Each rule returns an error message, or null when valid. The lambdas read the
            // properties when validation runs, so they follow later changes to flags and
            // selections.
            this.AddPropertyValidation(() => this.ParameterTitle, () =>
            {
                return string.IsNullOrWhiteSpace(this.ParameterTitle) ? "Parameter title cannot be blank." : null;
            });

            this.AddPropertyValidation(() => this.ParameterName, () =>
            {
                return string.IsNullOrWhiteSpace(this.ParameterName) ? "Parameter name cannot be blank." : null;
            });

            this.AddPropertyValidation(() => this.ControlName, () =>
            {
                return string.IsNullOrWhiteSpace(this.ControlName) ? "Control name cannot be blank." : null;
            });

            this.AddPropertyValidation(() => this.FetchImplementation, () =>
            {
                // Checked only while IsFetchImplementationRequired is true; otherwise any value,
                // including blank, passes.
                return this.IsFetchImplementationRequired ? string.IsNullOrWhiteSpace(this.FetchImplementation) ? "Fetch implementation must be selected." : null : null;
            });

            this.AddPropertyValidation(() => this.ReportParameterTypeId, () =>
            {
                // Tested against SelectedParameterType rather than the id string. A stored id with
                // no matching type in the current list still fails while a type is required.
                return this.IsParameterTypeRequired && this.SelectedParameterType is null ? "Parameter type cannot be blank." : null;
            });

            this.AddPropertyValidation(() => this.SelectedParentParameter, () =>
            {
                // Compares this row's TempParameterId with the chosen parent's ParameterId; with
                // no parent selected, the rule passes.
                return this.SelectedParentParameter is null ? null : this.TempParameterId == this.SelectedParentParameter.ParameterId ? "Parameter cannot be dependent on itself" : null;
            });

            this.AddPropertyValidation(() => this.DependentOnPropertyName, () =>
            {
                // The property name becomes mandatory only once a parent parameter is selected.
                return this.SelectedParentParameter is not null && string.IsNullOrWhiteSpace(this.DependentOnPropertyName) ? "Dependent on property cannot be blank." : null;
            });
        }

        /// <summary>
        /// Updates the required flags.
        /// </summary>
        private void UpdateRequiredFlags()
        {
            // Both flags follow the selected control, and with no control both are false.
            this.IsParameterTypeRequired = this.SelectedControlName is not null ? this.SelectedControlName.IsFetchImplementationRequired.GetValueOrDefault() : false;
            // Example: a control requiring a fetch implementation, with a selected type whose
            // SPIndex is 2, gives IsParameterTypeRequired true and IsFetchImplementationRequired
            // false. The same control with a type lacking an SPIndex makes both true.
            this.IsFetchImplementationRequired = this.SelectedControlName is not null ? this.SelectedControlName.IsFetchImplementationRequired.GetValueOrDefault() && this.SelectedParameterType is not null && !this.SelectedParameterType.SPIndex.HasValue : false;
        }
        
        /// <summary>
        ///  fill depedant parameter field value
        /// </summary>
        /// <param name="controlName">control name</param>
        public void FillDepedantParameterFieldValue(string controlName)
        {
            // Starts from an empty list on every call. The list must exist, as created by the long
            // constructor and not yet removed by Cleanup.
            this.DependentParametrFieldList.CleanupItems();
            this.DependentParametrFieldList.ClearList();
            // Names match case-insensitively, and the simple value controls expose only
            // Identifier.
            if ("CurrentUser".Equals(controlName, StringComparison.OrdinalIgnoreCase) ||
                "CurrentUserName".Equals(controlName, StringComparison.OrdinalIgnoreCase) ||
                "CurrentDate".Equals(controlName, StringComparison.OrdinalIgnoreCase) ||
                "DateTimePicker".Equals(controlName, StringComparison.OrdinalIgnoreCase) ||
                "DateTimePicker".Equals(controlName, StringComparison.OrdinalIgnoreCase) ||
                "DatePicker".Equals(controlName, StringComparison.OrdinalIgnoreCase) ||
                "TimePicker".Equals(controlName, StringComparison.OrdinalIgnoreCase) ||
                "StartMonthAndYearPicker".Equals(controlName, StringComparison.OrdinalIgnoreCase) ||
                "EndMonthAndYearPicker".Equals(controlName, StringComparison.OrdinalIgnoreCase) ||
                "Checkbox".Equals(controlName, StringComparison.OrdinalIgnoreCase) ||
                "TextBox".Equals(controlName, StringComparison.OrdinalIgnoreCase) ||
                "ReadOnlyTextBox".Equals(controlName, StringComparison.OrdinalIgnoreCase) ||
                "NumericBox".Equals(controlName, StringComparison.OrdinalIgnoreCase))
            {
                this.DependentParametrFieldList.Add("Identifier");
            }
            else if ("DropDown".Equals(controlName, StringComparison.OrdinalIgnoreCase) ||
                     "GeneralParameterValueSingleSelect".Equals(controlName, StringComparison.OrdinalIgnoreCase))
            {
                // Lookup-style controls expose the public settable property names of the response
                // type mapped to their control name.
                this.DependentParametrFieldList.AddRange(this.GetPropertiesNameByType(typeof(GeneralParameterValueResponse)));
            }
            else if ("VesselSearch".Equals(controlName, StringComparison.OrdinalIgnoreCase) ||
                     "VesselSearchPassingAsName".Equals(controlName, StringComparison.OrdinalIgnoreCase) ||
                     "InManagementVesselLookup".Equals(controlName, StringComparison.OrdinalIgnoreCase) ||
                     "CrewUserVesselLookup".Equals(controlName, StringComparison.OrdinalIgnoreCase) ||
                     "CrewUserVesselLookupPassingAsName".Equals(controlName, StringComparison.OrdinalIgnoreCase))
            {
                // All five vessel lookup variants share the VesselDetails property names.
                this.DependentParametrFieldList.AddRange(this.GetPropertiesNameByType(typeof(VesselDetails)));
            }
            else if ("GeneralParameterValueCrewSelect".Equals(controlName, StringComparison.OrdinalIgnoreCase))
            {
                this.DependentParametrFieldList.AddRange(this.GetPropertiesNameByType(typeof(CrewSearchResult)));
            }
            else if ("PortLookup".Equals(controlName, StringComparison.OrdinalIgnoreCase))
            {
                this.DependentParametrFieldList.AddRange(this.GetPropertiesNameByType(typeof(PortDetail)));
            }
            else if ("RankLookup".Equals(controlName, StringComparison.OrdinalIgnoreCase))
            {
                this.DependentParametrFieldList.AddRange(this.GetPropertiesNameByType(typeof(SearchCrewRankResponse)));
            }
            else if ("CurrentUserFleetLookup".Equals(controlName, StringComparison.OrdinalIgnoreCase))
            {
                this.DependentParametrFieldList.AddRange(this.GetPropertiesNameByType(typeof(Lookup)));
            }
            else if ("CompanyLookup".Equals(controlName, StringComparison.OrdinalIgnoreCase))
            {
                this.DependentParametrFieldList.AddRange(this.GetPropertiesNameByType(typeof(CompanySearchResponse)));
            }
            else if ("FleetTreeControl".Equals(controlName, StringComparison.OrdinalIgnoreCase))
            {
                this.DependentParametrFieldList.AddRange(this.GetPropertiesNameByType(typeof(UserMenuItem)));
            }

            // An unrecognised or null control name leaves the list empty. A previously chosen
            // property name survives only if it is still offered; otherwise it is set to null
            // through the property setter, which marks the row dirty.
            if (!string.IsNullOrWhiteSpace(this.DependentOnPropertyName))
            {
                // FirstOrDefault returns the same string when present and null when absent.
                // Example: switching from a vessel lookup to TextBox keeps 'Identifier' but clears
                // any other chosen name.
                this.DependentOnPropertyName = this.DependentParametrFieldList is not null && this.DependentParametrFieldList.Any() ? this.DependentParametrFieldList.FirstOrDefault(x => x == this.DependentOnPropertyName) : null;
            }
        }

        /// <summary>
        ///  get properties name by type
        /// </summary>
        /// <param name="objectType">object type</param>
        /// <returns>return properties name</returns>
        private List<string> GetPropertiesNameByType(Type objectType)
        {
            List<string> result = new List<string>();
            // Type.GetProperties() returns the public instance and static properties, inherited
            // ones included.
            IList<PropertyInfo> props = new List<PropertyInfo>(objectType.GetProperties());

            foreach (PropertyInfo prop in props)
            {
                // Keeps only properties whose setter is public. GetSetMethod(true) also returns
                // non-public setters, and IsPublic then rejects those.
                if (prop.MemberType == MemberTypes.Property && prop.GetSetMethod(true).IsPublic)
                {
                    result.Add(prop.Name);
                }
            }

            // Names come back in reflection order, which .NET does not guarantee to be declaration
            // order.
            return result;
        }

        /// <summary>
        ///  Gets a value indicating whether this instance is valid.        
        /// </summary>
        public override bool Validate()
        {
            // A row marked deleted always counts as valid, so its rule errors no longer block the
            // owner; otherwise the base class evaluates the registered rules.
            return this.IsDeleted || base.Validate();
        }

        /// <summary>
        ///  Cleanup Objects
        /// </summary>
        public override void Cleanup()
        {
            // Selections are cleared through their setters, which raise PropertyChanged. The
            // control on the next line is cleared through its field, without notification.
            this.SelectedParameterType = null;
            this._selectedControlName = null;
            this.SelectedFetchImplementation = null;
            this.SelectedFilterImplementation = null;
            // Dropping the owner callbacks stops this row from calling back into the owner after
            // cleanup.
            this.RaiseCustomCommandChanges = null;
            this.SelectedParentParameter = null;
            this.SelectedParentParameter = null;
            this.SelectedFileParameter = null;
            this.ItemNameChanged = null;
            this.ItemIsDeletedChanged = null;
            this.AddParentList = null;
            if (this.ParentParameterList is not null)
            {
                // The list's own Cleanup runs before the reference is dropped.
                this.ParentParameterList.Cleanup();
                this.ParentParameterList = null;
            }

            if (this.DependentParametrFieldList is not null)
            {
                this.DependentParametrFieldList.Cleanup();
            }

            this.DependentParametrFieldList = null;
            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }

        /// <summary>
        /// Field names that a dependent row can bind to, rebuilt by
        /// FillDepedantParameterFieldValue.
        /// </summary>
        public SpecialisedObservableCollection<string> DependentParametrFieldList
        {
            get { return _dependentParametrFieldList; }
            set
            {
                _dependentParametrFieldList = value;
                RaisePropertyChanged(() => DependentParametrFieldList);
            }
        }

        /// <summary>
        /// Setting this only stores and notifies. The flags and type list are recomputed only
        /// through a ControlName change.
        /// </summary>
        public ReportStandardControl SelectedControlName
        {
            get { return _selectedControlName; }
            set
            {
                _selectedControlName = value;
                RaisePropertyChanged(() => SelectedControlName);
            }
        }

        public ReportFetchFilterImplementation SelectedFetchImplementation
        {
            get { return _selectedFetchImplementation; }
            set
            {
                _selectedFetchImplementation = value;
                RaisePropertyChanged(() => SelectedFetchImplementation);
            }
        }

        /// <summary>
        /// Read by UpdateRequiredFlags and by the parameter-type validation rule; this setter does
        /// not rerun either of them.
        /// </summary>
        public ReportParameterTypeDetails SelectedParameterType
        {
            get { return _selectedParameterType; }
            set
            {
                _selectedParameterType = value;
                RaisePropertyChanged(() => SelectedParameterType);
            }
        }

        public ReportFetchFilterImplementation SelectedFilterImplementation
        {
            get { return _selectedFilterImplementation; }
            set
            {
                _selectedFilterImplementation = value;
                RaisePropertyChanged(() => SelectedFilterImplementation);
            }
        }

        /// <summary>
        /// Set by UpdateRequiredFlags and read by the fetch validation rule and by
        /// OnIsDeletedChanged.
        /// </summary>
        public bool IsFetchImplementationRequired
        {
            get { return _isFetchImplementationRequired; }
            set
            {
                _isFetchImplementationRequired = value;
                RaisePropertyChanged(() => IsFetchImplementationRequired);
            }
        }

        public bool IsParameterTypeRequired
        {
            get { return _isParameterTypeRequired; }
            set
            {
                _isParameterTypeRequired = value;
                RaisePropertyChanged(() => IsParameterTypeRequired);
            }
        }

        /// <summary>
        /// Set by OnIsDeletedChanged to lock a deleted row, or a restored one that needs a fetch
        /// implementation.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                RaisePropertyChanged(() => IsReadOnly);
            }
        }

        /// <summary>
        /// Gets or sets whether the parameter was found in the report file.
        /// </summary>
        public bool IsParameterMatchedFromFile
        {
            get { return _isParameterMatchedFromFile; }
            set
            {
                _isParameterMatchedFromFile = value;
                RaisePropertyChanged(() => IsParameterMatchedFromFile);
            }
        }

        /// <summary>
        /// Read by the self-dependency and dependent-property validation rules.
        /// </summary>
        public ReportParameterDetails SelectedParentParameter
        {
            get { return _selectedParentParameter; }
            set
            {
                _selectedParentParameter = value;
                RaisePropertyChanged(() => SelectedParentParameter);
            }
        }

        /// <summary>
        /// Created empty by the long constructor when absent; Cleanup cleans it and then nulls it.
        /// </summary>
        public SpecialisedObservableCollection<ReportParameterDetails> ParentParameterList
        {
            get { return _parentParameterList; }
            set
            {
                _parentParameterList = value;
                RaisePropertyChanged(() => ParentParameterList);
            }
        }

        /// <summary>
        /// Rebuilt in place by UpdateParameterTypeList and assigned here only when it is first
        /// created.
        /// </summary>
        public SpecialisedObservableCollection<ReportParameterTypeDetails> ParameterTypeList
        {
            get { return _parameterTypeList; }
            set
            {
                _parameterTypeList = value;
                RaisePropertyChanged(() => ParameterTypeList);
            }
        }

        public ReportFileParameters SelectedFileParameter
        {
            get { return _selectedFileParameter; }
            set
            {
                _selectedFileParameter = value;
                RaisePropertyChanged(() => SelectedFileParameter);
            }
        }

        /// <summary>
        /// Hands the entity to the base class with false as the third argument and does nothing
        /// else. This constructor registers no validation rules itself, since OnInitialised is not
        /// called; the long constructor chains through here.
        /// </summary>
        public ReportParameterDetailsViewModel(ReportParameterDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
