using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase.VesselPMS;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one storage location's stock for an inventory item: the current quantity, an
    /// adjustment with its reason and comment, the resulting stock, and an optional project.
    /// </summary>
    public class VesselInventoryLocationViewModel : BaseEntityWrapper<VesselInventoryLocation>
    {

        bool _validateQuantity;
        bool _validateComments;
        private bool _isReadOnly;
        private MaintenanceAttributeLookupViewModel _selectedCondition;
        private int? _robAfter;
        private LocationLookupControlViewModel _locationLookup;
        private ReasonCodeResponse _selectedCommentCategory;
        private bool _isProjectRequired;
        private MarineProjectLookupControlViewModel _projectLookup;
        private InventoryStockVerificationHistoryResponseViewModel _latestStocktakeHistory;
        /// <summary>
        /// Each setter does nothing without an entity, and marks the row dirty only on a real
        /// change. It raises PropertyChanged even when the value is unchanged.
        /// </summary>
        public string PilId
        {
            get { return Entity?.PilId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PilId, value))
                    {
                        Entity.PilId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PilId);
                }
            }
        }
        public string PltId
        {
            get { return Entity?.PltId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PltId, value))
                    {
                        Entity.PltId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PltId);
                }
            }
        }
        public string VivId
        {
            get { return Entity?.VivId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VivId);
                }
            }
        }
        public int? Quantity
        {
            get { return Entity?.Quantity; }
            set
            {
                if (Entity != null)
                {
                    // Only a real change recomputes ROBAfter; setting an equal value leaves it
                    // untouched.
                    if (!object.Equals(Entity.Quantity, value))
                    {
                        Entity.Quantity = value;
                        AddConditionalIsDirty();
                        OnQuantityChanged();
                    }
                    RaisePropertyChanged(() => Quantity);
                }
            }
        }
        public string MlaId
        {
            get { return Entity?.MlaId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaId, value))
                    {
                        Entity.MlaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaId);
                }
            }
        }
        public int? AdjustROB
        {
            get { return Entity?.AdjustROB; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AdjustROB, value))
                    {
                        Entity.AdjustROB = value;
                        AddConditionalIsDirty();
                        OnAdjustROBChanged();
                    }
                    RaisePropertyChanged(() => AdjustROB);
                }
            }
        }
        public string AdjustComment
        {
            get { return Entity?.AdjustComment; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AdjustComment, value))
                    {
                        Entity.AdjustComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AdjustComment);
                }
            }
        }
        public bool? Deleted
        {
            get { return Entity?.Deleted; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Deleted, value))
                    {
                        Entity.Deleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Deleted);
                }
            }
        }
        public string LocationName
        {
            get { return Entity?.LocationName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LocationName, value))
                    {
                        Entity.LocationName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocationName);
                }
            }
        }
        public string LocationCondition
        {
            get { return Entity?.LocationCondition; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LocationCondition, value))
                    {
                        Entity.LocationCondition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocationCondition);
                }
            }
        }
        public string MlaIdComment
        {
            get { return Entity?.MlaIdComment; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdComment, value))
                    {
                        Entity.MlaIdComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdComment);
                }
            }
        }
        public string CommentType
        {
            get { return Entity?.CommentType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CommentType, value))
                    {
                        Entity.CommentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CommentType);
                }
            }
        }
        public string AppId
        {
            get { return Entity?.AppId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppId, value))
                    {
                        Entity.AppId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppId);
                }
            }
        }

        public string LocationHierarchy
        {
            get { return Entity?.LocationHierarchy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LocationHierarchy, value))
                    {
                        Entity.LocationHierarchy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocationHierarchy);
                }
            }
        }

        public string PrjId
        {
            get { return Entity?.PrjId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PrjId, value))
                    {
                        Entity.PrjId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrjId);
                }
            }
        }
        public string PrjDescription
        {
            get { return Entity?.PrjDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PrjDescription, value))
                    {
                        Entity.PrjDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrjDescription);
                }
            }
        }

        public VesselInventoryLocationViewModel(VesselInventoryLocation entity, INavigationContext context) : this(entity, context, true)
        {

        }
        /// <summary>
        /// Defaults to true, so the project rule applies unless it is switched off.
        /// </summary>
        bool _validateProjectRequired = true;
        public VesselInventoryLocationViewModel(VesselInventoryLocation entity, INavigationContext context, bool isStartMarkingDirty)
       : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Contructor used when add a new entity
        /// </summary>        
        public VesselInventoryLocationViewModel(INavigationContext context) : this(context, true)
        {
        }
        /// <summary>
        /// Constructor used to add new entity
        /// </summary>
        /// <param name="context"></param>
        public VesselInventoryLocationViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselInventoryLocation(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Runs no initialisation: no validation rules are registered and ROBAfter stays null.
        /// </summary>
        public VesselInventoryLocationViewModel()
        {

        }

        #region Private
        private void OnInitialised()
        {
            // Convert.ToInt32 turns a null int? into 0, so a missing quantity or adjustment counts
            // as zero. Example: Quantity 10 and AdjustROB -3 give 7; Quantity null and AdjustROB 5
            // give 5.
            ROBAfter = Convert.ToInt32(Quantity) + Convert.ToInt32(AdjustROB);

            CreateValidations();
        }
        private void OnQuantityChanged()
        {
            // A Quantity change only refreshes the total; it does not trigger validation here.
            ROBAfter = Convert.ToInt32(Quantity) + Convert.ToInt32(AdjustROB);
        }
        private void OnAdjustROBChanged()
        {
            ROBAfter = Convert.ToInt32(Quantity) + Convert.ToInt32(AdjustROB);
            // Validation runs after the new total is stored, because the adjustment, reason and
            // comment rules all depend on AdjustROB.
            Validate();
        }
        #endregion



        #region Properties

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                Set(() => IsReadOnly, ref _isReadOnly, value);
            }
        }

        public MaintenanceAttributeLookupViewModel SelectedCondition
        {
            get { return _selectedCondition; }
            set
            {
                if (Set(() => SelectedCondition, ref _selectedCondition, value))
                {
                    // A null selection leaves MlaId and LocationCondition at their previous
                    // values.
                    if (SelectedCondition != null)
                    {
                        MlaId = SelectedCondition.AttributeId;
                        LocationCondition = SelectedCondition.AttributeName;
                    }
                }
            }
        }
        /// <summary>
        /// Derived total of Quantity and AdjustROB. It is held only in this model and is never
        /// written to the entity.
        /// </summary>
        public int? ROBAfter
        {
            get { return _robAfter; }
            set
            {
                Set(() => ROBAfter, ref _robAfter, value);
            }
        }
        public LocationLookupControlViewModel LocationLookup
        {
            get { return _locationLookup; }
            set
            {
                Set(() => LocationLookup, ref _locationLookup, value);
            }
        }
        public ReasonCodeResponse SelectedCommentCategory
        {
            get
            {
                return _selectedCommentCategory;
            }
            set
            {
                if (Set(() => SelectedCommentCategory, ref _selectedCommentCategory, value))
                {
                    // A missing category, a null Attribute, or an Attribute of zero or less always
                    // means no project is required.
                    if (SelectedCommentCategory != null && SelectedCommentCategory.Attribute.HasValue && SelectedCommentCategory.Attribute.HasValue && SelectedCommentCategory.Attribute.Value > 0)
                    {
                        // Bit-flag test: OR-ing the flag into Attribute leaves it unchanged only
                        // when every flag bit is already set. With Attribute 5 and a flag of 4,
                        // 5|4 is 5, so a project is required. With Attribute 3, 3|4 is 7, so it is
                        // not.
                        IsProjectRequired = (SelectedCommentCategory.Attribute.Value
                            == (SelectedCommentCategory.Attribute.Value | Convert.ToInt64(EnumsHelper.GetKeyValue<InventoryReasonAttribute>(InventoryReasonAttribute.AssetManagementProjectRequired))));

                    }
                    else
                    {
                        IsProjectRequired = false;
                    }
                }
            }
        }
        public bool IsProjectRequired
        {
            get
            {
                return _isProjectRequired;
            }
            set
            {
                if (Set(() => IsProjectRequired, ref _isProjectRequired, value))
                {
                    // Turning the requirement off clears the selected project, so a project chosen
                    // under an earlier reason is not kept.
                    if (ProjectLookup != null && !IsProjectRequired)
                    {
                        ProjectLookup.SelectedItem = null;
                    }
                }
            }
        }
        public MarineProjectLookupControlViewModel ProjectLookup
        {
            get { return _projectLookup; }
            set
            {
                Set(() => ProjectLookup, ref _projectLookup, value);
            }
        }
        public bool ValidateProjectRequired
        {
            get { return _validateProjectRequired; }
            set
            {
                Set(() => ValidateProjectRequired, ref _validateProjectRequired, value);
            }
        }
        /// <summary>
        /// Only set to fetch data for UPDATION.
        /// </summary>
        /// <param name="vesselId"></param>
        public VesselInventoryLocationViewModel(VesselInventoryLocation entity, INavigationContext context, string vesselId, MaintenanceAttributeLookupViewModel selectedCondition, bool validateQuantity = false) :
            this(entity, context, false)
        {

            SelectedCondition = selectedCondition;
            // This is assigned after the chained constructor has registered the rules. It still
            // takes effect because the rule lambdas read the field each time validation runs.
            _validateQuantity = validateQuantity;
            if (!_validateQuantity)
            {
                // Writes the entity field directly, so no dirty mark, no PropertyChanged and no
                // ROBAfter update happen. ROBAfter already counted a null Quantity as 0, so the
                // total does not change.
                Entity.Quantity = Entity.Quantity ?? 0;
            }
            LocationLookup = new LocationLookupControlViewModel(this.NavigationContext, vesselId, selectedItem =>
            {
                // A cleared selection, or one without an entity, writes empty strings, so the
                // location rule then reports a blank location.
                PltId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Identifier : string.Empty;
                LocationName = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Description : string.Empty;
                LocationHierarchy = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.LongDescription : string.Empty;
            });

            if(_projectLookup == null)
            {
                // Assigned through the field, so no PropertyChanged is raised for ProjectLookup
                // during construction.
                _projectLookup = new MarineProjectLookupControlViewModel(this.NavigationContext, ProjectLookup_SelectedItemChanged, vesselId);

            }
            // A record that already has a PilId opens read-only.
            if (!string.IsNullOrWhiteSpace(PilId))
            {
                IsReadOnly = true;
            }
            // Keep this call last. The chained constructor passed false for isStartMarkingDirty,
            // so every assignment above happens before it.
            SetStartMarkDirty();
        }

        private void ProjectLookup_SelectedItemChanged(ProjectLookupSearchResponseViewModel selectedItem)
        {
            PrjId = selectedItem?.ProjectId;
            PrjDescription = selectedItem?.Description;
        }


        private void CreateValidations()
        {

            var locationPropertyName = PropertyName<VesselInventoryLocationViewModel>(x => x.LocationName);
            // The location rule is added only when no rule is registered yet under that property
            // name, so an existing one is kept. The other rules are added unconditionally.
            if (!ValidationRules.ContainsKey(locationPropertyName))
            {
                AddPropertyValidation(() => LocationName, () => { return string.IsNullOrWhiteSpace(LocationName) ? "Location cannot be blank." : string.Empty; });
            }
                AddPropertyValidation(() => AdjustROB, () => { return ValidateAdjustStock(); });
            // Current stock is checked only for rows without a PilId; rows that have one always
            // pass.
            AddPropertyValidation(() => Quantity, () => { return string.IsNullOrWhiteSpace(PilId) ? ValidateQuantity() : string.Empty; });
            // Reason and comment are required only after SetValidateComments(true), and only while
            // an adjustment is entered, including an adjustment of 0.
            AddPropertyValidation(() => MlaIdComment, () => { return _validateComments && AdjustROB.HasValue && string.IsNullOrWhiteSpace(MlaIdComment) ? "Please select reason for adjustment." : string.Empty; });
            AddPropertyValidation(() => AdjustComment, () => { return _validateComments && AdjustROB.HasValue && string.IsNullOrWhiteSpace(AdjustComment) ? "Please enter comments." : string.Empty; });
           // A project is demanded only while ValidateProjectRequired is on, the chosen reason
           // carries the project flag, and no project id is filled in.
           AddPropertyValidation(() => PrjId, () => { return _validateProjectRequired && IsProjectRequired && string.IsNullOrWhiteSpace(PrjId) ? "Please select project." : string.Empty; });
        }

        private string ValidateQuantity()
        {
            // A null quantity always fails. Zero or negative values fail only when
            // _validateQuantity is set; otherwise they pass.
            if (Quantity == null)
            {
                return "Current Stock cannot be blank.";
            }
            else if (_validateQuantity && Quantity != null && Quantity <= 0)
            {
                return "Current Stock should be greater than zero.";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the bare member name, e.g. "LocationName". Value-type members such as Quantity
        /// arrive wrapped in a Convert to object, so the unary operand is unwrapped; any other
        /// expression shape throws.
        /// </summary>
        public static string PropertyName<T>(Expression<Func<T, object>> expression)
        {
            var memberExpression = expression.Body as MemberExpression;
            if (memberExpression == null)
            {
                memberExpression = ((UnaryExpression)expression.Body).Operand as MemberExpression;
            }
            return memberExpression.Member.Name;
        }

        private string ValidateAdjustStock()
        {
            // Only an adjustment of exactly 0 is rejected here, and only when _validateQuantity is
            // set. Negative adjustments go on to the total check.
            if (_validateQuantity && AdjustROB != null && AdjustROB == 0)
            {
                return "Adjust stock should be greater than zero.";
            }
            else if (Convert.ToInt32(AdjustROB) + Convert.ToInt32(Quantity) < 0)
            {
                return "New Stock value cannot be negative.";
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion
        /// <summary>
        /// Only sets the flag; the comment rules pick it up the next time validation runs.
        /// </summary>
        public void SetValidateComments(bool validateComments)
        {
            _validateComments = validateComments;
        }
        public InventoryStockVerificationHistoryResponseViewModel LatestStocktakeHistory
        {
            get
            {
                return _latestStocktakeHistory;
            }
            set
            {
                Set(() => LatestStocktakeHistory, ref _latestStocktakeHistory, value);
            }
        }


        public override void Cleanup()
        {
            if (ProjectLookup != null)
            {
                // The project lookup is cleaned up and released before the base cleanup runs.
                ProjectLookup.Cleanup();
                ProjectLookup = null;
            }
            base.Cleanup();
        }
    }
}
