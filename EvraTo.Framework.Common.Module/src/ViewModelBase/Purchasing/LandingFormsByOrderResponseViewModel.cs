/*
 * Wraps a LandingFormsByOrderResponse entity, derives read-only status views from its StatusId key
 * string, and exposes an editable landing date. Status turns the key back into a LandingFormStatus
 * member through EnumsHelper. LandingFormStatusKPI maps four particular statuses onto KPI values.
 * Both derived properties return null when StatusId is null, empty or whitespace. LandingDate
 * passes writes to the entity only when one is attached, marks the wrapper dirty only on a real
 * change, and then notifies listeners.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Represents a Model that wraps a POCO class.
    /// </summary>

    public partial class LandingFormsByOrderResponseViewModel : BaseEntityWrapper<LandingFormsByOrderResponse>
    {
        #region Properties

        public LandingFormStatus? Status
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(StatusId))
                {
                    // The stored key is first translated by EnumsHelper into a string that
                    // Enum.Parse reads as a LandingFormStatus member, then parsed.
                    return (LandingFormStatus)Enum.Parse(typeof(LandingFormStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(LandingFormStatus), StatusId));
                }
                return null;
            }
        }

        public KPI? LandingFormStatusKPI
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(StatusId))
                {
                    // Each branch compares StatusId with a status's key value; any status outside
                    // these four falls through to null.
                    if (StatusId == EnumsHelper.GetKeyValue(LandingFormStatus.BeingPrepared))
                    {
                        return KPI.VesselOrderReceived;
                    }
                    else if (StatusId == EnumsHelper.GetKeyValue(LandingFormStatus.Transmitted))
                    {
                        return KPI.Dispatched;
                    }
                    else if (StatusId == EnumsHelper.GetKeyValue(LandingFormStatus.Duplicate))
                    {
                        return KPI.Delivered;
                    }
                    else if (StatusId == EnumsHelper.GetKeyValue(LandingFormStatus.Cancelled))
                    {
                        return KPI.VesselPartOrderReceived;
                    }
                }
                return null;
            }
        }

        public DateTime? LandingDate
        {
            get { return (this.Entity == null) ? default(DateTime?) : this.Entity.LandingDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LandingDate, value))
                    {
                        this.Entity.LandingDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LandingDate);
                }
            }
        }

        #endregion

    }
}
