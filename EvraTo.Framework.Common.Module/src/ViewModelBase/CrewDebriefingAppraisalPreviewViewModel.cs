/*
 * Exposes a CrewDebriefingAppraisalPreview entity as bindable properties. These cover several
 * short identifiers, a report date, vessel and pool names, a status id and description, and a
 * performance rating, average score and improvement flag. When Entity is null, getters fall back
 * to null, or false for the flag, and setters do nothing. Otherwise a setter stores a differing
 * value, calls AddConditionalIsDirty, and raises a notification even when the value was unchanged.
 * No constructor is declared, so instances come from the base class's parameterless constructor.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewDebriefingAppraisalPreviewViewModel : BaseEntityWrapper<CrewDebriefingAppraisalPreview>
    {
        /// <summary>
        /// AppId and the other short identifiers are passed through as strings; a missing entity
        /// reads as null, and a write to it is dropped.
        /// </summary>
        public string AppId
        {
            get { return Entity != null ? Entity.AppId : null; }
            set
            {
                if (Entity != null)
                {
                    // Ordinal, case-sensitive comparison: null to null is not a change, but null
                    // to an empty string is.
                    if (!Object.Equals(Entity.AppId, value))
                    {
                        Entity.AppId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AppId);
                }
            }
        }

        public string CahId
        {
            get { return Entity != null ? Entity.CahId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CahId, value))
                    {
                        Entity.CahId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CahId);
                }
            }
        }

        public string SetId
        {
            get { return Entity != null ? Entity.SetId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        public string VesId
        {
            get { return Entity != null ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string CplId
        {
            get { return Entity != null ? Entity.CplId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CplId, value))
                    {
                        Entity.CplId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CplId);
                }
            }
        }

        /// <summary>
        /// new DateTime?() makes a missing entity read as null; boxed DateTime values compare by
        /// ticks, so rewriting the same instant does not mark the wrapper dirty.
        /// </summary>
        public DateTime? ReportDate
        {
            get { return Entity != null ? Entity.ReportDate : new DateTime?(); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }

        /// <summary>
        /// Held alongside VesId as separate text; nothing here derives the name from the id or
        /// keeps the two in step.
        /// </summary>
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string PoolDescription
        {
            get { return Entity != null ? Entity.PoolDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PoolDescription, value))
                    {
                        Entity.PoolDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PoolDescription);
                }
            }
        }

        /// <summary>
        /// StatusId and StatusDescription are separate entity fields; setting one leaves the other
        /// untouched.
        /// </summary>
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised whenever an entity exists, so setting the same status again still
                    // refreshes bound views.
                    RaisePropertyChanged(() => StatusId);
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
                    if (!Object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        /// <summary>
        /// Stored as given with no range check; new int?() makes a missing entity read as null
        /// rather than 0.
        /// </summary>
        public int? PerformanceRating
        {
            get { return Entity != null ? Entity.PerformanceRating : new int?(); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PerformanceRating, value))
                    {
                        Entity.PerformanceRating = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PerformanceRating);
                }
            }
        }

        public decimal? PerformanceAverageScore
        {
            get { return Entity != null ? Entity.PerformanceAverageScore : new decimal?(); }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so writing 4.50 over a stored 4.5 is not a
                    // change: it only raises the notification and does not call
                    // AddConditionalIsDirty, while 4.5 to 4.6 does.
                    if (!Object.Equals(Entity.PerformanceAverageScore, value))
                    {
                        Entity.PerformanceAverageScore = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PerformanceAverageScore);
                }
            }
        }

        /// <summary>
        /// A plain bool set on its own; nothing here derives it from PerformanceRating or
        /// PerformanceAverageScore, and a missing entity reads as false.
        /// </summary>
        public bool IsImprovementRequired
        {
            get { return Entity != null ? Entity.IsImprovementRequired : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsImprovementRequired, value))
                    {
                        Entity.IsImprovementRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsImprovementRequired);
                }
            }
        }
    }
}
