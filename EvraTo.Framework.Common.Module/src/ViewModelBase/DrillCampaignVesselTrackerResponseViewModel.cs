/*
 * Wraps a drill campaign vessel tracker response entity for binding, passing vessel, campaign,
 * schedule, crew attendance, office, fleet, tracker status and record count fields straight
 * through to the wrapped Entity. Every entity-backed setter is ignored while Entity is null. It
 * marks the wrapper dirty only when object.Equals finds the value changed, and it raises its
 * change notification whenever an Entity is present. The class also keeps one value of its own: a
 * KPI colour that OnInitialised derives from the tracker status id and holds in a private field
 * rather than on the entity.
 */
using System;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DrillCampaignVesselTrackerResponseViewModel : BaseEntityWrapper<DrillCampaignVesselTrackerResponse>
    {
        /// <summary>
        /// Backing store for VesselTrackerStatusColor; it lives outside the entity, so setting it
        /// never touches the dirty state, and it holds default(KPI) until OnInitialised or a caller
        /// assigns it.
        /// </summary>
        private KPI _vesselTrackerStatusColor;


        #region Properties

        public string VesselId
        {
            // Returns null while no entity is attached, so a bound cell shows empty instead of
            // throwing.
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    // Only a real change dirties the row; re-assigning the current id just
                    // re-raises the notification below.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
       
        public string VesselName
        {
            get { return Entity?.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string VDCId
        {
            get { return Entity?.VDCId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VDCId, value))
                    {
                        Entity.VDCId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VDCId);
                }
            }
        }

        public string VDHId
        {
            get { return Entity?.VDHId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VDHId, value))
                    {
                        Entity.VDHId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VDHId);
                }
            }
        }

        public DateTime? LastDoneDate
        {
            get { return Entity?.LastDoneDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastDoneDate, value))
                    {
                        Entity.LastDoneDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastDoneDate);
                }
            }
        }

        public DateTime? NextDueDate
        {
            get { return Entity?.NextDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextDueDate, value))
                    {
                        Entity.NextDueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextDueDate);
                }
            }
        }

        /// <summary>
        /// The three crew counts are nullable, so a missing count stays null instead of reading as
        /// zero; boxed values compare by value, so writing 5 over 5 is not a change.
        /// </summary>
        public int? CrewAttendees
        {
            get { return Entity?.CrewAttendees; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewAttendees, value))
                    {
                        Entity.CrewAttendees = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewAttendees);
                }
            }
        }

        public int? CrewNonAttendees
        {
            get { return Entity?.CrewNonAttendees; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewNonAttendees, value))
                    {
                        Entity.CrewNonAttendees = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewNonAttendees);
                }
            }
        }

        public int? CrewOtherAttendees
        {
            get { return Entity?.CrewOtherAttendees; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewOtherAttendees, value))
                    {
                        Entity.CrewOtherAttendees = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewOtherAttendees);
                }
            }
        }

        public string TechnicalOfficeName
        {
            get { return Entity?.TechnicalOfficeName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TechnicalOfficeName, value))
                    {
                        Entity.TechnicalOfficeName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalOfficeName);
                }
            }
        }

        public string TechnicalFleetName
        {
            get { return Entity?.TechnicalFleetName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TechnicalFleetName, value))
                    {
                        Entity.TechnicalFleetName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalFleetName);
                }
            }
        }

        /// <summary>
        /// OnInitialised matches this id against the vessel tracker status keys, but changing it
        /// through this setter does not recompute VesselTrackerStatusColor.
        /// </summary>
        public string TrackerStatusId
        {
            get { return Entity?.TrackerStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TrackerStatusId, value))
                    {
                        Entity.TrackerStatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TrackerStatusId);
                }
            }
        }

        public string TrackerStatus
        {
            get { return Entity?.TrackerStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TrackerStatus, value))
                    {
                        Entity.TrackerStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TrackerStatus);
                }
            }
        }

        /// <summary>
        /// The record count travels on each row like the other response fields and is dirty-tracked
        /// the same way.
        /// </summary>
        public int? TotalRecords
        {
            get { return Entity?.TotalRecords; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalRecords, value))
                    {
                        Entity.TotalRecords = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalRecords);
                }
            }
        }



        #endregion //Properties
        /// <summary>
        /// Translates the tracker status id into a traffic-light colour: not activated by the
        /// vessel gives red, activated by the vessel gives yellow, and reported gives green.
        /// </summary>
        private void OnInitialised()
        {

            // Each branch compares the id string with one status key using ordinal string
            // equality, and the branches are tried in order. For example, an id equal to the
            // Reported key fails the first two tests and selects KPI.Green. An id matching none of
            // the three, including null, leaves the colour as it was, so a fresh wrapper keeps the
            // field's default.
            if (TrackerStatusId == EnumsHelper.GetKeyValue(VesselTrackerStatus.NotActivatedByVessel))
                VesselTrackerStatusColor = KPI.Red;
            else if (TrackerStatusId == EnumsHelper.GetKeyValue(VesselTrackerStatus.ActivatedByVessel))
                VesselTrackerStatusColor = KPI.Yellow;
            else if (TrackerStatusId == EnumsHelper.GetKeyValue(VesselTrackerStatus.Reported))
                VesselTrackerStatusColor = KPI.Green;

        }

        /// <summary>
        /// Unlike the entity properties, this setter has no equality check and no Entity guard, so
        /// every assignment notifies, even one with the same colour.
        /// </summary>
        public KPI VesselTrackerStatusColor
        {
            get { return _vesselTrackerStatusColor; }
            set
            {
                _vesselTrackerStatusColor = value;
                RaisePropertyChanged(() => VesselTrackerStatusColor);
            }
        }
    }
}
