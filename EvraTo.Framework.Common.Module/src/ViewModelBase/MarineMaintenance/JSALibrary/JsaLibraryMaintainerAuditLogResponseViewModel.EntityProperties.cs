/*
 * Wraps a JsaLibraryMaintainerAuditLogResponse entity for data binding, exposing nine string
 * fields that read from and write through to it. Every setter skips all work when no entity is
 * attached and passes the value by reference through a Changing hook. If the value differs from
 * the stored one, it writes it, calls AddConditionalIsDirty and runs the Changed hook. It then
 * raises the change notification whether or not anything changed. Constructors either wrap a
 * supplied entity or create a new one; those taking a context run OnInitialised last, and only the
 * new-entity path runs OnCreated first. The hooks here are empty, so assignments are stored
 * exactly as given.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance.JSALibrary
{
    public partial class JsaLibraryMaintainerAuditLogResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.DataServiceContracts.Custom.JSALibrary.JsaLibraryMaintainerAuditLogResponse>
    {
        /// <summary>
        /// A null Entity makes the getter return null, which looks the same as an entity whose
        /// JjdId is null.
        /// </summary>
        public string JjdId
        {
            get
            {
                return this.Entity != null ? this.Entity.JjdId : null;
            }

            set
            {
                // With no entity attached, the assignment is discarded silently: no hook runs and
                // no notification is raised.
                if (this.Entity != null)
                {
                    // The hook receives value by reference, so anything it writes replaces the
                    // caller's value for both the comparison and the store below.
                    this.OnJjdIdChanging(ref value);

                    // object.Equals handles null on either side; for example, changing null to ""
                    // counts as a change, while "X" to "X" does not.
                    if (!object.Equals(this.Entity.JjdId, value))
                    {
                        this.Entity.JjdId = value;
                        this.AddConditionalIsDirty();

                        this.OnJjdIdChanged();
                    }
                    // This sits outside the equality check, so bound views are told of every
                    // assignment, including ones that left the entity untouched.
                    this.RaisePropertyChanged(() => this.JjdId);
                }
            }
        }

        public string JsaLibraryNo
        {
            get
            {
                return this.Entity != null ? this.Entity.JsaLibraryNo : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnJsaLibraryNoChanging(ref value);

                    // Strings compare by content, so reassigning an equal string built elsewhere
                    // does not reach AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.JsaLibraryNo, value))
                    {
                        this.Entity.JsaLibraryNo = value;
                        // Called after the entity field is written, so the new value is already in
                        // place when it runs.
                        this.AddConditionalIsDirty();

                        this.OnJsaLibraryNoChanged();
                    }
                    this.RaisePropertyChanged(() => this.JsaLibraryNo);
                }
            }
        }

        public string JsaLibraryName
        {
            get
            {
                return this.Entity != null ? this.Entity.JsaLibraryName : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnJsaLibraryNameChanging(ref value);

                    if (!object.Equals(this.Entity.JsaLibraryName, value))
                    {
                        this.Entity.JsaLibraryName = value;
                        this.AddConditionalIsDirty();

                        // Runs only on a real change and after the dirty call, so the entity
                        // already holds the new name.
                        this.OnJsaLibraryNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.JsaLibraryName);
                }
            }
        }

        public string EventType
        {
            get
            {
                return this.Entity != null ? this.Entity.EventType : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnEventTypeChanging(ref value);

                    // The same sequence applies as for the other fields: an unchanged value skips
                    // the write, the dirty call and the Changed hook.
                    if (!object.Equals(this.Entity.EventType, value))
                    {
                        this.Entity.EventType = value;
                        this.AddConditionalIsDirty();

                        this.OnEventTypeChanged();
                    }
                    this.RaisePropertyChanged(() => this.EventType);
                }
            }
        }

        public string Description
        {
            get
            {
                return this.Entity != null ? this.Entity.Description : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnDescriptionChanging(ref value);

                    if (!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();

                        this.OnDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }

        /// <summary>
        /// NewValue and OldValue are independent pass-throughs; setting one never touches the other
        /// or its hooks.
        /// </summary>
        public string NewValue
        {
            get
            {
                return this.Entity != null ? this.Entity.NewValue : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnNewValueChanging(ref value);

                    // Assigning null over an existing value counts as a change and clears the
                    // entity field.
                    if (!object.Equals(this.Entity.NewValue, value))
                    {
                        this.Entity.NewValue = value;
                        this.AddConditionalIsDirty();

                        this.OnNewValueChanged();
                    }
                    this.RaisePropertyChanged(() => this.NewValue);
                }
            }
        }

        public string OldValue
        {
            get
            {
                return this.Entity != null ? this.Entity.OldValue : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnOldValueChanging(ref value);

                    if (!object.Equals(this.Entity.OldValue, value))
                    {
                        this.Entity.OldValue = value;
                        this.AddConditionalIsDirty();

                        this.OnOldValueChanged();
                    }
                    this.RaisePropertyChanged(() => this.OldValue);
                }
            }
        }

        public string UserName
        {
            get
            {
                return this.Entity != null ? this.Entity.UserName : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnUserNameChanging(ref value);

                    // An empty string and null are treated as different values here, so switching
                    // between them marks a change.
                    if (!object.Equals(this.Entity.UserName, value))
                    {
                        this.Entity.UserName = value;
                        this.AddConditionalIsDirty();

                        this.OnUserNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.UserName);
                }
            }
        }

        public string UserRole
        {
            get
            {
                return this.Entity != null ? this.Entity.UserRole : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    this.OnUserRoleChanging(ref value);

                    if (!object.Equals(this.Entity.UserRole, value))
                    {
                        this.Entity.UserRole = value;
                        this.AddConditionalIsDirty();

                        this.OnUserRoleChanged();
                    }
                    this.RaisePropertyChanged(() => this.UserRole);
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity, with isStartMarkingDirty defaulted to true.
        /// </summary>
        public JsaLibraryMaintainerAuditLogResponseViewModel(EvraTo.Framework.Common.DataServiceContracts.Custom.JSALibrary.JsaLibraryMaintainerAuditLogResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument, where the new-entity constructor passes true,
        /// and skips OnCreated.
        /// </summary>
        public JsaLibraryMaintainerAuditLogResponseViewModel(EvraTo.Framework.Common.DataServiceContracts.Custom.JSALibrary.JsaLibraryMaintainerAuditLogResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, System.Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and obtains a fresh entity through the next
        /// constructor.
        /// </summary>
        public JsaLibraryMaintainerAuditLogResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates an empty entity for the base, then runs OnCreated before OnInitialised.
        /// </summary>
        public JsaLibraryMaintainerAuditLogResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, System.Boolean isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.DataServiceContracts.Custom.JSALibrary.JsaLibraryMaintainerAuditLogResponse(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Runs no hooks, so neither OnCreated nor OnInitialised is called on this path.
        /// </summary>
        public JsaLibraryMaintainerAuditLogResponseViewModel()
            : base()
        {
        }

        private void OnCreated()
        {
        }

        /// <summary>
        /// This is empty, so the constructors that call it add nothing beyond the base setup.
        /// </summary>
        private void OnInitialised()
        {
        }

        /// <summary>
        /// The Changing hooks are empty, so every value reaches the comparison exactly as the
        /// caller passed it.
        /// </summary>
        private void OnJjdIdChanging(ref string value)
        {
        }

        /// <summary>
        /// The Changed hooks are empty, so a real change only results in the entity write, the
        /// dirty call and the notification.
        /// </summary>
        private void OnJjdIdChanged()
        {
        }

        private void OnJsaLibraryNoChanging(ref string value)
        {
        }

        private void OnJsaLibraryNoChanged()
        {
        }

        private void OnJsaLibraryNameChanging(ref string value)
        {
        }

        private void OnJsaLibraryNameChanged()
        {
        }

        private void OnEventTypeChanging(ref string value)
        {
        }

        private void OnEventTypeChanged()
        {
        }

        private void OnDescriptionChanging(ref string value)
        {
        }

        private void OnDescriptionChanged()
        {
        }

        private void OnLogDateLocalChanging(ref System.Nullable<System.DateTime> value)
        {
        }

        private void OnLogDateLocalChanged()
        {
        }

        private void OnLogDateUTCChanging(ref System.Nullable<System.DateTime> value)
        {
        }

        private void OnLogDateUTCChanged()
        {
        }

        private void OnNewValueChanging(ref string value)
        {
        }

        private void OnNewValueChanged()
        {
        }

        private void OnOldValueChanging(ref string value)
        {
        }

        private void OnOldValueChanged()
        {
        }

        private void OnUserNameChanging(ref string value)
        {
        }

        private void OnUserNameChanged()
        {
        }

        /// <summary>
        /// Like the other Changing hooks, it could rewrite the role through ref before comparison;
        /// as written it leaves the value unchanged.
        /// </summary>
        private void OnUserRoleChanging(ref string value)
        {
        }

        private void OnUserRoleChanged()
        {
        }

    }
}
