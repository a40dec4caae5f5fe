/*
 * Wraps a ChartAccountDetailResponse entity as bindable properties, each reading from Entity. In
 * the setter a property writes back only when an entity is present, calls AddConditionalIsDirty on
 * a real change and raises PropertyChanged on every set. ChartAccIdAndDescription and
 * ChartAccountDisplay are read-only values derived from the entity. Three constructors pass the
 * given entity or a freshly created one, the navigation context and three flags to the base
 * wrapper.
 */
using EvraTo.Framework.Common.Services;
#region

using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ChartAccountDetailResponseViewModel : BaseEntityWrapper<ChartAccountDetailResponse>
    {
        /// <summary>
        /// Computed on each read from AccountId and ChartDescription, with a null part turning into
        /// empty text. So "4000" with "Sales" gives "4000 - Sales", and a missing entity gives " -
        /// ". The AccountId and ChartDescription setters raise only their own names, not this one.
        /// </summary>
        public string ChartAccIdAndDescription => $"{AccountId} - {ChartDescription}";
        #region Properties

        /// <summary>
        /// Reads null when Entity is null. The setter is ignored without an entity, and dirty
        /// marking happens only when Equals finds a different value.
        /// </summary>
        public string AccountId
        {
            get => Entity?.AccountId;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountId);
                }
            }
        }

        

        public string ChartDescription
        {
            get => Entity?.ChartDescription;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartDescription, value))
                    {
                        Entity.ChartDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartDescription);
                }
            }
        }

        

        /// <summary>
        /// A nullable enum passed straight through, so a missing entity and an unset value both
        /// read as null.
        /// </summary>
        public ChartDetailCurrencyType? ChartCurrencyType
        {
            get => Entity?.ChartCurrencyType;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartCurrencyType, value))
                    {
                        Entity.ChartCurrencyType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartCurrencyType);
                }
            }
        }

        

        public string ChartCurrencyId
        {
            get => Entity?.ChartCurrencyId;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartCurrencyId, value))
                    {
                        Entity.ChartCurrencyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartCurrencyId);
                }
            }
        }

        

        public string ChartPosting
        {
            get => Entity?.ChartPosting;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartPosting, value))
                    {
                        Entity.ChartPosting = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartPosting);
                }
            }
        }

        

        public string ChartType
        {
            get => Entity?.ChartType;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartType, value))
                    {
                        Entity.ChartType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartType);
                }
            }
        }

        

        public string ChartHeaderId
        {
            get => Entity?.ChartHeaderId;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartHeaderId, value))
                    {
                        Entity.ChartHeaderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartHeaderId);
                }
            }
        }

        

        public string ChartDetailParentId
        {
            get => Entity?.ChartDetailParentId;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartDetailParentId, value))
                    {
                        Entity.ChartDetailParentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartDetailParentId);
                }
            }
        }

        

        public string ChartDetailId
        {
            get => Entity?.ChartDetailId;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartDetailId, value))
                    {
                        Entity.ChartDetailId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartDetailId);
                }
            }
        }

        

        /// <summary>
        /// Has no setter, so it always reflects the entity's own value and is never marked dirty
        /// from here.
        /// </summary>
        public string ChartAccountDisplay
        {
            get => Entity?.ChartAccountDisplay;
        }

        

        /// <summary>
        /// Comparing with true turns a missing entity into false rather than null.
        /// </summary>
        public bool IsBankAccount
        {
            get => Entity?.IsBankAccount == true;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsBankAccount, value))
                    {
                        Entity.IsBankAccount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsBankAccount);
                }
            }
        }

        

        /// <summary>
        /// Unlike IsBankAccount and IsVoyAccount, this stays nullable, so null means either no
        /// entity or no value set.
        /// </summary>
        public bool? IsIntercompany
        {
            get => Entity?.IsIntercompany;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsIntercompany, value))
                    {
                        Entity.IsIntercompany = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsIntercompany);
                }
            }
        }

        

        public string CrewType
        {
            get => Entity?.CrewType;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewType, value))
                    {
                        Entity.CrewType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewType);
                }
            }
        }

        

        /// <summary>
        /// Follows the same false-on-missing-entity rule as IsBankAccount.
        /// </summary>
        public bool IsVoyAccount
        {
            get => Entity?.IsVoyAccount == true;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsVoyAccount, value))
                    {
                        Entity.IsVoyAccount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsVoyAccount);
                }
            }
        }

        #endregion
        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty fixed to true, and false and true in
        /// the first and third flag positions.
        /// </summary>
        public ChartAccountDetailResponseViewModel(ChartAccountDetailResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Same as the first constructor, except that the caller chooses the isStartMarkingDirty
        /// flag.
        /// </summary>
        public ChartAccountDetailResponseViewModel(ChartAccountDetailResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Creates a new, empty ChartAccountDetailResponse and passes true as the first flag, the
        /// only constructor to do so. The caller again chooses isStartMarkingDirty.
        /// </summary>
        public ChartAccountDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ChartAccountDetailResponse(), context, true, isStartMarkingDirty, true)
        {
        }
    }
}
