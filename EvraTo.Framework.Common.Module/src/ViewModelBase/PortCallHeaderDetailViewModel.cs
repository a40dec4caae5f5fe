/*
 * Exposes seven nullable dates of a PortCallHeaderDetail entity as bindable properties through
 * BaseEntityWrapper. Every setter ignores the call when Entity is null. It writes and calls
 * AddConditionalIsDirty only when object.Equals finds the value changed, so null over null is no
 * change. It raises PropertyChanged whenever an entity is present. No value is derived from
 * another and no initialisation step is needed.
 */
using System;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortCallHeaderDetailViewModel : BaseEntityWrapper<PortCallHeaderDetail>
    {
        /// <summary>
        /// Independent of FaopDate. Neither setter updates the other.
        /// </summary>
        public DateTime? EOSP
        {
            get { return Entity?.EOSP; }
            set
            {
                if (Entity != null)
                {
                    // An equal value, including null over null, skips the dirty mark but is still
                    // announced to bindings.
                    if (!Equals(Entity.EOSP, value))
                    {
                        Entity.EOSP = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EOSP);
                }
            }
        }

        /// <summary>
        /// Stored only when assigned. Changing any other property here does not touch it.
        /// </summary>
        public DateTime? LastUpdatedDate
        {
            get { return Entity?.LastUpdatedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastUpdatedDate, value))
                    {
                        Entity.LastUpdatedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastUpdatedDate);
                }
            }
        }

        /// <summary>
        /// Plain stored date. This class does not compute it from the other dates or check it
        /// against them.
        /// </summary>
        public DateTime? EventDateForValidation
        {
            get { return Entity?.EventDateForValidation; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventDateForValidation, value))
                    {
                        Entity.EventDateForValidation = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EventDateForValidation);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern. It is not linked to NextNoonReportDate.
        /// </summary>
        public DateTime? LatestNoonReportDate
        {
            get { return Entity?.LatestNoonReportDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatestNoonReportDate, value))
                    {
                        Entity.LatestNoonReportDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatestNoonReportDate);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern as the other dates.
        /// </summary>
        public DateTime? LatestRobEventDate
        {
            get { return Entity?.LatestRobEventDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatestRobEventDate, value))
                    {
                        Entity.LatestRobEventDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatestRobEventDate);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern as EOSP.
        /// </summary>
        public DateTime? FaopDate
        {
            get { return Entity?.FaopDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FaopDate, value))
                    {
                        Entity.FaopDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FaopDate);
                }
            }
        }

        /// <summary>
        /// Stored as given. Nothing here derives it from LatestNoonReportDate.
        /// </summary>
        public DateTime? NextNoonReportDate
        {
            get { return Entity?.NextNoonReportDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NextNoonReportDate, value))
                    {
                        Entity.NextNoonReportDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NextNoonReportDate);
                }
            }
        }
    }
}
