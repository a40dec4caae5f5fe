/*
 * Wraps a LandingFormResponse entity for binding, exposing its vessel, form, status, landing port
 * and count fields as properties that read from and write to the wrapped Entity. Every settable
 * property follows the same pattern: ignore the write when Entity is null, store the value and
 * call AddConditionalIsDirty only if it differs, then raise the change notification. Two read-only
 * properties are derived from StatusId on each read: Status converts the stored key into a
 * LandingFormStatus value, and LandingFormStatusKPI maps four particular statuses to a KPI value.
 * Both return null when StatusId is null, empty or whitespace.
 */
using System;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Property values live in the wrapped Entity; this class layers the StatusId-derived members
    /// and change notification on top.
    /// </summary>
    public class LandingFormResponseViewModel : BaseEntityWrapper<LandingFormResponse>
    {
        /// <summary>
        /// Has no setter and no stored value; to change the status, set StatusId, and the next read
        /// of Status reflects it.
        /// </summary>
        public LandingFormStatus? Status
        {
            get
            {
                // IsNullOrWhiteSpace treats null, "" and "  " alike, so each of them yields null
                // without calling EnumsHelper.
                if (!string.IsNullOrWhiteSpace(StatusId))
                {
                    // EnumsHelper turns the stored key into a string that Enum.Parse then
                    // converts; Enum.Parse throws when that string names no LandingFormStatus
                    // member, so such a StatusId surfaces as an exception here rather than as
                    // null.
                    return (LandingFormStatus)Enum.Parse(typeof(LandingFormStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(LandingFormStatus), StatusId));
                }
                else
                {
                    return null;
                }
            }
        }
      
        /// <summary>
        /// Computed on every read by comparing StatusId with the key of each of four statuses in
        /// turn; the first match decides the result.
        /// </summary>
        public KPI? LandingFormStatusKPI
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(StatusId))
                {
                    // String == is ordinal and case-sensitive, so StatusId must equal the key from
                    // EnumsHelper.GetKeyValue exactly; for example, a form whose StatusId equals
                    // the Draft key gets KPIErrorColor.
                    if (StatusId == EnumsHelper.GetKeyValue(LandingFormStatus.Draft))
                    {
                        return KPI.KPIErrorColor;
                    }
                    else if (StatusId == EnumsHelper.GetKeyValue(LandingFormStatus.Review))
                    {
                        return KPI.KPIWarningColor;
                    }
                    else if (StatusId == EnumsHelper.GetKeyValue(LandingFormStatus.LandingCompleted))
                    {
                        return KPI.KPIOkColor;
                    }
                    else if (StatusId == EnumsHelper.GetKeyValue(LandingFormStatus.ApprovedDraft))
                    {
                        // ApprovedDraft maps to KPIApproved, its own value; any status other than
                        // these four falls through to null.
                        return KPI.KPIApproved;

                    }
                    else
                        return null;
                }
                else
                {
                    // A null or whitespace StatusId gives no KPI, matching the behaviour of
                    // Status.
                    return null;
                }
            }
        }
        /// <summary>
        /// Uses the conditional form instead of ?. but behaves the same way: null when no entity is
        /// wrapped.
        /// </summary>
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
                    // Static Equals compares by value, so re-assigning the same string does not
                    // call AddConditionalIsDirty.
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    // Fires after the store even for an unchanged value, but never when Entity is
                    // null.
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string LfdId
        {
            get { return Entity != null ? Entity.LfdId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LfdId, value))
                    {
                        Entity.LfdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LfdId);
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
        /// <summary>
        /// Nullable, unlike the two int counts further down, so a missing entity and an unset value
        /// both read as null.
        /// </summary>
        public int? TotalPackages
        {
            get { return Entity?.TotalPackages; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalPackages, value))
                    {
                        Entity.TotalPackages = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalPackages);
                }
            }
        }
        public DateTime? LandingDate
        {
            get { return Entity?.LandingDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LandingDate, value))
                    {
                        Entity.LandingDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingDate);
                }
            }
        }
        /// <summary>
        /// Source of both Status and LandingFormStatusKPI; its setter raises only the StatusId
        /// notification, and the derived members are recomputed when next read.
        /// </summary>
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : null; }
            set
            {
                if (Entity != null)
                {
                    // Only a real change of key calls AddConditionalIsDirty.
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        /// <summary>
        /// Stored independently of StatusId; this class does not keep the short code or description
        /// in step with the key.
        /// </summary>
        public string StatusShortCode
        {
            get { return Entity != null ? Entity.StatusShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }
        public string StatusDescription
        {
            get { return Entity != null ? Entity.StatusDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        public string MlaIdType
        {
            get { return Entity != null ? Entity.MlaIdType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaIdType, value))
                    {
                        Entity.MlaIdType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdType);
                }
            }
        }
        public string LandingType
        {
            get { return Entity != null ? Entity.LandingType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LandingType, value))
                    {
                        Entity.LandingType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingType);
                }
            }
        }
        public string LandingPortId
        {
            get { return Entity != null ? Entity.LandingPortId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LandingPortId, value))
                    {
                        Entity.LandingPortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingPortId);
                }
            }
        }
        public string LandingPortName
        {
            get { return Entity != null ? Entity.LandingPortName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LandingPortName, value))
                    {
                        Entity.LandingPortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingPortName);
                }
            }
        }
        public string CountryName
        {
            get { return Entity != null ? Entity.CountryName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryName, value))
                    {
                        Entity.CountryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryName);
                }
            }
        }
        public string LandingFormReferenceNumber
        {
            get { return Entity != null ? Entity.LandingFormReferenceNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LandingFormReferenceNumber, value))
                    {
                        Entity.LandingFormReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingFormReferenceNumber);
                }
            }
        }
        public int LandingItemCount
        {
            // Non-nullable count, so a missing entity reads as 0 rather than null.
            get { return Entity != null ? Entity.LandingItemCount : 0; }
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both ints by value; 3 against 3 skips the dirty call, while 3
                    // against 4 makes it.
                    if (!Equals(Entity.LandingItemCount, value))
                    {
                        Entity.LandingItemCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingItemCount);
                }
            }
        }
        public int CountReturnToVessel
        {
            // Also reads 0 without an entity, which cannot be told apart from an entity whose
            // count is zero.
            get { return Entity != null ? Entity.CountReturnToVessel : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountReturnToVessel, value))
                    {
                        Entity.CountReturnToVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountReturnToVessel);
                }
            }
        }
        private bool _isReturnToVessel;

    }
}
