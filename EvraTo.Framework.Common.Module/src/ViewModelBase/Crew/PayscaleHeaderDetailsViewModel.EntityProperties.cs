/*
 * Lets a view read and edit a pay scale header: its identifiers, text fields, nationality and wage
 * group lists, active flag, item list and seniority settings. Each setter returns early when no
 * entity is wrapped, writes through and marks dirty only when object.Equals reports a difference,
 * and then raises PropertyChanged. Both constructors that take a context or an entity end in a
 * constructor that calls OnInitialised once. That call builds the validation rules after the base
 * has received the entity.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    /// <summary>
    /// Editable wrapper over a PayscaleHeaderDetails entity. As in the other wrappers, setters
    /// write straight to the entity, mark it dirty only when the value differs, and always raise
    /// the change. Code, description, start date and currency are the only required fields.
    /// </summary>
    public partial class PayscaleHeaderDetailsViewModel : BaseEntityWrapper<PayscaleHeaderDetails>
    {
        #region Public

        public string PayscaleHeaderId
        {
            // Reads null while no entity is wrapped.
            get { return Entity == null ? default(string) : Entity.PayscaleHeaderId; }
            set
            {
                // The early return also skips the notification, so nothing is raised without an
                // entity.
                if (Entity == null)
                    return;
                // For strings, object.Equals compares contents. Null and the empty string differ,
                // so clearing a field from null to the empty string marks the header dirty.
                if (!object.Equals(Entity.PayscaleHeaderId, value))
                {
                    Entity.PayscaleHeaderId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PayscaleHeaderId);
            }
        }

        public string Code
        {
            get { return Entity == null ? default(string) : Entity.Code; }
            set
            {
                if (Entity == null)
                    return;
                // Re-entering the same code, for example assigning "A1" over "A1", raises
                // PropertyChanged but leaves the dirty state as it was.
                if (!object.Equals(Entity.Code, value))
                {
                    Entity.Code = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Code);
            }
        }

        public string Description
        {
            get { return Entity == null ? default(string) : Entity.Description; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.Description, value))
                {
                    Entity.Description = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Description);
            }
        }

        public string TemplateId
        {
            get { return Entity == null ? default(string) : Entity.TemplateId; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.TemplateId, value))
                {
                    Entity.TemplateId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TemplateId);
            }
        }

        public string CurrecnyId
        {
            // Reads and writes the entity member of the same name. Renaming one without the other
            // breaks the pass-through.
            get { return Entity == null ? default(string) : Entity.CurrecnyId; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.CurrecnyId, value))
                {
                    Entity.CurrecnyId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CurrecnyId);
            }
        }

        /// <summary>
        /// object.Equals compares list references here. Assigning a new list with the same items
        /// marks the entity dirty, while adding to or removing from the current list in place
        /// neither marks it dirty nor raises a change.
        /// </summary>
        public List<string> NationalityIds
        {
            get { return Entity == null ? default(List<string>) : Entity.NationalityIds; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.NationalityIds, value))
                {
                    Entity.NationalityIds = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => NationalityIds);
            }
        }

        /// <summary>
        /// As with NationalityIds, only a different list instance counts as a change here.
        /// </summary>
        public List<string> WageGroupIds
        {
            get { return Entity == null ? default(List<string>) : Entity.WageGroupIds; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.WageGroupIds, value))
                {
                    Entity.WageGroupIds = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => WageGroupIds);
            }
        }

        /// <summary>
        /// WageAgreementId and PayrollContractId follow the plain string pattern with no link
        /// between them.
        /// </summary>
        public string WageAgreementId
        {
            get { return Entity == null ? default(string) : Entity.WageAgreementId; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.WageAgreementId, value))
                {
                    Entity.WageAgreementId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => WageAgreementId);
            }
        }

        public string PayrollContractId
        {
            get { return Entity == null ? default(string) : Entity.PayrollContractId; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.PayrollContractId, value))
                {
                    Entity.PayrollContractId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PayrollContractId);
            }
        }

        /// <summary>
        /// Non-nullable, so with no entity the getter reports false rather than null.
        /// </summary>
        public bool IsPayscaleHeaderActive
        {
            get { return Entity == null ? default(bool) : Entity.IsPayscaleHeaderActive; }
            set
            {
                if (Entity == null)
                    return;
                // object.Equals boxes both bools and compares their values. Setting true over true
                // raises the change but does not mark dirty.
                if (!object.Equals(Entity.IsPayscaleHeaderActive, value))
                {
                    Entity.IsPayscaleHeaderActive = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsPayscaleHeaderActive);
            }
        }

        /// <summary>
        /// Compared by reference, as with NationalityIds; edits to the items inside the list are
        /// not tracked here.
        /// </summary>
        public List<PayScaleItemDetails> PayscaleItems
        {
            get { return Entity == null ? default(List<PayScaleItemDetails>) : Entity.PayscaleItems; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.PayscaleItems, value))
                {
                    Entity.PayscaleItems = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PayscaleItems);
            }
        }

        /// <summary>
        /// Reads 0 when there is no entity, which cannot be told apart from a stored 0.
        /// </summary>
        public int SeniorityType
        {
            get { return Entity == null ? default(int) : Entity.SeniorityType; }
            set
            {
                if (Entity == null)
                    return;
                // The ints are boxed and compared by value. Assigning 2 over a stored 2 leaves the
                // dirty state alone, while 2 over 0 marks it dirty.
                if (!object.Equals(Entity.SeniorityType, value))
                {
                    Entity.SeniorityType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SeniorityType);
            }
        }

        public string SeniorityPayPsnId
        {
            // Held as a plain string, with no check against SeniorityType.
            get { return Entity == null ? default(string) : Entity.SeniorityPayPsnId; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.SeniorityPayPsnId, value))
                {
                    Entity.SeniorityPayPsnId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SeniorityPayPsnId);
            }
        }

        /// <summary>
        /// Dirty marking starts enabled unless the caller passes false.
        /// </summary>
        public PayscaleHeaderDetailsViewModel(PayscaleHeaderDetails entity, INavigationContext context)
            : this(entity, context, true)
        {

        }
        /// <summary>
        /// This uses a four-argument base constructor, whereas PayScaleItemsDetailsViewModel passes
        /// a fifth argument, true. A supplied entity goes in with false as the third argument.
        /// </summary>
        public PayscaleHeaderDetailsViewModel(PayscaleHeaderDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            // The validation rules are built here, after the base has stored the entity.
            OnInitialised();
        }

        public PayscaleHeaderDetailsViewModel(INavigationContext context)
            : this(context, true)
        {

        }
        /// <summary>
        /// A new, empty entity is created and passed with true as the third argument.
        /// </summary>
        public PayscaleHeaderDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PayscaleHeaderDetails(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }
        /// <summary>
        /// This constructor registers no validation rules.
        /// </summary>
        public PayscaleHeaderDetailsViewModel() { }

        /// <summary>
        /// Its only work is CreateValidationRules. The parameterless constructor never reaches it.
        /// </summary>
        void OnInitialised()
        {
            CreateValidationRules();
        }
        #endregion
    }
}
