/*
 * Presents one training-need search result as bindable properties over an entity that the base
 * class holds in Entity. Each read-write property reads through Entity. On write, it stores the
 * value and calls AddConditionalIsDirty only when Equals reports a difference, then raises a
 * change notice under the property's own name. CrewFullName and AppraisalDesc hold no data of
 * their own and are rebuilt from other properties on each read. SerialNumber alone lives in a
 * field on the wrapper and is set through the base Set helper instead of the entity.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one TrainingNeedSearchResponse for binding. Every setter is a no-op while Entity is
    /// null, and the getters then return null, so a view bound before the entity is assigned shows
    /// blanks and its edits are dropped.
    /// </summary>
    public class TrainingNeedSearchResponseViewModel : BaseEntityWrapper<TrainingNeedSearchResponse>
    {
        /// <summary>
        /// The setter pattern below is repeated for every entity-backed property in this class, so
        /// any change to how dirtiness or change notices behave has to be made in each copy.
        /// </summary>
        public string TrainingNeedId
        {
            get => Entity?.TrainingNeedId;
            set
            {
                if (Entity != null)
                {
                    // The dirty flag is set only on a real change; Equals(object, object) handles
                    // null on either side, so null to null counts as unchanged.
                    if (!Equals(Entity.TrainingNeedId, value))
                    {
                        Entity.TrainingNeedId = value;
                        // The entity field is written before AddConditionalIsDirty is called, so
                        // the new value is already in place when that call runs.
                        AddConditionalIsDirty();
                    }

                    // The change notice is raised even when the value is equal, so a binding that
                    // pushed the same value still refreshes. Only the dirty flag depends on the
                    // comparison.
                    RaisePropertyChanged(() => TrainingNeedId);
                }
            }
        }

        public string CrewId
        {
            // Returns null both when no entity is set and when the entity's CrewId is null, so
            // callers cannot tell the two cases apart from this getter.
            get => Entity?.CrewId;
            set
            {
                if (Entity != null)
                {
                    // Equals compares strings ordinally and with case, so changing "ab12" to
                    // "AB12" counts as a change and marks the record dirty, while writing the same
                    // text again does not.
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        public string CrewPcn
        {
            get => Entity?.CrewPcn;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPcn, value))
                    {
                        Entity.CrewPcn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewPcn);
                }
            }
        }

        public string CrewFirstName
        {
            get => Entity?.CrewFirstName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public string CrewLastName
        {
            get => Entity?.CrewLastName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }
        /// <summary>
        /// Computed on every read with no notice of its own; changing CrewFirstName or CrewLastName
        /// does not raise CrewFullName, so a bound view keeps the old text until it rereads. Null
        /// parts become empty strings, so "Ann" with no last name gives "Ann " and two nulls give a
        /// single space, never null.
        /// </summary>
        public string CrewFullName => CrewFirstName + " " + CrewLastName;

        public string CrewRankDesc
        {
            get => Entity?.CrewRankDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewRankDesc, value))
                    {
                        Entity.CrewRankDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewRankDesc);
                }
            }
        }
        public string CourseName
        {
            get => Entity?.CourseName;
            set
            {
                if (Entity != null)
                {
                    // Null and the empty string are different values here, so replacing a null
                    // course name with "" stores the empty string and marks the record dirty.
                    if (!Equals(Entity.CourseName, value))
                    {
                        Entity.CourseName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CourseName);
                }
            }
        }

        public string CrewDocumentName
        {
            get => Entity?.CrewDocumentName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewDocumentName, value))
                    {
                        Entity.CrewDocumentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewDocumentName);
                }
            }
        }
        public string RaisedBy
        {
            get => Entity?.RaisedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RaisedBy, value))
                    {
                        Entity.RaisedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RaisedBy);
                }
            }
        }

        public string DeliveryModeDesc
        {
            get => Entity?.DeliveryModeDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeliveryModeDesc, value))
                    {
                        Entity.DeliveryModeDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DeliveryModeDesc);
                }
            }
        }
        /// <summary>
        /// The status is a plain string, so any text is accepted and stored, with no check against
        /// a fixed set of values.
        /// </summary>
        public string TrainingNeedStatus
        {
            get => Entity?.TrainingNeedStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TrainingNeedStatus, value))
                    {
                        Entity.TrainingNeedStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TrainingNeedStatus);
                }
            }
        }
        /// <summary>
        /// ValidationStatusDesc and ValidationStatusColorCode are stored separately. Writing one
        /// leaves the other unchanged, so the two can describe different statuses until both are
        /// set.
        /// </summary>
        public string ValidationStatusDesc
        {
            get => Entity?.ValidationStatusDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ValidationStatusDesc, value))
                    {
                        Entity.ValidationStatusDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ValidationStatusDesc);
                }
            }
        }

        /// <summary>
        /// Stored as given, since nothing here checks the text's form before it reaches the entity.
        /// </summary>
        public string ValidationStatusColorCode
        {
            get => Entity?.ValidationStatusColorCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ValidationStatusColorCode, value))
                    {
                        Entity.ValidationStatusColorCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ValidationStatusColorCode);
                }
            }
        }

        /// <summary>
        /// Feeds AppraisalDesc: a null, empty or whitespace-only name here, such as "  ", makes
        /// AppraisalDesc null even when a report date is set.
        /// </summary>
        public string AppraisalVesselName
        {
            get => Entity?.AppraisalVesselName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AppraisalVesselName, value))
                    {
                        Entity.AppraisalVesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AppraisalVesselName);
                }
            }
        }
        /// <summary>
        /// Equals on DateTime? compares the boxed values, so the same date and time counts as
        /// unchanged and the dirty flag stays off.
        /// </summary>
        public DateTime? AppraisalReportDate
        {
            get => Entity?.AppraisalReportDate;
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so replacing 10:00 Local
                    // with 10:00 Utc is treated as no change. The entity keeps the old Kind and
                    // the record is not marked dirty.
                    if (!Equals(Entity.AppraisalReportDate, value))
                    {
                        Entity.AppraisalReportDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AppraisalReportDate);
                }
            }
        }
        /// <summary>
        /// Read-only and derived from AppraisalVesselName and AppraisalReportDate, with no change
        /// notice of its own, so edits to either source do not refresh it in the view.
        /// </summary>
        public string AppraisalDesc 
        {
            get 
            {
                // Null unless both a non-blank vessel name and a report date are present. The date
                // uses the current culture's short format, so vessel "Alpha" on 5 March 2024 gives
                // "Alpha-3/5/2024" under en-US and "Alpha-05/03/2024" under en-GB.
                return string.IsNullOrWhiteSpace(AppraisalVesselName) || !AppraisalReportDate.HasValue ? null : string.Format("{0}-{1}",AppraisalVesselName, AppraisalReportDate.Value.ToShortDateString());
            }
           
        }
       
        /// <summary>
        /// Unlike the appraisal vessel, this name feeds no derived property in this class, so
        /// changing it affects only its own binding.
        /// </summary>
        public string ServiceVesselName
        {
            get => Entity?.ServiceVesselName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceVesselName, value))
                    {
                        Entity.ServiceVesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceVesselName);
                }
            }
        }
        /// <summary>
        /// Nothing here relates StartDate to EndDate, so an EndDate earlier than StartDate is
        /// stored as given.
        /// </summary>
        public DateTime? StartDate
        {
            get => Entity?.StartDate;
            set
            {
                if (Entity != null)
                {
                    // As with AppraisalReportDate, only ticks are compared, so a write that
                    // changes only the Kind of the date is not passed to the entity.
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
        public DateTime? EndDate
        {
            get => Entity?.EndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        /// <summary>
        /// CmpCellDesc, PlanningCellDesc and MobCellDesc are independent strings, and setting one
        /// neither clears nor notifies the others.
        /// </summary>
        public string CmpCellDesc
        {
            get => Entity?.CmpCellDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpCellDesc, value))
                    {
                        Entity.CmpCellDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CmpCellDesc);
                }
            }
        }

        public string PlanningCellDesc
        {
            get => Entity?.PlanningCellDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningCellDesc, value))
                    {
                        Entity.PlanningCellDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlanningCellDesc);
                }
            }
        }

        public string MobCellDesc
        {
            get => Entity?.MobCellDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MobCellDesc, value))
                    {
                        Entity.MobCellDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MobCellDesc);
                }
            }
        }

        /// <summary>
        /// The audit fields are writable like any other field, so changing UpdatedBy or UpdatedOn
        /// marks the record dirty the same way a data edit does.
        /// </summary>
        public string UpdatedBy
        {
            get => Entity?.UpdatedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }
        /// <summary>
        /// Accepts null, which clears the stored timestamp and marks the record dirty if one was
        /// set before.
        /// </summary>
        public DateTime? UpdatedOn
        {
            get => Entity?.UpdatedOn;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        public string CreatedBy
        {
            get => Entity?.CreatedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }
        public DateTime? CreatedOn
        {
            get => Entity?.CreatedOn;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        /// <summary>
        /// Held on the wrapper rather than the entity, so writing it never changes the wrapped
        /// record. It reads 0 until assigned.
        /// </summary>
        private int _serialNumber;

        /// <summary>
        /// The row's one-based position in the list, set by the list's owner after each refresh.
        /// </summary>
        public int SerialNumber
        {
            get { return _serialNumber; }
            // Goes through the base Set helper. Unlike the entity-backed setters, this one makes
            // no direct AddConditionalIsDirty call and has no Entity null check, so it works
            // before an entity is assigned.
            set { Set(() => SerialNumber, ref _serialNumber, value); }
        }
    }
}
