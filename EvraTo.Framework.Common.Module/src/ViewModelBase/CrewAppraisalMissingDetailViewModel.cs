/*
 * Wraps one CrewAppraisalMissingDetail entity so a view can read and edit its fields through
 * properties. Each editable property reads straight from Entity and falls back to the type's
 * default when Entity is null. Its setter writes back and calls AddConditionalIsDirty only when
 * the value differs, and it raises a change notification whenever an Entity exists. CrewFullName
 * is the only value computed here; it joins the three stored name parts. The entity and navigation
 * context go unchanged to BaseEntityWrapper, which supplies Entity.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model over CrewAppraisalMissingDetail; it adds no state of its own, so every property
    /// except CrewFullName passes straight through to the wrapped entity.
    /// </summary>
    public class CrewAppraisalMissingDetailViewModel : BaseEntityWrapper<CrewAppraisalMissingDetail>
    {
        #region Constructor

        #region Properties
        /// <summary>
        /// Read-only display name built from the name properties in last, middle, first order, not
        /// first to last.
        /// </summary>
        public string CrewFullName
        {
            // Nulls become empty strings but both separating spaces stay, so last name A, no
            // middle name and first name B give "A  B" with two spaces, and a null Entity gives
            // two spaces rather than null.
            get { return String.Format("{0} {1} {2}", CrewLastName ?? String.Empty, CrewMiddleName ?? String.Empty, CrewFirstName ?? String.Empty); }
        }
        /// <summary>
        /// Pattern shared by every setter below: with no Entity the assignment is dropped and
        /// nothing is raised.
        /// </summary>
        public string AppraisalId
        {
            get { return Entity != null ? Entity.AppraisalId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares the strings by value and treats null as equal to
                    // null, so assigning the same text again does not call AddConditionalIsDirty.
                    if (!Object.Equals(Entity.AppraisalId, value))
                    {
                        Entity.AppraisalId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound views hear of every
                    // assignment while the dirty call is kept to real changes.
                    RaisePropertyChanged(() => this.AppraisalId);
                }
            }
        }
        public string SetId
        {
            get { return Entity != null ? Entity.SetId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SetId);
                }
            }
        }
        /// <summary>
        /// Stored as given; nothing here checks that CrewId matches the name properties or RankId.
        /// </summary>
        public string CrewId
        {
            get { return Entity != null ? Entity.CrewId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewId);
                }
            }
        }
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public string RankId
        {
            get { return Entity != null ? Entity.RankId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RankId);
                }
            }
        }
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
        public string CrewFirstName
        {
            get { return Entity != null ? Entity.CrewFirstName : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewFirstName);
                }
            }
        }
        public string CrewMiddleName
        {
            get { return Entity != null ? Entity.CrewMiddleName : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewMiddleName);
                }
            }
        }
        public string CrewLastName
        {
            get { return Entity != null ? Entity.CrewLastName : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewLastName);
                }
            }
        }
        public string RankDescription
        {
            get { return Entity != null ? Entity.RankDescription : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }
        public string PCN
        {
            get { return Entity != null ? Entity.PCN : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PCN, value))
                    {
                        Entity.PCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PCN);
                }
            }
        }
        /// <summary>
        /// Object.Equals boxes both nullable dates, so null equals null and two equal DateTime
        /// values count as unchanged; DateTime equality compares ticks only, so a date that differs
        /// only in Kind also counts as unchanged.
        /// </summary>
        public DateTime? SignOnDate
        {
            get { return Entity != null ? Entity.SignOnDate : default(System.DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SignOnDate, value))
                    {
                        Entity.SignOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SignOnDate);
                }
            }
        }
        /// <summary>
        /// Same comparison as SignOnDate; nothing here checks SignOffDate against SignOnDate, so an
        /// off date earlier than the on date is stored as given.
        /// </summary>
        public DateTime? SignOffDate
        {
            get { return Entity != null ? Entity.SignOffDate : default(System.DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SignOffDate, value))
                    {
                        Entity.SignOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SignOffDate);
                }
            }
        }
        public string AppraisalStatus
        {
            get { return Entity != null ? Entity.AppraisalStatus : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AppraisalStatus, value))
                    {
                        Entity.AppraisalStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AppraisalStatus);
                }
            }
        }
        /// <summary>
        /// AppraisalStatus and CurrentStatus are separate strings on the entity; setting one never
        /// changes the other.
        /// </summary>
        public string CurrentStatus
        {
            get { return Entity != null ? Entity.CurrentStatus : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CurrentStatus, value))
                    {
                        Entity.CurrentStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CurrentStatus);
                }
            }
        }
        /// <summary>
        /// Non-nullable, so a missing Entity reads as false, which a caller cannot tell apart from
        /// an entity whose IsCrewLock is false.
        /// </summary>
        public bool IsCrewLock
        {
            get { return Entity != null ? Entity.IsCrewLock : default(System.Boolean); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsCrewLock, value))
                    {
                        Entity.IsCrewLock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCrewLock);
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Does no work of its own; both arguments go to BaseEntityWrapper, and the properties
        /// above read whatever Entity it exposes.
        /// </summary>
        public CrewAppraisalMissingDetailViewModel(CrewAppraisalMissingDetail entity, INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
