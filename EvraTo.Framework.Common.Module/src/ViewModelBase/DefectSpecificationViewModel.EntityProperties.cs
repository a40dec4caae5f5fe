using System;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    // Entity: DefectSpecification -> BaseEntityWrapper<T>

    public partial class DefectSpecificationViewModel : BaseEntityWrapper<DefectSpecification>
    {

        #region Events

        #region Lifecycle Methods

        /// <summary>
        /// Runs only on the new-entity path, before OnInitialised.
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// Every constructor that takes a context calls this, so the Description rule is always
        /// registered there. The parameterless constructor does not call it and has no validation.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }
        #endregion

        #region Property Events

        /// <summary>
        /// The Changing hooks receive the incoming value by ref, so they can rewrite it before the
        /// comparison. All of them currently pass it through unchanged.
        /// </summary>
        private void OnDwjIdChanging(ref String value)
        {
        }
        private void OnDwjIdChanged()
        {
        }

        private void OnDwoIdChanging(ref String value)
        {
        }
        private void OnDwoIdChanged()
        {
        }

        private void OnDescriptionChanging(ref String value)
        {
        }
        private void OnDescriptionChanged()
        {
        }

        private void OnIsDeletedChanging(ref Boolean value)
        {
        }
        private void OnIsDeletedChanged()
        {
        }

        #endregion
        #region Validations
        #endregion
        #region Custom Code

        #endregion

        #endregion

        #region Commands
        #region Real Properties

        #region Custom Code

        #endregion
        #endregion

        #region Cleanup

        /// <summary>
        /// This view model holds no commands or collections of its own to release.
        /// </summary>
        public override void Cleanup()
        {
            #region Cleanup Commands
            #endregion

            #region Cleanup Properties

            #endregion

            #region Custom Code

            #endregion


            // Cleanup should be the last thing called
            base.Cleanup();
        }

        #endregion
        #endregion

        #region Properties
        public String DwjId
        {
            get { return Entity == null ? default(String) : Entity.DwjId; }
            set
            {
                if (Entity != null)
                {
                    // The hook runs first, so any rewritten value is the one compared and stored.
                    OnDwjIdChanging(ref value);

                    if (!Object.Equals(Entity.DwjId, value))
                    {
                        Entity.DwjId = value;
                        AddConditionalIsDirty();
                        // Runs only after a real change, once the dirty flag has been raised.
                        OnDwjIdChanged();
                    }

                    RaisePropertyChanged(() => DwjId);
                }
            }
        }
        public String DwoId
        {
            get { return Entity == null ? default(String) : Entity.DwoId; }
            set
            {
                if (Entity != null)
                {
                    OnDwoIdChanging(ref value);

                    if (!Object.Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                        OnDwoIdChanged();
                    }

                    RaisePropertyChanged(() => DwoId);
                }
            }
        }
        public String Description
        {
            get { return Entity == null ? default(String) : Entity.Description; }
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);

                    if (!Object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }
        public Boolean IsDeleted
        {
            get { return Entity == null ? default(Boolean) : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);

                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        /// <summary>
        /// Uses Set on the local field. Unlike the entity-backed properties above, it never calls
        /// AddConditionalIsDirty here.
        /// </summary>
        public int SequenceNumber { get { return _sequenceNumber; } set { Set(() => SequenceNumber, ref _sequenceNumber, value); } }

        #endregion

        #region Constructors

        ///
        /// <summary>
        /// Initialises a new instance of the <see cref="DefectSpecificationViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity backing this view model instance.</param>
        /// <param name="context">The navigation context belonging to the parent view model.</param>
        public DefectSpecificationViewModel(
        DefectSpecification entity,
        INavigationContext context)

        : this(entity, context, true)
        {
        }

        ///
        /// <summary>
        /// Initialises a new instance of the <see cref="DefectSpecificationViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity backing this view model instance.</param>
        /// <param name="context">The navigation context belonging to the parent view model.</param>
        /// <param name="isStartMarkingDirty">Indicate whether to raise the inital property change events.</param>
        public DefectSpecificationViewModel(
        DefectSpecification entity,
        INavigationContext context,
        Boolean isStartMarkingDirty)

        : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has received the entity and context.
            OnInitialised();
        }

        ///
        /// <summary>
        /// Initialises a new instance of the <see cref="DefectSpecificationViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context belonging to the parent view model.</param>
        public DefectSpecificationViewModel(
        INavigationContext context)

        : this(context, true)
        {
        }

        ///
        /// <summary>
        /// Initialises a new instance of the <see cref="DefectSpecificationViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context belonging to the parent view model.</param>
        /// <param name="isStartMarkingDirty">Indicate whether to raise the inital property change events.</param>
        public DefectSpecificationViewModel(
        INavigationContext context,
        Boolean isStartMarkingDirty)

        : base(new DefectSpecification(), context, true, isStartMarkingDirty, true)
        {
            // On the new-entity path, OnCreated always runs before validations are created.
            OnCreated();
            OnInitialised();
        }

        ///
        /// <summary>
        /// Initialises a new instance of the <see cref="DefectSpecificationViewModel"/> class.
        /// </summary>
        public DefectSpecificationViewModel()
        {
        }

        #endregion
    }
}
