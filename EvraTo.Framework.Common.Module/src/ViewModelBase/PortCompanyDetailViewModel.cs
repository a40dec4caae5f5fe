/*
 * Wraps a port-company link entity and exposes its three ids and deleted flag as change-notifying
 * properties. Each write goes back to the entity, and the wrapper is marked dirty only when the
 * value differs. A private helper formats the linked company's types as one comma-separated
 * string.
 */
using System;
using System.Linq;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PortCompanyDetailViewModel : BaseEntityWrapper<PortCompanyDetail>
    {
        public Action ExternalChanges;

        /// <summary>
        /// The getter returns null without an entity. The setter ignores writes while the entity is
        /// null, raises PropertyChanged on every other write, and marks dirty only on a real
        /// change.
        /// </summary>
        public string CpoId
        {
            get { return Entity == null ? null : Entity.CpoId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CpoId, value))
                    {
                        Entity.CpoId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CpoId);
                }
            }
        }

        public string PrtId
        {
            get { return Entity == null ? null : Entity.PrtId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PrtId, value))
                    {
                        Entity.PrtId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrtId);
                }
            }
        }

        public string CmpId
        {
            get { return Entity == null ? null : Entity.CmpId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }

        public bool IsDeleted
        {
            get { return Entity == null ? false : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Joins the company's type values with ", ". For example, types "Agent" and "Supplier"
        /// give "Agent, Supplier". It returns null, not an empty string, when the entity, its
        /// CompanyDetail or the type list is missing, or when the list is empty.
        /// </summary>
        private string GetCompanyTypeAssigned()
        {
            if (Entity != null && Entity.CompanyDetail != null)
            {
                if (Entity.CompanyDetail.CompanyTypes != null && Entity.CompanyDetail.CompanyTypes.Any())
                    return string.Join(", ", Entity.CompanyDetail.CompanyTypes.Select(p => p));
            }
            return null;
        }
    }
}
