/*
 * Presents one crew expense header as a bindable row: most properties read and write straight
 * through to the wrapped ExpenseHeader entity, and an edit that changes a value goes through the
 * base class's dirty tracking. Read-only display members are derived from the same entity values:
 * HeaderDescription from CategoryId, StatusCode, ShortCode and StatusDescription from StatusId,
 * and the payment tooltip from PaymentType. A second group of members is held only in fields on
 * the wrapper and never touches the entity or the dirty state: the crew name parts, the button
 * visibility flags, UpdatedBy and IsTotalPayOutExeceeded. Changing an entity value does not
 * refresh the derived members for you. Only the StatusId setter refreshes one of them, StatusCode.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewExpenses;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ExpenseHeaderViewModel : BaseEntityWrapper<ExpenseHeader>, IScrollItem
    {
        #region Properties
        /// <summary>
        /// Every wrapped setter follows one rule: a null Entity makes the set a silent no-op, a
        /// changed value marks the wrapper dirty, and PropertyChanged is raised even when the value
        /// is unchanged.
        /// </summary>
        public Int32 Id
        {
            // A missing entity and a stored id of 0 both read as 0, so a caller cannot tell them
            // apart from this getter alone.
            get => Entity != null ? Entity.Id : 0;
            set
            {
                if (Entity != null)
                {
                    // Comparing first means that setting the value it already holds leaves the
                    // entity untouched and adds no dirty mark. Only the notification below still
                    // fires.
                    if (!object.Equals(Entity.Id, value))
                    {
                        Entity.Id = value;
                        // The dirty mark goes through the base helper instead of a flag set here,
                        // so every wrapped property shares the same rule for when an edit counts.
                        AddConditionalIsDirty();
                    }
                    // MvvmLight reads the property name from the lambda expression, so a rename of
                    // the property carries over to the notification.
                    RaisePropertyChanged(() => Id);
                }
            }
        }
        public Int32 ClientId
        {
            get => Entity != null ? Entity.ClientId : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientId);
                }
            }
        }
        public String Fullname
        {
            // This is the entity's stored name and is separate from CrewFullName. CrewFullName is
            // built from the wrapper-only ForeName and SurName fields.
            get => Entity != null ? Entity.Fullname : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Fullname, value))
                    {
                        Entity.Fullname = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Fullname);
                }
            }
        }
        public String CrewId
        {
            get => Entity != null ? Entity.CrewId : null;
            set
            {
                if (Entity != null)
                {
                    // For strings, object.Equals compares text ordinally and with case. Changing
                    // "ab" to "AB" counts as an edit, and so does changing null to "".
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        public String ServicerecordId
        {
            get => Entity != null ? Entity.ServicerecordId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServicerecordId, value))
                    {
                        Entity.ServicerecordId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServicerecordId);
                }
            }
        }
        /// <summary>
        /// Exposes the entity's AssignmentDescription under a different name, so bindings and the
        /// entity use different member names.
        /// </summary>
        public String SeafererAssignment
        {
            get => Entity != null ? Entity.AssignmentDescription : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AssignmentDescription, value))
                    {
                        Entity.AssignmentDescription = value;
                        AddConditionalIsDirty();
                    }
                    // The notification uses the wrapper's name, SeafererAssignment. Bindings
                    // listening for AssignmentDescription on this object are not told of the
                    // change.
                    RaisePropertyChanged(() => SeafererAssignment);
                }
            }
        }
        /// <summary>
        /// With no entity the getter returns 0 rather than null, so HeaderDescription still sees
        /// HasValue and casts 0 to the category enum.
        /// </summary>
        public Int32? CategoryId
        {
            get => Entity != null ? Entity.CategoryId : 0;
            set
            {
                if (Entity != null)
                {
                    // Nullable ints compare by value, and two nulls are equal. Setting null over
                    // null adds no dirty mark, while null to 5 does.
                    if (!object.Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }
        public String Currency
        {
            get => Entity != null ? Entity.Currency : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }
        /// <summary>
        /// Wraps TotalValue. Without an entity it reads 0, not null, unlike the other nullable
        /// members here.
        /// </summary>
        public Decimal? Amount
        {
            get => Entity != null ? Entity.TotalValue : 0;
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so setting 1.00 over a stored 1.0 counts as
                    // equal. The assignment is skipped and the entity keeps 1.0.
                    if (!object.Equals(Entity.TotalValue, value))
                    {
                        Entity.TotalValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }
        /// <summary>
        /// Wraps the entity's SubmittedDate.
        /// </summary>
        public DateTime? SubmittedOn
        {
            get => Entity != null ? Entity.SubmittedDate : null;
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind. A value that differs only
                    // in Kind, such as Local against Utc at the same ticks, is not stored and adds
                    // no dirty mark.
                    if (!object.Equals(Entity.SubmittedDate, value))
                    {
                        Entity.SubmittedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubmittedOn);
                }
            }
        }
        public Int32? ActivityId
        {
            // Unlike CategoryId and StatusId, ActivityId reads null when there is no entity.
            get => Entity != null ? Entity.ActivityId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityId, value))
                    {
                        Entity.ActivityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityId);
                }
            }
        }
        /// <summary>
        /// As with CategoryId, a missing entity reads as 0 rather than null, which
        /// StatusDescription then treats as "no status".
        /// </summary>
        public Int32? StatusId
        {
            get => Entity != null ? Entity.StatusId : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                    // StatusCode is derived from StatusId, so it is refreshed here. ShortCode and
                    // StatusDescription also derive from StatusId but get no notification from
                    // this setter.
                    RaisePropertyChanged(() => StatusCode);
                }
            }
        }
        public Int32 DetailItems
        {
            get => Entity != null ? Entity.DetailItems : 0;
            // This setter follows the same pattern as the others. A count assigned here is stored
            // on the entity and can mark the wrapper dirty.
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DetailItems, value))
                    {
                        Entity.DetailItems = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DetailItems);
                }
            }
        }
        public String Comments
        {
            get => Entity != null ? Entity.Comments : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }
        public Int32? PaymentType
        {
            get => Entity != null ? Entity.PaymentType : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PaymentType, value))
                    {
                        Entity.PaymentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaymentType);
                }
            }
        }
        public String PaymentMethodId
        {
            get => Entity != null ? Entity.PaymentMethodId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PaymentMethodId, value))
                    {
                        Entity.PaymentMethodId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaymentMethodId);
                }
            }
        }
        public String NatId
        {
            get => Entity != null ? Entity.NatId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NatId, value))
                    {
                        Entity.NatId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NatId);
                }
            }
        }
        public String MobCellDescription
        {
            get => Entity != null ? Entity.MobCellDescription : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MobCellDescription, value))
                    {
                        Entity.MobCellDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobCellDescription);
                }
            }
        }
        public String ActivityDescription
        {
            get => Entity != null ? Entity.ActivityDescription : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityDescription, value))
                    {
                        Entity.ActivityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityDescription);
                }
            }
        }
        public String PayRunId
        {
            get => Entity != null ? Entity.PayRunId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayRunId, value))
                    {
                        Entity.PayRunId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayRunId);
                }
            }
        }
        public String RankShortCode
        {
            get => Entity != null ? Entity.RankShortCode : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }
        public String CrwPcn
        {
            get => Entity != null ? Entity.CrwPcn : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwPcn, value))
                    {
                        Entity.CrwPcn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwPcn);
                }
            }
        }
        /// <summary>
        /// The three visibility flags live on the wrapper. Changing one never marks the entity
        /// dirty.
        /// </summary>
        private Boolean _isEditExpenseButtonVissible;

        private Boolean _isDeleteExpenseButtonVissible;
        private Boolean _isViewExpenseButtonVissible;

        public DateTime? UpdatedOn
        {
            // UpdatedOn comes from the entity, but UpdatedBy further down is a wrapper field.
            // Setting UpdatedBy therefore changes nothing on the entity.
            get => Entity != null ? Entity.UpdatedOn : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
        public String ActivityShortCode
        {
            get => Entity != null ? Entity.ActivityShortCode : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityShortCode, value))
                    {
                        Entity.ActivityShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityShortCode);
                }
            }
        }
        /// <summary>
        /// The name parts are held on the wrapper rather than the entity. CrewFullName reads them
        /// on every access.
        /// </summary>
        private String _foreName;
        private String _surName;
        /// <summary>
        /// Built from SurName and ForeName, not from the entity's Fullname. Null parts concatenate
        /// as empty, so two null names give ", ". No change notification is raised for this member.
        /// </summary>
        public string CrewFullName 
        { 
            // With ForeName "Ann" and SurName "Lee" this yields "Lee, Ann". With only a surname it
            // yields "Lee, ".
            get
            { return SurName + ", " + ForeName; }
        }
        private string _updatedBy;
        private bool _isTotalPayOutExeceeded;
        /// <summary>
        /// Returns the enum member name for CategoryId. An id with no matching member yields its
        /// number as text, for example "42".
        /// </summary>
        public String HeaderDescription
        {
            get
            {
                if (CategoryId.HasValue)
                {
                    // The HasValue check above keeps the nullable cast from throwing. Any integer
                    // casts to the enum, whether or not it names a member.
                    return ((CrewExpenseCategoryEnum)CategoryId).ToString();
                }
                return null;
            }
        }
        /// <summary>
        /// Maps the status to the KPI colour indicator. Paid shares the SentForPayment indicator. A
        /// null status, or an id outside the listed cases, also falls through to SentForPayment.
        /// </summary>
        public KPI StatusCode
        {
            get
            {
                if (StatusId.HasValue)
                {
                    // Casting an integer to an enum never throws. An unknown id simply matches no
                    // case and falls out of the switch.
                    switch ((CrewExpenseStatusEnum)StatusId.Value)
                    {
                        case CrewExpenseStatusEnum.Draft:
                            return KPI.Draft;
                        case CrewExpenseStatusEnum.Submitted:
                            return KPI.Submitted;
                        case CrewExpenseStatusEnum.CorrectionRequired:
                            return KPI.CorrectionRequired;
                        case CrewExpenseStatusEnum.Approved:
                            return KPI.Approved;
                        case CrewExpenseStatusEnum.Processed:
                            return KPI.Processed;
                        case CrewExpenseStatusEnum.Rejected:
                            return KPI.Rejected;
                        case CrewExpenseStatusEnum.InProcess:
                            return KPI.InProcess;
                        case CrewExpenseStatusEnum.Validate:
                            return KPI.Validate;
                        case CrewExpenseStatusEnum.SentForPayment:
                            return KPI.SentForPayment;
                        case CrewExpenseStatusEnum.Paid:
                            return KPI.SentForPayment;
                    }
                }
                return KPI.SentForPayment;
            }
        }
        /// <summary>
        /// Short status label for compact display. Processed and Paid both give "P", so the label
        /// alone cannot tell them apart. A null or unlisted status gives null.
        /// </summary>
        public String ShortCode
        {
            get
            {
                if (StatusId.HasValue)
                {
                    switch ((CrewExpenseStatusEnum)StatusId.Value)
                    {
                        case CrewExpenseStatusEnum.Draft:
                            return "DR";
                        case CrewExpenseStatusEnum.Submitted:
                            return "S";
                        case CrewExpenseStatusEnum.CorrectionRequired:
                            return "CR";
                        case CrewExpenseStatusEnum.Approved:
                            return "A";
                        case CrewExpenseStatusEnum.Processed:
                            return "P";
                        case CrewExpenseStatusEnum.Rejected:
                            return "RJ";
                        case CrewExpenseStatusEnum.InProcess:
                            return "IP";
                        case CrewExpenseStatusEnum.Validate:
                            return "V";
                        case CrewExpenseStatusEnum.SentForPayment:
                            return "SP";
                        case CrewExpenseStatusEnum.Paid:
                            return "P";
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// A null StatusId and a StatusId of 0 both give null. Any other value is cast to the
        /// status enum and looked up through EnumsHelper.
        /// </summary>
        public String StatusDescription => StatusId.GetValueOrDefault() != 0 ? EnumsHelper.GetKeyValue<CrewExpenseStatusEnum>((CrewExpenseStatusEnum)StatusId.Value) : null;

        /// <summary>
        /// PaymentType values 5, 6 and 7 map to PortageBill, BankAccount and PaymentCard. Null or
        /// any other value shows "No Payment".
        /// </summary>
        public String PaymentMethodCheckTooltip
        {
            get
            {
                if (PaymentType.HasValue)
                {
                    // Each check is a lifted comparison on the nullable value. For example,
                    // PaymentType 6 skips the first check and returns BankAccount on the second.
                    if (PaymentType == 5)
                    {
                        // Enum ToString gives the member name, so the tooltip text is the name
                        // exactly as spelled in the enum.
                        return CrewExpensePaymentTypeEnum.PortageBill.ToString();
                    }

                    if (PaymentType == 6)
                    {
                        return CrewExpensePaymentTypeEnum.BankAccount.ToString();
                    }

                    if (PaymentType == 7)
                    {
                        return CrewExpensePaymentTypeEnum.PaymentCard.ToString();
                    }
                }
                return "No Payment";
            }
        }

        #endregion

        /// <summary>
        /// This setter and SurName assign and notify on every set, even when the value is
        /// unchanged. Neither adds a dirty mark.
        /// </summary>
        public String ForeName
        {
            get { return _foreName; }
            set
            {
                _foreName = value;
                // Only ForeName is notified here. Bindings on CrewFullName are not told that its
                // input changed.
                RaisePropertyChanged(() => ForeName);
            }
        }

        public String SurName
        {
            get { return _surName; }
            set
            {
                _surName = value;
                RaisePropertyChanged(() => SurName);
            }
        }

        public Boolean IsEditExpenseButtonVissible
        {
            get { return _isEditExpenseButtonVissible; }
            // MvvmLight's Set compares with the default equality comparer. It assigns and raises
            // PropertyChanged only when the value differs, unlike the entity-backed setters above.
            set { Set(() => IsEditExpenseButtonVissible, ref _isEditExpenseButtonVissible, value); }
        }

        public Boolean IsDeleteExpenseButtonVissible
        {
            get { return _isDeleteExpenseButtonVissible; }
            set { Set(() => IsDeleteExpenseButtonVissible, ref _isDeleteExpenseButtonVissible, value); }
        }

        public Boolean IsViewExpenseButtonVissible
        {
            get { return _isViewExpenseButtonVissible; }
            set { Set(() => IsViewExpenseButtonVissible, ref _isViewExpenseButtonVissible, value); }
        }

        /// <summary>
        /// UpdatedBy follows the Set pattern, so setting the same name twice raises nothing the
        /// second time.
        /// </summary>
        public string UpdatedBy
        {
            get { return _updatedBy; }
            set { Set(() => UpdatedBy, ref _updatedBy, value); }
        }

        /// <summary>
        /// Nothing in this class computes this flag. It reflects only what a caller last assigned.
        /// </summary>
        public bool IsTotalPayOutExeceeded
        {
            get { return _isTotalPayOutExeceeded; }
            set { Set(() => IsTotalPayOutExeceeded, ref _isTotalPayOutExeceeded, value); }
        }

        /// <summary>
        /// The flags are passed to the base unchanged. The fourth argument here is true, in the
        /// position that other wrappers of the same base fill with an isStartMarkingDirty value.
        /// </summary>
        public ExpenseHeaderViewModel(ExpenseHeader entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// If the base leaves Entity null, every entity-backed getter returns its fallback and
        /// every such setter does nothing. The field-backed members still work.
        /// </summary>
        public ExpenseHeaderViewModel()
        {
        }
    }
}
