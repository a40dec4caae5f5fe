/*
 * Wraps a linked break-in-passage entity for binding: its string ids and type texts, the component
 * fields and the linked defect work-order detail are properties that write through to the entity,
 * while deletion, association and display flags live only on the view model. Wrapped setters do
 * nothing without an entity, call AddConditionalIsDirty only on a real change, and raise
 * notification on every assignment that reaches an entity. View-model-only properties use the
 * library Set, which notifies only when the value differs and does not call AddConditionalIsDirty.
 * Constructors either wrap a supplied entity or create an empty one, and both paths call
 * OnInitialised after the base constructor.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one linked break in a sea passage. LinkedDefectDetail, BreakInPassageAttributes,
    /// HasDefectLinked and HasComponentLinked are derived from the entity once, in OnInitialised.
    /// They are not recomputed when the wrapped properties change later.
    /// </summary>
    public partial class LinketalteFenBreakInPassageDetailViewModel : BaseEntityWrapper<LinketalteFenBreakInPassageDetail>
    {

        #region Private Parameters
        #endregion Private Parameters

        #region Public Wrapped Properties
        public string SpaId
        {
            // With no entity, reads return null rather than throwing.
            get => Entity == null ? default(string) : Entity.SpaId;
            set
            {
                // Without an entity the value is discarded and no notification is raised, so a
                // binding keeps showing null.
                if (Entity != null)
                {
                    // Strings compare by ordinal value: setting "abc" over "ABC" marks dirty, and
                    // so does setting an empty string over null, because null and empty are not
                    // equal here.
                    if (!Equals(Entity.SpaId, value))
                    {
                        Entity.SpaId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification sits outside the change test, so assigning the current value
                    // still refreshes bindings without marking dirty.
                    RaisePropertyChanged(() => SpaId);
                }
            }
        }

        public string PosId
        {
            get => Entity == null ? default(string) : Entity.PosId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PosId);
                }
            }
        }

        public string VesId
        {
            get => Entity == null ? default(string) : Entity.VesId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string SpbId
        {
            get => Entity == null ? default(string) : Entity.SpbId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpbId, value))
                    {
                        Entity.SpbId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpbId);
                }
            }
        }

        /// <summary>
        /// The type id and the type text in BreakInPassageType are separate entity fields; setting
        /// one leaves the other as it was, so both need assigning when the type changes.
        /// </summary>
        public string BreakInPassageTypeId
        {
            get => Entity == null ? default(string) : Entity.BreakInPassageTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BreakInPassageTypeId, value))
                    {
                        Entity.BreakInPassageTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BreakInPassageTypeId);
                }
            }
        }

        public string BreakInPassageType
        {
            get => Entity == null ? default(string) : Entity.BreakInPassageType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BreakInPassageType, value))
                    {
                        Entity.BreakInPassageType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BreakInPassageType);
                }
            }
        }

        /// <summary>
        /// As with the break type, OffHireTypeId and OffHireType are stored independently and are
        /// not kept in step by these setters.
        /// </summary>
        public string OffHireTypeId
        {
            get => Entity == null ? default(string) : Entity.OffHireTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffHireTypeId, value))
                    {
                        Entity.OffHireTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffHireTypeId);
                }
            }
        }

        public string OffHireType
        {
            get => Entity == null ? default(string) : Entity.OffHireType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffHireType, value))
                    {
                        Entity.OffHireType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffHireType);
                }
            }
        }

        /// <summary>
        /// ActivityTypeId and ActivityType follow the same rule: neither setter touches the other
        /// field.
        /// </summary>
        public string ActivityTypeId
        {
            get => Entity == null ? default(string) : Entity.ActivityTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActivityTypeId, value))
                    {
                        Entity.ActivityTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityTypeId);
                }
            }
        }

        public string ActivityType
        {
            get => Entity == null ? default(string) : Entity.ActivityType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActivityType, value))
                    {
                        Entity.ActivityType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityType);
                }
            }
        }

        /// <summary>
        /// Changing PtrId does not update HasComponentLinked, which is fixed when the view model is
        /// initialised.
        /// </summary>
        public string PtrId
        {
            get => Entity == null ? default(string) : Entity.PtrId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string PgrId
        {
            get => Entity == null ? default(string) : Entity.PgrId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        /// <summary>
        /// ComponentName is its own entity field and is not looked up from PtrId.
        /// </summary>
        public string ComponentName
        {
            get => Entity == null ? default(string) : Entity.ComponentName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        /// <summary>
        /// Replacing this object leaves LinkedDefectDetail and HasDefectLinked as they were built
        /// at initialisation.
        /// </summary>
        public LinkedDefectWorkOrderDetail LinkedDefectWorkOrderDetail
        {
            get => Entity == null ? default(LinkedDefectWorkOrderDetail) : Entity.LinkedDefectWorkOrderDetail;
            set
            {
                if (Entity != null)
                {
                    // This uses the equality the detail type provides; without an override that is
                    // reference identity, so editing fields of the same instance and assigning it
                    // back does not mark dirty.
                    if (!Equals(Entity.LinkedDefectWorkOrderDetail, value))
                    {
                        Entity.LinkedDefectWorkOrderDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedDefectWorkOrderDetail);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Shorthand for the overload below with isStartMarkingDirty set to true.
        /// </summary>
        public LinketalteFenBreakInPassageDetailViewModel(LinketalteFenBreakInPassageDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// A supplied entity is passed with false as the base's third argument; the overload that
        /// creates an empty entity passes true there instead.
        /// </summary>
        public LinketalteFenBreakInPassageDetailViewModel(LinketalteFenBreakInPassageDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            // This runs after the base constructor, so Entity is already in place when the derived
            // state is built.
            OnInitialised();
        }


        /// <summary>
        /// The context-only overloads wrap a newly created entity instead of a supplied one.
        /// </summary>
        public LinketalteFenBreakInPassageDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// A fresh entity is handed to the base, so the wrapped getters read from an empty record
        /// rather than taking their null branches.
        /// </summary>
        public LinketalteFenBreakInPassageDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LinketalteFenBreakInPassageDetail(), context, true, isStartMarkingDirty)
        {
            // OnInitialised runs here too, so whatever it derives comes from an empty record.
            OnInitialised();
        }
        /// <summary>
        /// This constructor skips OnInitialised. Both link flags stay false, and LinkedDefectDetail
        /// and BreakInPassageAttributes stay null.
        /// </summary>
        public LinketalteFenBreakInPassageDetailViewModel()
        {
        }

        #endregion Constructors

        #region Public Properties
        public LinkedDefectWorkOrderDetailViewModel LinkedDefectDetail
        {
            get => _linkedDefectDetail;
            // Set compares with the default equality comparer and raises notification only when
            // the value differs; unlike the wrapped properties, it does not mark the record dirty.
            set => Set(() => LinkedDefectDetail, ref _linkedDefectDetail, value);
        }

        public SpecialisedObservableCollection<POSSeaBreakAttributeData> BreakInPassageAttributes
        {
            get => _breakInPassageAttributes;
            // Only replacing the whole collection raises notification here; adding or removing
            // items does not pass through this setter.
            set => Set(() => BreakInPassageAttributes, ref _breakInPassageAttributes, value);
        }

        /// <summary>
        /// These are plain auto-properties without change notification. Changes made after a view
        /// has bound to them will not show.
        /// </summary>
        public bool ShowLinkTypeTag { get; set; }
        public bool ShowUnlinkButton { get; set; }
        public string TagText { get; set; }
        /// <summary>
        /// This is read-only and is set only by OnInitialised during construction.
        /// </summary>
        public bool HasComponentLinked
        {
            get => _hasComponentLinked;
        }
        /// <summary>
        /// Like HasComponentLinked, this has no setter and raises no notification of its own.
        /// </summary>
        public bool HasDefectLinked
        {
            get => _hasDefectLinked;
        }
        public bool IsDeleted
        {
            get => _isDeleted;
            // IsDeleted is kept on the view model, not on the entity, so flagging a row neither
            // changes the wrapped record nor calls AddConditionalIsDirty.
            set => Set(() => IsDeleted, ref _isDeleted, value);
        }
        public string AssociationTypeId
        {
            get => _associationTypeId;
            // AssociationTypeId likewise lives only on the view model and is not written to the
            // entity.
            set => Set(() => AssociationTypeId, ref _associationTypeId, value);
        }
        public bool IsFinalDelete
        {
            get => _isFinalDelete;
            // The block body does the same as the other Set-based setters: it notifies only on a
            // change.
            set
            {
                Set(() => IsFinalDelete, ref _isFinalDelete, value);
            }
        }

        #endregion Public Properties
        #region Private Methods
        #endregion Private Methods

        #region Public Interface Methods
        public override void Cleanup()
        {
            // Dropping the cached commands releases their delegates, which hold this instance. If
            // the getters are read again after cleanup, they build new commands.
            _navigateToViewNoonReportCommand = null;
            _navigateToViewComponentCommand = null;

            // Base cleanup runs after this class has dropped its own command references.
            base.Cleanup();
        }
        #endregion Public Interface Methods
    }
}
