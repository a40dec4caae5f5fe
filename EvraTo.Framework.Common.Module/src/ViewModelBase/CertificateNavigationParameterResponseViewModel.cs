/*
 * Exposes a certificate navigation response's issue and expiry dates for binding. Each property
 * passes through to the wrapped entity. It marks the entity dirty only on an actual change.
 */
using System;
using EvraTo.Contracts.Custom.Certificates;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{

    public partial class CertificateNavigationParameterResponseViewModel : BaseEntityWrapper<CertificateNavigationParameterResponse>
    {
        public DateTime? IssueDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.IssueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IssueDate, value))
                    {
                        Entity.IssueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IssueDate);
                }
            }
        }

        /// <summary>
        /// Like IssueDate, a null entity makes the getter return null and the setter do nothing.
        /// The change notification fires even when the assigned date equals the stored one.
        /// </summary>
        public DateTime? ExpiryDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ExpiryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpiryDate, value))
                    {
                        Entity.ExpiryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpiryDate);
                }
            }
        }
    }

}
