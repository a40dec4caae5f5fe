/*
 * Wraps a LinkedInsuranceClaimRequest so a bound view can read and edit four of its string fields,
 * each forwarding to the wrapped Entity. Every setter follows the same order: ignore the write if
 * there is no Entity, copy the value and call AddConditionalIsDirty only when it differs, then
 * raise a change notification for the property. The constructors differ only in whether an
 * existing entity is supplied or a new one is created, and in the isStartMarkingDirty flag, which
 * defaults to true.
 */
using System;
using EvraTo.Contracts.Custom.Insurance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LinkedInsuranceClaimRequestViewModel : BaseEntityWrapper<LinkedInsuranceClaimRequest>
    {
        public string VesselId
        {
            // Returns null while Entity is null, so a binding reads an empty value instead of
            // failing.
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                // With no entity the write is dropped entirely and no notification is raised.
                if (Entity != null)
                {
                    // object.Equals compares strings by content and treats two nulls as equal, so
                    // writing "A" over "A" or null over null leaves the dirty state untouched.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so a binding that pushed an equal
                    // value still gets refreshed.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string HazOccId
        {
            get { return Entity != null ? Entity.HazOccId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HazOccId, value))
                    {
                        Entity.HazOccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HazOccId);
                }
            }
        }
        public string ClaimNumber
        {
            get { return Entity != null ? Entity.ClaimNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClaimNumber, value))
                    {
                        Entity.ClaimNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClaimNumber);
                }
            }
        }
        public string ClaimType
        {
            get { return Entity != null ? Entity.ClaimType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClaimType, value))
                    {
                        Entity.ClaimType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClaimType);
                }
            }
        }
        
        #region Constructors

        public LinkedInsuranceClaimRequestViewModel(LinkedInsuranceClaimRequest entity, INavigationContext context)
            : this(entity, context, true) { }

        /// <summary>
        /// Passes false as the third base argument, where the constructor that creates a new
        /// LinkedInsuranceClaimRequest passes true.
        /// </summary>
        public LinkedInsuranceClaimRequestViewModel(LinkedInsuranceClaimRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        public LinkedInsuranceClaimRequestViewModel(INavigationContext context)
            : this(context, true) { }

        public LinkedInsuranceClaimRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LinkedInsuranceClaimRequest(), context, true, isStartMarkingDirty, true) { }

        public LinkedInsuranceClaimRequestViewModel()
        {

        }

        #endregion
    }
}
