/*
 * Wraps a crew data-quality summary entity as bindable integer counts. Each property reads through
 * to the wrapped CrewMODataQualitySummary and yields 0 while no entity is wrapped. A write is
 * stored only when an entity exists. A write that changes the stored count calls
 * AddConditionalIsDirty and then RaisePropertyChanged, while a write of an equal value skips the
 * dirty call but still raises the notification. Nothing here ties an Exists count to its
 * DoNotExists partner or to the total, so each count keeps whatever the entity holds.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;
 
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Built only around an existing entity; the base receives false as its third argument and true
    /// as its fifth, the same literals the vessel-details wrapper passes.
    /// </summary>
    public class CrewMODataQualitySummaryViewModel : BaseEntityWrapper<CrewMODataQualitySummary>
    {
        public int TotalCrewInMobilisationCell {
            get
            {
                // With no entity wrapped the count reads as 0 rather than failing, so a bound view
                // shows zero until an entity is present.
                return (Entity == null) ? 0 : Entity.TotalCrewInMobilisationCell;
            }
            set
            {
                // Without an entity the assignment is dropped with no exception and no change
                // notification.
                if (Entity != null)
                {
                    // object.Equals boxes both ints and compares their values, so writing 5 over a
                    // stored 5 counts as unchanged.
                    if (!object.Equals(Entity.TotalCrewInMobilisationCell,value))
                    {
                        Entity.TotalCrewInMobilisationCell = value;
                        // Dirty marking is reached only on a real change, so writing back a loaded
                        // value does not call it.
                        AddConditionalIsDirty();
                    }
                    // Raised outside the inequality check, so bound controls are refreshed even
                    // when the written value equals the stored one.
                    RaisePropertyChanged(() => TotalCrewInMobilisationCell);
                }
            }
        }
        public int NoOfCrewForWhomPrimaryNOKExists {
            get
            {
                return (Entity == null) ? 0 : Entity.NoOfCrewForWhomPrimaryNOKExists;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfCrewForWhomPrimaryNOKExists,value))
                    {
                        Entity.NoOfCrewForWhomPrimaryNOKExists = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfCrewForWhomPrimaryNOKExists);
                }
            }
        }
        /// <summary>
        /// Set independently of the count above, so a total of 10 with 7 here and 7 above is stored
        /// as given.
        /// </summary>
        public int NoOfCrewForWhomPrimaryNOKDoNotExists {
            get
            {
                return (Entity == null) ? 0 : Entity.NoOfCrewForWhomPrimaryNOKDoNotExists;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfCrewForWhomPrimaryNOKDoNotExists,value))
                    {
                        Entity.NoOfCrewForWhomPrimaryNOKDoNotExists = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfCrewForWhomPrimaryNOKDoNotExists);
                }
            }
        }
        public int NoOfCrewForWhomPrimaryNOKPrimaryContactExists {
            get
            {
                return (Entity == null) ? 0 : Entity.NoOfCrewForWhomPrimaryNOKPrimaryContactExists;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfCrewForWhomPrimaryNOKPrimaryContactExists,value))
                    {
                        Entity.NoOfCrewForWhomPrimaryNOKPrimaryContactExists = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfCrewForWhomPrimaryNOKPrimaryContactExists);
                }
            }
        }
        public int NoOfCrewForWhomPrimaryNOKPrimaryContactDoNotExists {
            get
            {
                return (Entity == null) ? 0 : Entity.NoOfCrewForWhomPrimaryNOKPrimaryContactDoNotExists;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfCrewForWhomPrimaryNOKPrimaryContactDoNotExists,value))
                    {
                        Entity.NoOfCrewForWhomPrimaryNOKPrimaryContactDoNotExists = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfCrewForWhomPrimaryNOKPrimaryContactDoNotExists);
                }
            }
        }
        public int NoOfCrewForWhomPrimaryMobileOrPhoneContactExists {
            get
            {
                return (Entity == null) ? 0 : Entity.NoOfCrewForWhomPrimaryMobileOrPhoneContactExists;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfCrewForWhomPrimaryMobileOrPhoneContactExists,value))
                    {
                        Entity.NoOfCrewForWhomPrimaryMobileOrPhoneContactExists = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfCrewForWhomPrimaryMobileOrPhoneContactExists);
                }
            }
        }
        public int NoOfCrewForWhomPrimaryMobileOrPhoneContactDoNotExists {
            get
            {
                return (Entity == null) ? 0 : Entity.NoOfCrewForWhomPrimaryMobileOrPhoneContactDoNotExists;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfCrewForWhomPrimaryMobileOrPhoneContactDoNotExists,value))
                    {
                        Entity.NoOfCrewForWhomPrimaryMobileOrPhoneContactDoNotExists = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfCrewForWhomPrimaryMobileOrPhoneContactDoNotExists);
                }
            }
        }
        /// <summary>
        /// Same read-through and write-through rules as the NOK and contact counts.
        /// </summary>
        public int NoOfCrewForWhomPhotoExists {
            get
            {
                return (Entity == null) ? 0 : Entity.NoOfCrewForWhomPhotoExists;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfCrewForWhomPhotoExists,value))
                    {
                        Entity.NoOfCrewForWhomPhotoExists = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfCrewForWhomPhotoExists);
                }
            }
        }
        public int NoOfCrewForWhomPhotoDoNotExists {
            get
            {
                return (Entity == null) ? 0 : Entity.NoOfCrewForWhomPhotoDoNotExists;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfCrewForWhomPhotoDoNotExists,value))
                    {
                        Entity.NoOfCrewForWhomPhotoDoNotExists = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfCrewForWhomPhotoDoNotExists);
                }
            }
        }

        /// <summary>
        /// isStartMarkingDirty is forwarded unchanged, and the other two base flags are fixed for
        /// every instance.
        /// </summary>
        public CrewMODataQualitySummaryViewModel(CrewMODataQualitySummary entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
