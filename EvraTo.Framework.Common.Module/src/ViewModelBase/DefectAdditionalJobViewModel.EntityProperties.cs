/*
 * Adapts a defect additional-job entity for a selectable list. Fourteen properties read from the
 * wrapped Entity and write back into it, while three Boolean selection flags live on the view
 * model alone. Entity-backed setters compare values and call AddConditionalIsDirty only on a real
 * change. They raise PropertyChanged whenever an entity is present. IsChecked and
 * IsAdditionalJobChecked also broadcast their new value through the default MvvmLight Messenger
 * under separate string tokens, and only when the value actually changes. Any recipient registered
 * for a bool with the matching token receives it.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Using Directives

    using GalaSoft.MvvmLight.Messaging;
    using System;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;

    using EvraTo.Framework.Resource;
    using EvraTo.Framework.Common.ViewModel.Data;

    using EvraTo.DataServices.Shared.Enumerations;

    using GalaSoft.MvvmLight.Command;

    using EvraTo.Framework.Common.Model.Marine.VesselDetails;
    using Ctm = EvraTo.Contracts.Custom.DefectManager;
    #endregion

    #region DefectAdditionalJobViewModel's Region

    public partial class DefectAdditionalJobViewModel : BaseEntityWrapper<Ctm.DefectAdditionalJob>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the is already mapped.
        /// </summary>
        /// <value>IsAlreadyMapped.</value>
        public Boolean IsAlreadyMapped
        {
            // Stored in a view-model field, not in Entity, so it never marks the wrapper dirty.
            get { return _isAlreadyMapped; }

            set
            {
                // Set raises PropertyChanged only when the value differs; unlike IsChecked, this
                // flag sends no message.
                Set(() => IsAlreadyMapped, ref _isAlreadyMapped, value);
            }

        }

        /// <summary>
        /// Gets or sets the is checked.
        /// </summary>
        /// <value>IsChecked.</value>
        public Boolean IsChecked
        {
            get => _isChecked;
            set
            {
                // Set returns true only when the stored value changed, so re-checking an already
                // checked row sends nothing.
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    // Broadcasts the new bool to recipients registered with the "IsJobMapped"
                    // token. The send happens after Set has stored the field and raised
                    // PropertyChanged, so a handler that reads IsChecked sees the new value.
                    Messenger.Default.Send(IsChecked, "IsJobMapped");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether additional job checked.
        /// </summary>
        /// <value>The is additional job checked.</value>
        public Boolean IsAdditionalJobChecked
        {
            get => _isAdditionalJobChecked;
            set
            {
                // Same change guard as IsChecked: going from false to true sends once, and
                // assigning true again sends nothing.
                if (Set(() => IsAdditionalJobChecked, ref _isAdditionalJobChecked, value))
                {
                    // Uses its own token, so recipients registered for "IsJobMapped" do not
                    // receive this message even though both carry a bool.
                    Messenger.Default.Send(IsAdditionalJobChecked, "AdditionalJobSelection");
                }
            }
        }
        /// <summary>
        /// Gets or sets the dwr id.
        /// </summary>
        /// <value>DwrId.</value>
        public String DwrId
        {
            // Returns null instead of throwing when no entity is wrapped.
            get { return Entity?.DwrId; }

            set
            {
                // An assignment made while no entity is attached is discarded, and no notification
                // is raised.
                if (Entity != null)
                {
                    // Strings compare by value: null over null is equal and skips the dirty call,
                    // while null over an empty string is a change.
                    if (!Object.Equals(Entity.DwrId, value))
                    {
                        Entity.DwrId = value;

                        AddConditionalIsDirty();
                    }

                    // Raised for every assignment while an entity exists, including ones that left
                    // the value unchanged.
                    RaisePropertyChanged(() => DwrId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the dwo id.
        /// </summary>
        /// <value>DwoId.</value>
        public String DwoId
        {
            get { return Entity?.DwoId; }

            set
            {
                if (Entity != null)
                {
                    // DwoId has no Changing or Changed hooks here, so the caller's value is
                    // compared and stored exactly as given.
                    if (!Object.Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DwoId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the pwo id.
        /// </summary>
        /// <value>PwoId.</value>
        public String PwoId
        {
            get { return Entity?.PwoId; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PwoId);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is deleted.
        /// </summary>
        /// <value>IsDeleted.</value>
        public Boolean IsDeleted
        {
            // With no entity this reads as false.
            get { return Entity?.IsDeleted ?? false; }

            set
            {
                if (Entity != null)
                {
                    // Both Boolean values are boxed before comparison; false over false skips
                    // AddConditionalIsDirty.
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Gets or sets the component name.
        /// </summary>
        /// <value>ComponentName.</value>
        public String ComponentName
        {
            get { return Entity?.ComponentName; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the job name.
        /// </summary>
        /// <value>JobName.</value>
        public String JobName
        {
            get { return Entity?.JobName; }

            set
            {
                if (Entity != null)
                {
                    // The comparison is case-sensitive, so changing only letter case, such as
                    // "pump" to "Pump", still counts as a change and marks dirty.
                    if (!Object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the status short code.
        /// </summary>
        /// <value>StatusShortCode.</value>
        public String StatusShortCode
        {
            get { return Entity?.StatusShortCode; }

            set
            {
                if (Entity != null)
                {
                    // This setter is the only writer of StatusShortCode in this class; setting
                    // Status below does not change it.
                    if (!Object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the job type short code.
        /// </summary>
        /// <value>JobTypeShortCode.</value>
        public String JobTypeShortCode
        {
            get { return Entity?.JobTypeShortCode; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobTypeShortCode, value))
                    {
                        Entity.JobTypeShortCode = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobTypeShortCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the job type description.
        /// </summary>
        /// <value>JobTypeDescription.</value>
        public String JobTypeDescription
        {
            get { return Entity?.JobTypeDescription; }

            set
            {
                if (Entity != null)
                {
                    // Two distinct string objects with equal text compare equal here, so
                    // re-assigning the same description loaded from elsewhere does not mark dirty.
                    if (!Object.Equals(Entity.JobTypeDescription, value))
                    {
                        Entity.JobTypeDescription = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobTypeDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>Status.</value>
        public String Status
        {
            get { return Entity?.Status; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }

        /// <summary>
        /// Gets or sets the interval type.
        /// </summary>
        /// <value>IntervalType.</value>
        public String IntervalType
        {
            get { return Entity?.IntervalType; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalType, value))
                    {
                        Entity.IntervalType = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the interval type short code.
        /// </summary>
        /// <value>IntervalTypeShortCode.</value>
        public String IntervalTypeShortCode
        {
            get { return Entity?.IntervalTypeShortCode; }

            set
            {
                if (Entity != null)
                {
                    // Like every entity-backed setter in this class, it writes straight into the
                    // wrapped Entity, with no copy held on the view model.
                    if (!Object.Equals(Entity.IntervalTypeShortCode, value))
                    {
                        Entity.IntervalTypeShortCode = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalTypeShortCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the responsibility.
        /// </summary>
        /// <value>Responsibility.</value>
        public String Responsibility
        {
            get { return Entity?.Responsibility; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Responsibility, value))
                    {
                        Entity.Responsibility = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Responsibility);
                }
            }
        }

        /// <summary>
        /// Gets or sets the responsibility short code.
        /// </summary>
        /// <value>ResponsibilityShortCode.</value>
        public String ResponsibilityShortCode
        {
            get { return Entity?.ResponsibilityShortCode; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ResponsibilityShortCode, value))
                    {
                        Entity.ResponsibilityShortCode = value;

                        AddConditionalIsDirty();
                    }

                    // The property is named through a lambda, so the event name stays tied to the
                    // property at compile time.
                    RaisePropertyChanged(() => ResponsibilityShortCode);
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>Default constructor.</summary>
        public DefectAdditionalJobViewModel(Ctm.DefectAdditionalJob entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        /// <summary>Default constructor.</summary>
        public DefectAdditionalJobViewModel(Ctm.DefectAdditionalJob entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        /// <summary>Default constructor.</summary>
        public DefectAdditionalJobViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>Default constructor.</summary>
        public DefectAdditionalJobViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new Ctm.DefectAdditionalJob(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>[For WCF]Default constructor.</summary>
        public DefectAdditionalJobViewModel()
        {
        }

        #endregion
    }
    #endregion
}
