/*
 * Exposes an invoice header response as a bindable view model whose properties read and write
 * straight through to Entity. Each getter returns the type default when Entity is null: null for
 * strings and 0 for InhStatus. Each setter ignores its value in that case. When Entity exists, a
 * setter writes the value and calls AddConditionalIsDirty only if object.Equals finds it
 * different, then raises PropertyChanged either way. The constructors either wrap a given response
 * or create an empty one, and pass isStartMarkingDirty to the base class, which is true unless the
 * caller says otherwise.
 */
using System;



namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting {
    public class InvoiceHeadersResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts.InvoiceHeadersResponse> {

        #region Model
        /// <summary>
        /// Strings are compared ordinally and with case through object.Equals, so a change that
        /// only alters letter case still writes the value and marks the entity dirty.
        /// </summary>
        public string InhId {
            get
            {
                return (Entity != null) ? Entity.InhId : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InhId, value))
                    {
                        Entity.InhId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification fires even for an unchanged value, so bound views refresh
                    // on every assignment while Entity exists.
                    RaisePropertyChanged(() => InhId);
                }
            }
        }


        public string CoyId {
            get
            {
                return (Entity != null) ? Entity.CoyId : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }


        public string InhVoucher {
            get
            {
                return (Entity != null) ? Entity.InhVoucher : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InhVoucher, value))
                    {
                        Entity.InhVoucher = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhVoucher);
                }
            }
        }


        public string CurId {
            get
            {
                return (Entity != null) ? Entity.CurId : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurId);
                }
            }
        }


        public string InhAptype {
            get
            {
                return (Entity != null) ? Entity.InhAptype : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InhAptype, value))
                    {
                        Entity.InhAptype = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhAptype);
                }
            }
        }


        public string InhApcoy {
            get
            {
                return (Entity != null) ? Entity.InhApcoy : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InhApcoy, value))
                    {
                        Entity.InhApcoy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhApcoy);
                }
            }
        }


        public string InhApvoucher {
            get
            {
                return (Entity != null) ? Entity.InhApvoucher : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InhApvoucher, value))
                    {
                        Entity.InhApvoucher = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhApvoucher);
                }
            }
        }


        public string InhDebtorCode {
            get
            {
                return (Entity != null) ? Entity.InhDebtorCode : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InhDebtorCode, value))
                    {
                        Entity.InhDebtorCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhDebtorCode);
                }
            }
        }


        /// <summary>
        /// The only non-string property. With no Entity it reads as 0, which looks the same as a
        /// real status of 0.
        /// </summary>
        public int InhStatus {
            get
            {
                return (Entity != null) ? Entity.InhStatus : default(System.Int32);
            }
            set
            {
                if (Entity != null)
                {
                    // The int is boxed for object.Equals, which compares the values, so assigning
                    // the same number neither writes nor marks dirty.
                    if (!object.Equals(Entity.InhStatus, value))
                    {
                        Entity.InhStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhStatus);
                }
            }
        }


        #endregion

        #region Custom
        /// <summary>
        /// Wraps a given response and passes true for isStartMarkingDirty.
        /// </summary>
        public InvoiceHeadersResponseViewModel(EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts.InvoiceHeadersResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true) { }
        /// <summary>
        /// The third base argument is false here for an existing entity and true in the overload
        /// that creates one.
        /// </summary>
        public InvoiceHeadersResponseViewModel(EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts.InvoiceHeadersResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }
        public InvoiceHeadersResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true) { }
        /// <summary>
        /// Creates a new empty response, so Entity is set in this overload and the setters store
        /// values.
        /// </summary>
        public InvoiceHeadersResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts.InvoiceHeadersResponse(), context, true, isStartMarkingDirty, true) { }
        /// <summary>
        /// Leaves setup to the base parameterless constructor. While Entity is null, every getter
        /// returns its default and every setter is ignored.
        /// </summary>
        public InvoiceHeadersResponseViewModel() : base() { }
        #endregion
    }
}
