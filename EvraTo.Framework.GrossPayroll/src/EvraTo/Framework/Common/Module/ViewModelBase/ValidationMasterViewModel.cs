/*
 * Wraps a ValidationMaster entity so each of its fields can be bound and edited. The entity-backed
 * properties read from the entity and return defaults when none is wrapped; on a real change they
 * write back and mark the wrapper dirty before notifying. The constructors either wrap a supplied
 * entity or create an empty ValidationMaster, and both default isStartMarkingDirty to true.
 * AdditionalInfo and ValidationTypeIndex are kept only in the view model and are linked neither to
 * the entity nor to each other.
 */
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ValidationMasterViewModel : BaseEntityWrapper<ValidationMaster>
    {
        #region Properties

        public string PvlId
        {
            get { return Entity == null ? default(string) : Entity.PvlId; }
            // Returns without notification when no entity is wrapped. Once an entity exists,
            // PropertyChanged is raised on every assignment, but the dirty mark is added only when
            // the value differs. Each entity-backed property here follows this pattern.
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PvlId, value))
                {
                    Entity.PvlId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PvlId);
            }
        }
        public string ErrorCode
        {
            get { return Entity == null ? default(string) : Entity.ErrorCode; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ErrorCode, value))
                {
                    Entity.ErrorCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ErrorCode);
            }
        }
        public string ErrorDescription
        {
            get { return Entity == null ? default(string) : Entity.ErrorDescription; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ErrorDescription, value))
                {
                    Entity.ErrorDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ErrorDescription);
            }
        }
        public string ValidatedMessage
        {
            get { return Entity == null ? default(string) : Entity.ValidatedMessage; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ValidatedMessage, value))
                {
                    Entity.ValidatedMessage = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ValidatedMessage);
            }
        }
        public string DisplayName
        {
            get { return Entity == null ? default(string) : Entity.DisplayName; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DisplayName, value))
                {
                    Entity.DisplayName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DisplayName);
            }
        }
        public string InstructionToResolve
        {
            get { return Entity == null ? default(string) : Entity.InstructionToResolve; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.InstructionToResolve, value))
                {
                    Entity.InstructionToResolve = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InstructionToResolve);
            }
        }
        public string UDFName
        {
            get { return Entity == null ? default(string) : Entity.UDFName; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.UDFName, value))
                {
                    Entity.UDFName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => UDFName);
            }
        }
        /// <summary>
        /// Stored as text on the entity; nothing in this class keeps it in step with
        /// ValidationTypeIndex.
        /// </summary>
        public string ValidationType
        {
            get { return Entity == null ? default(string) : Entity.ValidationType; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ValidationType, value))
                {
                    Entity.ValidationType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ValidationType); 
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public ValidationMasterViewModel(ValidationMaster entity, INavigationContext context)
            : this(entity, context, true) { }

        /// <summary>
        /// Passes false as the third base argument, where the new-entity constructor passes true;
        /// the other arguments match.
        /// </summary>
        public ValidationMasterViewModel(ValidationMaster entity, INavigationContext context,
             bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        public ValidationMasterViewModel(INavigationContext context)
            : this(context, true) { }

        /// <summary>
        /// Builds a fresh ValidationMaster for the wrapper, so its fields start at that type's
        /// defaults.
        /// </summary>
        public ValidationMasterViewModel(INavigationContext context,
            bool isStartMarkingDirty)
            : base(new ValidationMaster(), context, true, isStartMarkingDirty, true) { }

        #endregion
        #region Constructor

        /// <summary>
        /// Passes no entity to the base class.
        /// </summary>
        public ValidationMasterViewModel()
        { }


        #endregion

        #region Property

        /// <summary>
        /// Not part of the entity, so changes here are not saved with it and do not mark the
        /// wrapper dirty; Set notifies only on a real change.
        /// </summary>
        private string _additionalInfo;
        public string AdditionalInfo
        {
            get
            {
                return _additionalInfo;
            }
            set
            {
                Set(() => AdditionalInfo, ref _additionalInfo, value);
            }
        }
        /// <summary>
        /// An int index held beside the string ValidationType; it stays 0 until it is assigned.
        /// </summary>
        private int _validationTypeIndex;
        public int ValidationTypeIndex
        {
            get
            {
                return _validationTypeIndex;
            }
            set
            {
                Set(() => ValidationTypeIndex, ref _validationTypeIndex, value);
            }
        }

        #endregion
    }
}
