using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.Shared.Enumerations;
using RestrictionOperator = EvraTo.DataServices.Shared.Enumerations.Vessel.RestrictionOperator;
using CertificateRestriction = EvraTo.DataServices.ShipSure.DAL.EntityClasses.VesselCertificateRestrictionEntity;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselOfficeTypeEntityViewModel : BaseEntityWrapper<VesselOfficeTypeEntity>
    {

        /// <summary>
        /// Callback slot with no subscriber logic shown here; any handler assigned is invoked by
        /// code outside this file.
        /// </summary>
        public Action RaiseSelectionChange;
        private bool _isSelected;
        // Property UpdatedOn of type DateTime.
        public DateTime UpdatedOn
        {
            // With no wrapped entity the getter yields DateTime.MinValue rather than throwing, so
            // bindings stay valid on an empty wrapper.
            get { return (Entity == null ? default(DateTime) : Entity.VotUpdatedOn); }
            set
            {
                if (Entity != null)
                {
                    // The changing hook receives the value by ref and may rewrite it before the
                    // equality check, so the compared and stored value is the adjusted one.
                    OnVotUpdatedOnChanging(ref value);
                    // Change the underlying property only when the new value is actually different from its current one.
                    if (!Object.Equals(Entity.VotUpdatedOn, value))
                    {
                        Entity.VotUpdatedOn = value;
                        // Dirty is flagged only on a real change, so re-setting the same value
                        // leaves the record clean.
                        AddIsDirty();
                        OnVotUpdatedOnChanged();
                    }
                    // Signal any change for the property, initially designated or not.
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
        // Property VotDeleted of type Nullable<bool>.
        public Nullable<Boolean> VotDeleted
        {
            // A missing entity reads as null, the same as an unset flag, so the UI cannot tell the
            // two apart.
            get { return (Entity == null ? default(Nullable<Boolean>) : Entity.VotDeleted); }
            set
            {
                if (Entity != null)
                {
                    // Runs before the comparison so a hook can normalise the flag, for example
                    // turning null into false, before dirty tracking sees it.
                    OnVotDeletedChanging(ref value);
                    // Change the underlying property only when the new value is actually different from its current one.
                    if (!Object.Equals(Entity.VotDeleted, value))
                    {
                        Entity.VotDeleted = value;
                        AddIsDirty();
                        OnVotDeletedChanged();
                    }
                    // Signal any change for the property, initially designated or not.
                    RaisePropertyChanged(() => VotDeleted);
                }
            }
        }
        // Property VotPrimary of type Nullable<bool>.
        public Nullable<Boolean> VotPrimary
        {
            get { return (Entity == null ? default(Nullable<Boolean>) : Entity.VotPrimary); }
            set
            {
                if (Entity != null)
                {
                    // Any rewrite made here decides whether the entity changes at all.
                    OnVotPrimaryChanging(ref value);
                    // Change the underlying property only when the new value is actually different from its current one.
                    if (!Object.Equals(Entity.VotPrimary, value))
                    {
                        Entity.VotPrimary = value;
                        AddIsDirty();
                        OnVotPrimaryChanged();
                    }
                    // Signal any change for the property, initially designated or not.
                    RaisePropertyChanged(() => VotPrimary);
                }
            }
        }
        // Property VotSequence of type Nullable<int>.
        public Nullable<int> VotSequence
        {
            // Null means no entity or no sequence; callers sorting by this must handle null.
            get { return (Entity == null ? default(Nullable<int>) : Entity.VotSequence); }
            set
            {
                if (Entity != null)
                {
                    OnVotSequenceChanging(ref value);
                    // Change the underlying property only when the new value is actually different from its current one.
                    if (!Object.Equals(Entity.VotSequence, value))
                    {
                        // Setting a value on a wrapper without an entity is silently ignored,
                        // including dirty tracking.
                        Entity.VotSequence = value;
                        AddIsDirty();
                        OnVotSequenceChanged();
                    }
                    // Signal any change for the property, initially designated or not.
                    RaisePropertyChanged(() => VotSequence);
                }
            }
        }


    }
}
