/*
 * Wraps a GeneralLedgerReportDefinitionDetail entity through BaseEntityWrapper and exposes its
 * fields as bindable properties. Each getter reads straight from the wrapped entity and returns
 * null or the type's default when no entity is held. Each setter follows the same sequence. It
 * passes the incoming value by reference to a Changing hook, then compares it with the entity's
 * current value. Only on a real difference does it write the value, call AddConditionalIsDirty and
 * call the Changed hook. A property-changed notification is raised afterwards whether or not the
 * value changed. The constructor hands a fresh entity to the base and then calls OnCreated and
 * OnInitialised in that order.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.DtoClasses.GeneralLedgerReportDefinitionHeaderMainTypes;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public partial class GeneralLedgerReportDefinitionDetailViewModel : BaseEntityWrapper<GeneralLedgerReportDefinitionDetail>
    {
        #region Properties EntityFieldName

        /// <summary>
        /// Public field held by the view model itself, not by the wrapped entity, so assigning it
        /// runs none of the hook, dirty or notification steps that the properties below perform.
        /// </summary>
        public bool _isSummaryAccount;
        /// <summary>
        /// Pass-through to Entity.AccountId. The same shape repeats for every property below, so a
        /// change to this pattern usually has to be made in all of them.
        /// </summary>
        public string AccountId
        {
            get
            {
                // With no entity the getter yields null, which a caller cannot tell apart from an
                // entity whose AccountId is null.
                return this.Entity != null ? this.Entity.AccountId : null;
            }
            set
            {
                // When Entity is null the whole setter is skipped. The assignment is dropped
                // silently: no hook runs, nothing is marked dirty and no notification is raised.
                if (this.Entity != null)
                {
                    // The hook receives the value by reference and may replace it. The replaced
                    // value is the one compared, stored and reported, so normalisation belongs
                    // here rather than after the write.
                    this.OnAccountIdChanging(ref value);

                    // object.Equals on strings compares contents with case and whitespace
                    // significant. "1000" against "1000" skips the write, while "1000" against
                    // "1000 " or null against "" counts as a change.
                    if (!object.Equals(this.Entity.AccountId, value))
                    {
                        this.Entity.AccountId = value;
                        // Dirty marking happens only inside the changed branch, so re-assigning
                        // the current value leaves the dirty state untouched.
                        this.AddConditionalIsDirty();
                        this.OnAccountIdChanged();
                    }

                    // Sits outside the equality check, so bound views are notified even when the
                    // assignment changed nothing.
                    this.RaisePropertyChanged(() => this.AccountId);
                }
            }
        }

        /// <summary>
        /// Nullable byte, so the field has 257 states: null or 0 to 255.
        /// </summary>
        public byte? AuxAnalysis
        {
            get
            {
                // default(byte?) is null, so a missing entity reads the same as an entity whose
                // AuxAnalysis is unset.
                return this.Entity != null ? this.Entity.AuxAnalysis : default(byte?);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnAuxAnalysisChanging(ref value);

                    // Both sides are boxed for object.Equals. A null nullable boxes to null, so
                    // null against null counts as equal, and 3 against 3 also skips the write
                    // because boxed bytes compare by value.
                    if (!object.Equals(this.Entity.AuxAnalysis, value))
                    {
                        this.Entity.AuxAnalysis = value;
                        this.AddConditionalIsDirty();
                        this.OnAuxAnalysisChanged();
                    }

                    this.RaisePropertyChanged(() => this.AuxAnalysis);
                }
            }
        }

        /// <summary>
        /// Accepts any string. Nothing here relates AuxFrom to AuxTo, so a From value greater than
        /// the To value is stored as given.
        /// </summary>
        public string AuxFrom
        {
            get
            {
                return this.Entity != null ? this.Entity.AuxFrom : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnAuxFromChanging(ref value);

                    if (!object.Equals(this.Entity.AuxFrom, value))
                    {
                        this.Entity.AuxFrom = value;
                        this.AddConditionalIsDirty();
                        this.OnAuxFromChanged();
                    }

                    this.RaisePropertyChanged(() => this.AuxFrom);
                }
            }
        }

        /// <summary>
        /// Stored independently of AuxFrom, and each raises only its own notification. A view
        /// showing the pair receives two separate events when both are edited.
        /// </summary>
        public string AuxTo
        {
            get
            {
                return this.Entity != null ? this.Entity.AuxTo : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnAuxToChanging(ref value);

                    if (!object.Equals(this.Entity.AuxTo, value))
                    {
                        this.Entity.AuxTo = value;
                        this.AddConditionalIsDirty();
                        this.OnAuxToChanged();
                    }

                    this.RaisePropertyChanged(() => this.AuxTo);
                }
            }
        }

        /// <summary>
        /// Free-form string with no restriction to a fixed set of values. Any constraint would have
        /// to be applied in OnAuxTypeChanging.
        /// </summary>
        public string AuxType
        {
            get
            {
                return this.Entity != null ? this.Entity.AuxType : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnAuxTypeChanging(ref value);

                    if (!object.Equals(this.Entity.AuxType, value))
                    {
                        this.Entity.AuxType = value;
                        this.AddConditionalIsDirty();
                        this.OnAuxTypeChanged();
                    }

                    this.RaisePropertyChanged(() => this.AuxType);
                }
            }
        }

        /// <summary>
        /// Same string pass-through. Setting Column does not touch YtdProfitColumn or any other
        /// property.
        /// </summary>
        public string Column
        {
            get
            {
                return this.Entity != null ? this.Entity.Column : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnColumnChanging(ref value);

                    if (!object.Equals(this.Entity.Column, value))
                    {
                        this.Entity.Column = value;
                        this.AddConditionalIsDirty();
                        this.OnColumnChanged();
                    }

                    this.RaisePropertyChanged(() => this.Column);
                }
            }
        }

        /// <summary>
        /// Stored verbatim. Any text is accepted, including null and an empty string, which are
        /// distinct values here.
        /// </summary>
        public string DebitCredit
        {
            get
            {
                return this.Entity != null ? this.Entity.DebitCredit : null;
            }
            set
            {
                // The guard comes before the hook, so OnDebitCreditChanging is never called while
                // no entity is wrapped.
                if (this.Entity != null)
                {
                    this.OnDebitCreditChanging(ref value);

                    if (!object.Equals(this.Entity.DebitCredit, value))
                    {
                        this.Entity.DebitCredit = value;
                        this.AddConditionalIsDirty();
                        this.OnDebitCreditChanged();
                    }

                    this.RaisePropertyChanged(() => this.DebitCredit);
                }
            }
        }

        /// <summary>
        /// Plain text pass-through. A value differing only in letter case, such as "Sales" against
        /// "sales", is treated as a change and marks the view model dirty.
        /// </summary>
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
        /// Independent of DetailLineBefore. Each setter compares and marks dirty only for its own
        /// field.
        /// </summary>
        public string DetailLineAfter
        {
            get
            {
                return this.Entity != null ? this.Entity.DetailLineAfter : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnDetailLineAfterChanging(ref value);

                    if (!object.Equals(this.Entity.DetailLineAfter, value))
                    {
                        this.Entity.DetailLineAfter = value;
                        this.AddConditionalIsDirty();
                        this.OnDetailLineAfterChanged();
                    }

                    this.RaisePropertyChanged(() => this.DetailLineAfter);
                }
            }
        }

        /// <summary>
        /// Same pattern as DetailLineAfter. The two may hold any combination of values.
        /// </summary>
        public string DetailLineBefore
        {
            get
            {
                return this.Entity != null ? this.Entity.DetailLineBefore : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnDetailLineBeforeChanging(ref value);

                    if (!object.Equals(this.Entity.DetailLineBefore, value))
                    {
                        this.Entity.DetailLineBefore = value;
                        this.AddConditionalIsDirty();
                        this.OnDetailLineBeforeChanged();
                    }

                    this.RaisePropertyChanged(() => this.DetailLineBefore);
                }
            }
        }

        /// <summary>
        /// Same string pass-through. It changes only the entity's DoubleLineAfter field and raises
        /// only its own notification.
        /// </summary>
        public string DoubleLineAfter
        {
            get
            {
                return this.Entity != null ? this.Entity.DoubleLineAfter : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnDoubleLineAfterChanging(ref value);

                    if (!object.Equals(this.Entity.DoubleLineAfter, value))
                    {
                        this.Entity.DoubleLineAfter = value;
                        this.AddConditionalIsDirty();
                        this.OnDoubleLineAfterChanged();
                    }

                    this.RaisePropertyChanged(() => this.DoubleLineAfter);
                }
            }
        }

        /// <summary>
        /// Nullable flag with three states. Null and false are different values, so switching null
        /// to false counts as a change and marks dirty.
        /// </summary>
        public bool? IsAdHoc
        {
            get
            {
                return this.Entity != null ? this.Entity.IsAdHoc : default(bool?);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsAdHocChanging(ref value);

                    if (!object.Equals(this.Entity.IsAdHoc, value))
                    {
                        this.Entity.IsAdHoc = value;
                        this.AddConditionalIsDirty();
                        this.OnIsAdHocChanged();
                    }

                    this.RaisePropertyChanged(() => this.IsAdHoc);
                }
            }
        }

        /// <summary>
        /// Same three-state handling as IsAdHoc. The getter returns null both for a missing entity
        /// and for an unset flag.
        /// </summary>
        public bool? IsCustomized
        {
            get
            {
                return this.Entity != null ? this.Entity.IsCustomized : default(bool?);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsCustomizedChanging(ref value);

                    if (!object.Equals(this.Entity.IsCustomized, value))
                    {
                        this.Entity.IsCustomized = value;
                        this.AddConditionalIsDirty();
                        this.OnIsCustomizedChanged();
                    }

                    this.RaisePropertyChanged(() => this.IsCustomized);
                }
            }
        }

        /// <summary>
        /// Nullable int with no range check. Negative numbers and int.MaxValue are stored as given,
        /// unless OnLevelChanging rewrites them.
        /// </summary>
        public int? Level
        {
            get
            {
                return this.Entity != null ? this.Entity.Level : default(int?);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLevelChanging(ref value);

                    // A boxed int compared with a boxed int by value. Level 2 against 2 skips the
                    // write, and null against 0 is a change.
                    if (!object.Equals(this.Entity.Level, value))
                    {
                        this.Entity.Level = value;
                        this.AddConditionalIsDirty();
                        this.OnLevelChanged();
                    }

                    this.RaisePropertyChanged(() => this.Level);
                }
            }
        }

        /// <summary>
        /// String pass-through. No other property is recalculated when LineType changes, apart from
        /// whatever the Changed hook does.
        /// </summary>
        public string LineType
        {
            get
            {
                return this.Entity != null ? this.Entity.LineType : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLineTypeChanging(ref value);

                    if (!object.Equals(this.Entity.LineType, value))
                    {
                        this.Entity.LineType = value;
                        this.AddConditionalIsDirty();
                        this.OnLineTypeChanged();
                    }

                    this.RaisePropertyChanged(() => this.LineType);
                }
            }
        }

        /// <summary>
        /// Non-nullable byte limited to 0 to 255. With no entity the getter returns 0, which looks
        /// the same as a stored 0.
        /// </summary>
        public byte PageAfter
        {
            get
            {
                return this.Entity != null ? this.Entity.PageAfter : default(byte);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPageAfterChanging(ref value);

                    // The incoming value and the entity value are boxed and compared by value.
                    // Assigning 0 to a freshly created entity that already holds 0 causes no write
                    // and no dirty mark.
                    if (!object.Equals(this.Entity.PageAfter, value))
                    {
                        this.Entity.PageAfter = value;
                        this.AddConditionalIsDirty();
                        this.OnPageAfterChanged();
                    }

                    this.RaisePropertyChanged(() => this.PageAfter);
                }
            }
        }

        /// <summary>
        /// Mirrors PageAfter: a byte defaulting to 0 when no entity is wrapped.
        /// </summary>
        public byte PageBefore
        {
            get
            {
                return this.Entity != null ? this.Entity.PageBefore : default(byte);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPageBeforeChanging(ref value);

                    if (!object.Equals(this.Entity.PageBefore, value))
                    {
                        this.Entity.PageBefore = value;
                        this.AddConditionalIsDirty();
                        this.OnPageBeforeChanged();
                    }

                    this.RaisePropertyChanged(() => this.PageBefore);
                }
            }
        }

        /// <summary>
        /// Identifier string stored as given. Changing it here does not update RdhId or RddLine.
        /// </summary>
        public string RddId
        {
            get
            {
                return this.Entity != null ? this.Entity.RddId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnRddIdChanging(ref value);

                    if (!object.Equals(this.Entity.RddId, value))
                    {
                        this.Entity.RddId = value;
                        this.AddConditionalIsDirty();
                        this.OnRddIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.RddId);
                }
            }
        }

        /// <summary>
        /// Non-nullable int that reads 0 without an entity. Assigning 0 to a new entity is not
        /// treated as a change.
        /// </summary>
        public int RddLine
        {
            get
            {
                return this.Entity != null ? this.Entity.RddLine : default(int);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnRddLineChanging(ref value);

                    // A boxed int compared with a boxed int, so equal numbers never mark the view
                    // model dirty.
                    if (!object.Equals(this.Entity.RddLine, value))
                    {
                        this.Entity.RddLine = value;
                        this.AddConditionalIsDirty();
                        this.OnRddLineChanged();
                    }

                    this.RaisePropertyChanged(() => this.RddLine);
                }
            }
        }

        /// <summary>
        /// Identifier string handled like RddId. Each is set and compared on its own.
        /// </summary>
        public string RdhId
        {
            get
            {
                return this.Entity != null ? this.Entity.RdhId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnRdhIdChanging(ref value);

                    if (!object.Equals(this.Entity.RdhId, value))
                    {
                        this.Entity.RdhId = value;
                        this.AddConditionalIsDirty();
                        this.OnRdhIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.RdhId);
                }
            }
        }

        /// <summary>
        /// Stored verbatim. Leading zeros and spacing are significant, so "0100" and "100" are
        /// different values.
        /// </summary>
        public string ReportAccountNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.ReportAccountNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnReportAccountNumberChanging(ref value);

                    if (!object.Equals(this.Entity.ReportAccountNumber, value))
                    {
                        this.Entity.ReportAccountNumber = value;
                        this.AddConditionalIsDirty();
                        this.OnReportAccountNumberChanged();
                    }

                    this.RaisePropertyChanged(() => this.ReportAccountNumber);
                }
            }
        }

        /// <summary>
        /// Nullable byte. Null is distinct from 0, so clearing a stored 0 to null is a change.
        /// </summary>
        public byte? SpaceAfter
        {
            get
            {
                return this.Entity != null ? this.Entity.SpaceAfter : default(byte?);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSpaceAfterChanging(ref value);

                    if (!object.Equals(this.Entity.SpaceAfter, value))
                    {
                        this.Entity.SpaceAfter = value;
                        this.AddConditionalIsDirty();
                        this.OnSpaceAfterChanged();
                    }

                    this.RaisePropertyChanged(() => this.SpaceAfter);
                }
            }
        }

        /// <summary>
        /// Same nullable byte handling as SpaceAfter, with its own hooks and notification.
        /// </summary>
        public byte? SpaceBefore
        {
            get
            {
                return this.Entity != null ? this.Entity.SpaceBefore : default(byte?);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSpaceBeforeChanging(ref value);

                    if (!object.Equals(this.Entity.SpaceBefore, value))
                    {
                        this.Entity.SpaceBefore = value;
                        this.AddConditionalIsDirty();
                        this.OnSpaceBeforeChanged();
                    }

                    this.RaisePropertyChanged(() => this.SpaceBefore);
                }
            }
        }

        /// <summary>
        /// Non-nullable byte. Without an entity the getter returns 0, and writes are ignored.
        /// </summary>
        public byte YtdProfit
        {
            get
            {
                return this.Entity != null ? this.Entity.YtdProfit : default(byte);
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnYtdProfitChanging(ref value);

                    if (!object.Equals(this.Entity.YtdProfit, value))
                    {
                        this.Entity.YtdProfit = value;
                        this.AddConditionalIsDirty();
                        this.OnYtdProfitChanged();
                    }

                    this.RaisePropertyChanged(() => this.YtdProfit);
                }
            }
        }

        /// <summary>
        /// String pass-through. It is not kept consistent with YtdProfit or Column by this code.
        /// </summary>
        public string YtdProfitColumn
        {
            get
            {
                return this.Entity != null ? this.Entity.YtdProfitColumn : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnYtdProfitColumnChanging(ref value);

                    if (!object.Equals(this.Entity.YtdProfitColumn, value))
                    {
                        this.Entity.YtdProfitColumn = value;
                        this.AddConditionalIsDirty();
                        this.OnYtdProfitColumnChanged();
                    }

                    this.RaisePropertyChanged(() => this.YtdProfitColumn);
                }
            }
        }

        #endregion

        /// <summary>
        /// Creates a new, empty GeneralLedgerReportDefinitionDetail for the base to wrap. The
        /// caller supplies only the navigation context and isStartMarkingDirty, while the other two
        /// base arguments are fixed at true.
        /// </summary>
        public GeneralLedgerReportDefinitionDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new GeneralLedgerReportDefinitionDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has received the new entity, so code reached from
            // here can use the wrapped entity.
            this.OnCreated();
            // Called after OnCreated. Initialisation logic that depends on creation steps must go
            // here rather than in OnCreated.
            this.OnInitialised();
        }
        /// <summary>
        /// Hook pairs for each property. A Changing hook takes the value by ref before the equality
        /// check. A Changed hook runs only after a real write. A partial method declared without a
        /// body does nothing when called.
        /// </summary>
        partial void OnAccountIdChanging(ref string value);
        partial void OnAccountIdChanged();
        partial void OnAuxAnalysisChanging(ref byte? value);
        partial void OnAuxAnalysisChanged();
        partial void OnAuxFromChanging(ref string value);
        partial void OnAuxFromChanged();
        partial void OnAuxToChanging(ref string value);
        partial void OnAuxToChanged();
        partial void OnAuxTypeChanging(ref string value);
        partial void OnAuxTypeChanged();
        partial void OnColumnChanging(ref string value);
        partial void OnColumnChanged();
        partial void OnDebitCreditChanging(ref string value);
        partial void OnDebitCreditChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnDetailLineAfterChanging(ref string value);
        partial void OnDetailLineAfterChanged();
        partial void OnDetailLineBeforeChanging(ref string value);
        partial void OnDetailLineBeforeChanged();
        partial void OnDoubleLineAfterChanging(ref string value);
        partial void OnDoubleLineAfterChanged();
        partial void OnIsAdHocChanging(ref bool? value);
        partial void OnIsAdHocChanged();
        partial void OnIsCustomizedChanging(ref bool? value);
        partial void OnIsCustomizedChanged();
        partial void OnLevelChanging(ref int? value);
        partial void OnLevelChanged();
        partial void OnLineTypeChanging(ref string value);
        partial void OnLineTypeChanged();
        partial void OnPageAfterChanging(ref byte value);
        partial void OnPageAfterChanged();
        partial void OnPageBeforeChanging(ref byte value);
        partial void OnPageBeforeChanged();
        partial void OnRddIdChanging(ref string value);
        partial void OnRddIdChanged();
        partial void OnRddLineChanging(ref int value);
        partial void OnRddLineChanged();
        partial void OnRdhIdChanging(ref string value);
        partial void OnRdhIdChanged();
        partial void OnReportAccountNumberChanging(ref string value);
        partial void OnReportAccountNumberChanged();
        partial void OnSpaceAfterChanging(ref byte? value);
        partial void OnSpaceAfterChanged();
        partial void OnSpaceBeforeChanging(ref byte? value);
        partial void OnSpaceBeforeChanged();
        partial void OnYtdProfitChanging(ref byte value);
        partial void OnYtdProfitChanged();
        partial void OnYtdProfitColumnChanging(ref string value);
        partial void OnYtdProfitColumnChanged();
    }
}
