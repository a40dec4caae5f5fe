/*
 * Wraps an AddEditDefaultHfmRequest whose four string properties write through to the entity, and
 * each reports a change through AddConditionalIsDirty and PropertyChanged. Three of those
 * properties pass real changes to small On...Changed hooks, and every hook ends in
 * RaiseCommandChanges. The constructors that take an entity or a context call OnInitialised after
 * the base constructor has attached the entity; this registers the CoyId rule defined in the other
 * part of the class. Fixed success texts and a CanSave override complete the save flow, and the
 * service call for saving lives in the other part.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    using System;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Edits a default reporting mapping. CoyId is required, and real changes to CoyId, DhmHfmC1 or
    /// DhmHfmC3 also refresh command state.
    /// </summary>
    public partial class AddEditDefaultHfmRequestViewModel : BaseEntityWrapper<AddEditDefaultHfmRequest>
    {

        /// <summary>
        /// Unlike the three properties below, a change here does not refresh commands.
        /// </summary>
        public string DhmId
        {
            get
            {
                return this.Entity?.DhmId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Comparison is by string value, so typing the same id again does not mark the
                    // view model dirty.
                    if (!Object.Equals(this.Entity.DhmId, value))
                    {
                        this.Entity.DhmId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DhmId);
                }
            }
        }

        public string CoyId
        {
            get
            {
                return this.Entity?.CoyId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Only a value that differs reaches the hook. Reassigning "C01" over "C01"
                    // leaves commands untouched but still raises PropertyChanged.
                    if (!Object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        AddConditionalIsDirty();
                        // Runs after AddConditionalIsDirty so that command checks such as CanSave
                        // already see the updated dirty state.
                        OnCoyIdChanged();
                    }
                    this.RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string DhmHfmC1
        {
            get
            {
                return this.Entity?.DhmHfmC1;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DhmHfmC1, value))
                    {
                        this.Entity.DhmHfmC1 = value;
                        AddConditionalIsDirty();
                        // Same order as for CoyId: the dirty state is updated first, then commands
                        // are refreshed.
                        OnDhmHfmC1Changed();
                    }
                    this.RaisePropertyChanged(() => DhmHfmC1);
                }
            }
        }

        public string DhmHfmC3
        {
            get
            {
                return this.Entity?.DhmHfmC3;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DhmHfmC3, value))
                    {
                        this.Entity.DhmHfmC3 = value;
                        AddConditionalIsDirty();
                        OnDhmHfmC3Changed();
                    }
                    this.RaisePropertyChanged(() => DhmHfmC3);
                }
            }
        }

        /// <summary>
        /// Sets isStartMarkingDirty to true and then runs the validation setup through the overload
        /// below.
        /// </summary>
        public AddEditDefaultHfmRequestViewModel(AddEditDefaultHfmRequest entity, INavigationContext context) : this(entity, context, true) { }

        public AddEditDefaultHfmRequestViewModel(AddEditDefaultHfmRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            // Runs after the base constructor, so the rule is added to an instance that is already
            // initialised; each of these constructors adds it once.
            OnInitialised();
        }

        public AddEditDefaultHfmRequestViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Starts from a newly built request instead of one supplied by the caller, and still
        /// registers the CoyId rule.
        /// </summary>
        public AddEditDefaultHfmRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AddEditDefaultHfmRequest(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so an instance built this way has no CoyId validation rule.
        /// </summary>
        public AddEditDefaultHfmRequestViewModel()
        {
        }


        /// <summary>
        /// The single setup hook shared by the entity and context constructors.
        /// </summary>
        private void OnInitialised()
        {
            AddValidationRule();
        }

        /// <summary>
        /// The three change hooks have identical bodies; each re-queries command state through
        /// RaiseCommandChanges.
        /// </summary>
        private void OnCoyIdChanged()
        {
            RaiseCommandChanges();
        }

        private void OnDhmHfmC1Changed()
        {
            RaiseCommandChanges();
        }

        private void OnDhmHfmC3Changed()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// The entity argument is not used, so every successful create shows the same text.
        /// </summary>
        protected override string GetSuccessCreateMessage(AddEditDefaultHfmRequest entity)
        {
            return "Account details saved successfully.";
        }

        /// <summary>
        /// The update text is likewise fixed and does not depend on the saved values.
        /// </summary>
        protected override string GetSuccessSaveMessage(AddEditDefaultHfmRequest entity)
        {
            return "Account details updated successfully.";
        }

        /// <summary>
        /// Checks only dirtiness and the presence of an entity. The CoyId validation rule is not
        /// consulted here.
        /// </summary>
        public override bool CanSave()
        {
            return IsDirty && this.Entity != null;
        } 
       
    }
}
