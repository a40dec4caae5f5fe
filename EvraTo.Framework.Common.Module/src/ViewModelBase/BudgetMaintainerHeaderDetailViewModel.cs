/*
 * Wraps a newly created budget maintainer header entity for editing and validation, and adds some
 * view-only state. The constructor always starts from a fresh entity and runs OnInitialised.
 * OnInitialised sets the status text, short code and colour from IsActive, then registers the
 * validation rules. Entity-backed setters write through to the entity and mark it dirty only on a
 * real change. A change to EffectiveFrom also calls the GetDetails callback. The status and
 * CloneFromYear properties live only in this class, so they are never marked dirty.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BudgetMaintainerHeaderDetailViewModel : BaseEntityWrapper<Contracts.Custom.Budget.BudgetMaintainerHeaderDetail>
    {
        /// <summary>
        /// The owner assigns this callback. It is invoked only when EffectiveFrom actually changes,
        /// and leaving it null is allowed because the call is null-conditional.
        /// </summary>
        public Action GetDetails;
        
        #region Constructor

        /// <summary>
        /// A new, empty entity is always created here, so this constructor cannot wrap existing
        /// data. It is marked as new, and it asks the base to validate on each property change.
        /// </summary>
        public BudgetMaintainerHeaderDetailViewModel(INavigationContext context,bool isStartMarkingDirty)
            : base(new Contracts.Custom.Budget.BudgetMaintainerHeaderDetail() , context, isNew: true,isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // This runs after the base constructor, so Entity already exists when OnInitialised
            // reads IsActive.
            OnInitialised();
        }

        #endregion
        #region Methods

        /// <summary>
        /// Registers three rules. Each returns a message when the rule fails and string.Empty when
        /// it passes. It is called once, from OnInitialised.
        /// </summary>
        public void AddValidations()
        {
            AddPropertyValidation(() => EffectiveFrom, () =>
            {
                if (!EffectiveFrom.HasValue)
                {
                    return "Year is mandatory.";
                }

                return string.Empty;
            });

            // IsNullOrWhiteSpace rejects null, "" and blank strings, so a name of "  " fails the
            // rule even though it is not null.
            AddPropertyValidation(() => Name, () =>
            {
                if (string.IsNullOrWhiteSpace(Name))
                {
                    return "Name is mandatory.";
                }

                return string.Empty;
            });

            // The rule depends on IsCloning. With IsCloning false, a null CloneFromYear passes.
            // With IsCloning true, a null CloneFromYear fails with the message.
            AddPropertyValidation(() => CloneFromYear, () =>
            {
                if (IsCloning && !CloneFromYear.HasValue)
                {
                    return "Year is mandatory.";
                }

                return string.Empty;
            });
        }

        #endregion

        #region Events

        /// <summary>
        /// The three status properties are derived once, here, from the new entity's IsActive.
        /// Later IsActive changes do not recompute them.
        /// </summary>
        private void OnInitialised()
        {
            if (IsActive)
            {
                StatusDescription = "Active";
                StatusShortCode = "A";
                StatusColor = KPI.Green;
            }
            else
            {
                StatusDescription = "Inactive";
                StatusShortCode = "I";
                StatusColor = KPI.Red;
            }

            AddValidations();
        }

        /// <summary>
        /// Called from the EffectiveFrom setter only after the entity holds the new value, so
        /// GetDetails sees the updated date.
        /// </summary>
        private void OnEffectiveFromChanged()
        {
            GetDetails?.Invoke();
        }

        #endregion

        private KPI _statusColor;

        private string _statusDescription;

        private string _statusShortCode;

        /// <summary>
        /// This value is held only in the view model and not on the entity, so changing it never
        /// marks the wrapper dirty.
        /// </summary>
        private DateTime? _cloneFromYear;

        private string _rankCategoryId;

        private string _rankCategoryDescription;

        public string HeaderId
        {
            get
            {
                return Entity != null ? Entity.HeaderId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HeaderId, value))
                    {
                        Entity.HeaderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HeaderId);
                }
            }
        }

        public string Description
        {
            get
            {
                return Entity != null ? Entity.Description : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string Name
        {
            get
            {
                return Entity != null ? Entity.Name : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Name);
                }
            }
        }

        /// <summary>
        /// When the value changes, the entity is written and marked dirty, then GetDetails runs,
        /// and only then is the notification raised. Bindings are notified after the callback has
        /// finished.
        /// </summary>
        public DateTime? EffectiveFrom
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.EffectiveFrom;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EffectiveFrom, value))
                    {
                        Entity.EffectiveFrom = value;
                        AddConditionalIsDirty();
                        // This sits inside the equality check, so assigning the same date again
                        // does not call GetDetails a second time.
                        OnEffectiveFromChanged();
                    }

                    RaisePropertyChanged(() => EffectiveFrom);
                }
            }
        }

        /// <summary>
        /// Changing IsActive marks the wrapper dirty but leaves StatusDescription, StatusShortCode
        /// and StatusColor as set at initialisation.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return Entity != null ? Entity.IsActive : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public string CloneId
        {
            get
            {
                return Entity != null ? Entity.CloneId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CloneId, value))
                    {
                        Entity.CloneId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CloneId);
                }
            }
        }

        /// <summary>
        /// CloneYear is a non-nullable int on the entity and returns 0 with no entity. It is
        /// separate from the DateTime? CloneFromYear held in the view model.
        /// </summary>
        public int CloneYear
        {
            get
            {
                return Entity != null ? Entity.CloneYear : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CloneYear, value))
                    {
                        Entity.CloneYear = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CloneYear);
                }
            }
        }

        /// <summary>
        /// IsCloning decides whether the CloneFromYear rule applies, but this setter does not
        /// re-run that rule itself.
        /// </summary>
        public bool IsCloning
        {
            get
            {
                return Entity != null ? Entity.IsCloning : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCloning, value))
                    {
                        Entity.IsCloning = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCloning);
                }
            }
        }

        public string WageScaleTypeID
        {
            get
            {
                return Entity != null ? Entity.WageScaleTypeID : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WageScaleTypeID, value))
                    {
                        Entity.WageScaleTypeID = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WageScaleTypeID);
                }
            }
        }

        public string CurId
        {
            get
            {
                return Entity != null ? Entity.CurId : default;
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

        /// <summary>
        /// Write-only, like BidRequestType in the header detail view model, so it uses nameof for
        /// its notification.
        /// </summary>
        public BudgetAuditLogEventType AuditLogEventType
        {
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AuditLogEventType, value))
                    {
                        Entity.AuditLogEventType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(nameof(AuditLogEventType));
                }
            }
        }


        /// <summary>
        /// The properties from here on are backed by local fields. They store the value and raise a
        /// notification on every assignment, with no equality check and no dirty marking.
        /// </summary>
        public KPI StatusColor
        {
            get { return _statusColor; }
            set
            {
                _statusColor = value;
                RaisePropertyChanged(() => StatusColor);
            }
        }

        public string StatusDescription
        {
            get { return _statusDescription; }
            set
            {
                _statusDescription = value;
                RaisePropertyChanged(() => StatusDescription);
            }
        }

        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set
            {
                _statusShortCode = value;
                RaisePropertyChanged(() => StatusShortCode);
            }
        }

        /// <summary>
        /// This is the field that the CloneFromYear validation rule checks. It never reaches the
        /// entity unless some other code copies it there.
        /// </summary>
        public DateTime? CloneFromYear
        {
            get { return _cloneFromYear; }
            set
            {
                _cloneFromYear = value;
                RaisePropertyChanged(() => CloneFromYear);
            }
        }
    }
}
