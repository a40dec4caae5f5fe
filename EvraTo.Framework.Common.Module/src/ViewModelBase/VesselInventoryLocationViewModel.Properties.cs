/*
 * Wraps a VesselInventoryLocation for binding. Its identifiers, comments, location names and
 * project fields read and write through the entity, while lookups, selections, read-only state,
 * ROBAfter and stocktake history live in fields of this model. Choosing a condition copies its id
 * and name onto MlaId and LocationCondition. Choosing a comment category sets IsProjectRequired
 * from a bit flag in the category's Attribute, and turning that requirement off clears the project
 * lookup's selection. Constructors that reach the base with an entity call OnInitialised, and
 * SetValidateComments changes its flag without raising any notification.
 */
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
    public partial class VesselInventoryLocationViewModel : BaseEntityWrapper<VesselInventoryLocation>
    {
        /// <summary>
        /// Each setter does nothing without an entity, and marks the row dirty only on a real
        /// change. It raises PropertyChanged even when the value is unchanged.
        /// </summary>
        public string PilId
        {
            // The null-conditional read gives null while no entity is attached.
            get { return Entity?.PilId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // re-entering the same id does not call AddConditionalIsDirty.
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
        /// <summary>
        /// SelectedCondition also writes this property, so picking a condition goes through this
        /// setter and reaches AddConditionalIsDirty when the id differs.
        /// </summary>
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
        /// <summary>
        /// Written right after MlaId when a condition is chosen. The two setters run one after the
        /// other, so bindings see two separate PropertyChanged events.
        /// </summary>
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
        /// <summary>
        /// Plain entity text. Selecting a comment category does not write it.
        /// </summary>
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

        /// <summary>
        /// Convenience overload that passes true for isStartMarkingDirty.
        /// </summary>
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
            // OnInitialised runs only after the base has taken the caller's entity.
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
            // Initialisation runs against the new, empty entity handed to the base.
            OnInitialised();
        }

        /// <summary>
        /// Runs no initialisation: no validation rules are registered and ROBAfter stays null.
        /// </summary>
        public VesselInventoryLocationViewModel()
        {

        }

        #region Private
        #endregion



        #region Properties

        /// <summary>
        /// This flag is for views only. The entity-backed setters do not check it and still write
        /// when it is true.
        /// </summary>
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
                // Set returns false for the same instance, so reselecting the current item does
                // not rewrite MlaId or LocationCondition.
                if (Set(() => SelectedCondition, ref _selectedCondition, value))
                {
                    // A null selection leaves MlaId and LocationCondition at their previous
                    // values.
                    if (SelectedCondition != null)
                    {
                        // MlaId is written before LocationCondition, and each setter raises its
                        // own PropertyChanged and can reach AddConditionalIsDirty on its own.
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
                // The setter only stores the value, null included, and does not compute the total
                // itself.
                Set(() => ROBAfter, ref _robAfter, value);
            }
        }
        /// <summary>
        /// Held only in this model. Assigning it copies no location onto the entity.
        /// </summary>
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
                // Reselecting the same category instance changes nothing, so IsProjectRequired is
                // recomputed only when a different category is chosen.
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
                        // Also runs when the category is cleared to null. If IsProjectRequired was
                        // true, this flips it to false and so clears the project selection.
                        IsProjectRequired = false;
                    }
                }
            }
        }
        /// <summary>
        /// The setter reacts only to a real change. For example, false over false does not clear
        /// ProjectLookup.
        /// </summary>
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
                        // Changing IsProjectRequired to true leaves the lookup alone. Only a
                        // change to false clears it, and only when a lookup is assigned.
                        ProjectLookup.SelectedItem = null;
                    }
                }
            }
        }
        /// <summary>
        /// May be null, which is why IsProjectRequired checks it before clearing its selection.
        /// </summary>
        public MarineProjectLookupControlViewModel ProjectLookup
        {
            get { return _projectLookup; }
            set
            {
                Set(() => ProjectLookup, ref _projectLookup, value);
            }
        }
        /// <summary>
        /// Raises PropertyChanged like the other flags, unlike SetValidateComments, which writes
        /// its field directly.
        /// </summary>
        public bool ValidateProjectRequired
        {
            get { return _validateProjectRequired; }
            set
            {
                Set(() => ValidateProjectRequired, ref _validateProjectRequired, value);
            }
        }
        #endregion
        /// <summary>
        /// Only sets the flag; the comment rules pick it up the next time validation runs.
        /// </summary>
        public void SetValidateComments(bool validateComments)
        {
            // Direct field write with no PropertyChanged, so bindings are not told of the change.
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
                // Assigning it writes nothing to the entity. Set raises PropertyChanged only when
                // a different instance is given.
                Set(() => LatestStocktakeHistory, ref _latestStocktakeHistory, value);
            }
        }
    }
}
