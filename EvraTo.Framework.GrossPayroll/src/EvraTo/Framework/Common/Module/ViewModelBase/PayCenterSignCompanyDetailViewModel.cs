/*
 * Wraps a PayCenterSignCompanyDetail entity so its ids, company description and two flags can be
 * bound as properties. Each setter does nothing while Entity is null. Otherwise it writes the
 * value and calls AddConditionalIsDirty only when object.Equals reports a difference, and it
 * raises PropertyChanged either way. Constructors either wrap a given entity or create a new
 * PayCenterSignCompanyDetail, passing false or true as the base's third argument.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.ResourceManager;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PayCenterSignCompanyDetailViewModel : BaseEntityWrapper<PayCenterSignCompanyDetail>
    {
        #region Local Properties
        public string PsmId
        {
            get { return Entity != null ? Entity.PsmId : null; }
            set
            {
                if (Entity != null)
                {
                    // Ordinal, case-sensitive comparison: only a real change to the id marks the
                    // wrapper dirty, but bindings are refreshed on every assignment.
                    if (!object.Equals(Entity.PsmId, value))
                    {
                        Entity.PsmId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PsmId);
                }
            }
        }

        public string CenId
        {
            get { return Entity != null ? Entity.CenId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CenId, value))
                    {
                        Entity.CenId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CenId);
                }
            }
        }

        public string CompanyId
        {
            get { return Entity != null ? Entity.CompanyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        /// <summary>
        /// Stored on the entity next to CompanyId. A change to one is not propagated to the other
        /// here.
        /// </summary>
        public string CompanyDescription
        {
            get { return Entity != null ? Entity.CompanyDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyDescription, value))
                    {
                        Entity.CompanyDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyDescription);
                }
            }
        }

        public bool PSMDefaultValue
        {
            // Returns false when no entity is wrapped, so an unbound wrapper reads as not default.
            get { return Entity != null ? Entity.PSMDefaultValue : false; }
            set
            {
                if (Entity != null)
                {
                    // Boxed bool comparison, so assigning the current flag again skips
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.PSMDefaultValue, value))
                    {
                        Entity.PSMDefaultValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PSMDefaultValue);
                }
            }
        }

        public bool PSMActive
        {
            // Like PSMDefaultValue, this falls back to false without an entity, and setting it is
            // ignored in that case.
            get { return Entity != null ? Entity.PSMActive : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PSMActive, value))
                    {
                        Entity.PSMActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PSMActive);
                }
            }
        }
        #endregion

        #region Constructors.
        public PayCenterSignCompanyDetailViewModel(PayCenterSignCompanyDetail entity, INavigationContext context)
            : this(entity, context, true) { }

        /// <summary>
        /// Passes the given entity with false as the third base argument. Only isStartMarkingDirty
        /// varies between callers.
        /// </summary>
        public PayCenterSignCompanyDetailViewModel(PayCenterSignCompanyDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public PayCenterSignCompanyDetailViewModel(INavigationContext context)
            : this(context, true) { }

        /// <summary>
        /// Builds a new PayCenterSignCompanyDetail and passes true as the third base argument.
        /// </summary>
        public PayCenterSignCompanyDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PayCenterSignCompanyDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Calls the base parameterless constructor. If Entity stays null, every getter returns
        /// null or false.
        /// </summary>
        public PayCenterSignCompanyDetailViewModel() { }
        #endregion
    }
}
