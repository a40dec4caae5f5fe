/*
 * Wraps a VesselCertificateAuditLogDetail so its extended certificate number and its local and UTC
 * log dates can be bound. Each setter does nothing without an Entity, writes and calls
 * AddConditionalIsDirty only on a changed value, and notifies either way. The two dates are
 * separate fields, and setting one never updates the other.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{   
    public partial class VesselCertificateAuditLogDetailViewModel : BaseEntityWrapper<VesselCertificateAuditLogDetail>
    {
        public Nullable<int> CertificateExtendedNumber
        {

            get
            {
                return Entity?.CertificateExtendedNumber;
            }
            set
            {
                if (!(Entity is null))
                {
                    if (!Equals(Entity.CertificateExtendedNumber, value))
                    {
                        Entity.CertificateExtendedNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CertificateExtendedNumber);
                }
            }
        }

        public DateTime LogDateLocal
        {

            get
            {
                // LogDateLocal is not nullable, so with no Entity it reads as default(DateTime)
                // rather than null, unlike LogDateUTC below.
                return Entity?.LogDateLocal ?? default;
            }
            set
            {
                if (!(Entity is null))
                {
                    if (!Equals(Entity.LogDateLocal, value))
                    {
                        Entity.LogDateLocal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LogDateLocal);
                }
            }
        }

        public Nullable<DateTime> LogDateUTC
        {

            get
            {
                return Entity?.LogDateUTC;
            }
            set
            {
                if (!(Entity is null))
                {
                    // Equality here compares ticks and ignores DateTimeKind. A value with the same
                    // tick count but a different Kind counts as no change and is not written.
                    if (!Equals(Entity.LogDateUTC, value))
                    {
                        Entity.LogDateUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LogDateUTC);
                }
            }
        }

    }
}
