/*
 * Presents one equipment model record as change-notifying properties for its name, id, active flag
 * and last editor, each reading and writing the wrapped contract. A setter hands the value to a
 * private changing hook and compares it with the stored field. Only on a difference does it write
 * the value, mark the record dirty and run the changed hook; PropertyChanged follows in every
 * case. Constructors attach a given or a fresh contract through the base, then run the private
 * creation and initialisation hooks. Those hooks are empty, so no derived state is built.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance
{
    /// <summary>
    /// Wraps one equipment model record. Getters return defaults and setters do nothing while no
    /// contract is attached.
    /// </summary>
    public partial class SQLModelDatabaseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Module.ViewModel.Data.SQLModelDatabaseContract>
    {
        public string ModelName
        {
            get
            {
                // Null both when no contract is attached and when the stored name is null; this
                // getter cannot tell the two apart.
                return this.Entity != null ? this.Entity.ModelName : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    // The changing hook may rewrite the value by reference before it is compared
                    // and stored.
                    this.OnModelNameChanging(ref value);

                    // Object.Equals compares the strings by content, so writing an equal name
                    // counts as no change and leaves the dirty state alone.
                    if (!object.Equals(this.Entity.ModelName, value))
                    {
                        this.Entity.ModelName = value;
                        this.AddConditionalIsDirty();

                        this.OnModelNameChanged();
                    }
                    // Raised whether or not the value changed.
                    this.RaisePropertyChanged(() => this.ModelName);
                }
            }
        }

        public bool IsActive
        {
            get
            {
                // default(bool) is false, so with no contract this reads the same as an inactive
                // model.
                return this.Entity != null ? this.Entity.IsActive : default(bool);
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnIsActiveChanging(ref value);

                    // A matching flag leaves the record clean and skips the changed hook.
                    if (!object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;
                        this.AddConditionalIsDirty();

                        this.OnIsActiveChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsActive);
                }
            }
        }

        public string ModelId
        {
            get
            {
                return this.Entity != null ? this.Entity.ModelId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnModelIdChanging(ref value);

                    if (!object.Equals(this.Entity.ModelId, value))
                    {
                        this.Entity.ModelId = value;
                        this.AddConditionalIsDirty();

                        this.OnModelIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.ModelId);
                }
            }
        }

        /// <summary>
        /// A plain field like the others; nothing in this class fills it in when another property
        /// changes.
        /// </summary>
        public string UpdatedBy
        {
            get
            {
                return this.Entity != null ? this.Entity.UpdatedBy : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnUpdatedByChanging(ref value);

                    if (!object.Equals(this.Entity.UpdatedBy, value))
                    {
                        this.Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();

                        this.OnUpdatedByChanged();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }

        /// <summary>
        /// Chains with dirty tracking switched on.
        /// </summary>
        public SQLModelDatabaseViewModel(EvraTo.Framework.Common.Module.ViewModel.Data.SQLModelDatabaseContract entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing contract; the base gets false as its third argument.
        /// </summary>
        public SQLModelDatabaseViewModel(EvraTo.Framework.Common.Module.ViewModel.Data.SQLModelDatabaseContract entity, EvraTo.Framework.Common.Services.INavigationContext context, System.Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised is empty, so an attached contract's values are exposed as they are,
            // with no derived fields computed.
            this.OnInitialised();
        }

        public SQLModelDatabaseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh contract. OnCreated runs before OnInitialised and only on this path.
        /// </summary>
        public SQLModelDatabaseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, System.Boolean isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Module.ViewModel.Data.SQLModelDatabaseContract(), context, true, isStartMarkingDirty, true)
        {
            // Empty, so the blank contract keeps whatever defaults its own constructor gave it.
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Neither hook runs here.
        /// </summary>
        public SQLModelDatabaseViewModel()
            : base()
        {
        }

        /// <summary>
        /// Unlike the job view model, which derives display fields here, this model has nothing to
        /// compute.
        /// </summary>
        private void OnInitialised()
        {
        }

        private void OnCreated()
        {
        }

        private void OnUpdatedOnChanging(ref System.Nullable<System.DateTime> value)
        {
        }

        private void OnUpdatedOnChanged()
        {
        }

        /// <summary>
        /// Private, unlike the job view model's public hooks, so these can be filled in only inside
        /// this class.
        /// </summary>
        private void OnUpdatedByChanging(ref string value)
        {
        }

        private void OnUpdatedByChanged()
        {
        }

        private void OnModelIdChanging(ref string value)
        {
        }

        private void OnModelIdChanged()
        {
        }

        /// <summary>
        /// Takes a plain bool by ref, so a hook could flip the flag but never make it null.
        /// </summary>
        private void OnIsActiveChanging(ref bool value)
        {
        }

        private void OnIsActiveChanged()
        {
        }

        private void OnModelNameChanging(ref string value)
        {
        }

        /// <summary>
        /// Runs after the new name is stored and the record marked, just before PropertyChanged.
        /// </summary>
        private void OnModelNameChanged()
        {
        }
    }
}
