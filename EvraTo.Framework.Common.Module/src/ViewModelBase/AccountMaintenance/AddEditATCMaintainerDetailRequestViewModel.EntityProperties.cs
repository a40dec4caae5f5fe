/*
 * Wraps an AddEditATCMaintainerDetailRequest so its fields can be edited through bound properties.
 * Each getter reads from the wrapped Entity, and each setter writes back only on a real change,
 * calls AddConditionalIsDirty, and then raises a notification. The two constructors that hand the
 * base an entity also call AddValidationsRules after base construction. The delegating overloads
 * reach that call through this(...), while the parameterless constructor does not call it. Unlike
 * the response wrapper, the request has no CountryName, only CountryCode.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    public partial class AddEditATCMaintainerDetailRequestViewModel : BaseEntityWrapper<AddEditATCMaintainerDetailRequest>
    {
        /// <summary>
        /// Read on every get, so edits made to Entity directly appear on the next read without any
        /// notification from here.
        /// </summary>
        public string ACCID
        {
            get { return Entity != null ? Entity.ACCID : null; }
            set
            {
                if (Entity != null)
                {
                    // Only a differing value is written and marked dirty; null over null counts as
                    // equal, so clearing an already empty field changes nothing.
                    if (!Equals(Entity.ACCID, value))
                    {
                        Entity.ACCID = value;

                        AddConditionalIsDirty();
                    }

                    // Raised after AddConditionalIsDirty has run, so listeners reacting to the
                    // notification come after the dirty call for the same edit.
                    RaisePropertyChanged(() => ACCID);
                }
            }
        }
        public string ATCCode
        {
            get { return Entity != null ? Entity.ATCCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ATCCode, value))
                    {
                        Entity.ATCCode = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ATCCode);
                }
            }
        }
        public string ATCID
        {
            get { return Entity != null ? Entity.ATCID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ATCID, value))
                    {
                        Entity.ATCID = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ATCID);
                }
            }
        }
        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }
        public string GuideCriteria
        {
            get { return Entity != null ? Entity.GuideCriteria : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GuideCriteria, value))
                    {
                        Entity.GuideCriteria = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GuideCriteria);
                }
            }
        }
        public string CountryCode
        {
            get { return Entity != null ? Entity.CountryCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryCode, value))
                    {
                        Entity.CountryCode = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CountryCode);
                }
            }
        }
        /// <summary>
        /// False stands in for a missing entity, and a set is ignored in that case rather than
        /// creating one.
        /// </summary>
        public bool IsActive
        {
            get { return Entity != null ? Entity.IsActive : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        /// <summary>
        /// Forwards true for isStartMarkingDirty to the overload below, which is the one that also
        /// adds the validation rules.
        /// </summary>
        public AddEditATCMaintainerDetailRequestViewModel(AddEditATCMaintainerDetailRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// The required-field rules are registered in this constructor and in the constructor that
        /// creates a new request from a navigation context.
        /// </summary>
        public AddEditATCMaintainerDetailRequestViewModel(AddEditATCMaintainerDetailRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs only after base construction has taken the entity and context, so the rules are
            // added to a wrapper that already holds its request.
            AddValidationsRules();
        }

        /// <summary>
        /// Delegates with true, ending in the constructor that builds a new request and adds the
        /// rules.
        /// </summary>
        public AddEditATCMaintainerDetailRequestViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// The required-field rules are added here, so a request created by this constructor reports
        /// missing fields.
        /// </summary>
        public AddEditATCMaintainerDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new AddEditATCMaintainerDetailRequest(), context, true, isStartMarkingDirty, true)
        {
            AddValidationsRules();
        }

        /// <summary>
        /// Neither the base arguments nor AddValidationsRules are applied here, so an instance
        /// built this way gets none of the rules this class adds; the null checks in each property
        /// cover a wrapper with no entity.
        /// </summary>
        public AddEditATCMaintainerDetailRequestViewModel()
        {
        }
    }
}
