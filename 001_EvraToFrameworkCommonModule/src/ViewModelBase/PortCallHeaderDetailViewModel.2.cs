using System;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a PortCallHeaderDetail made of nullable dates, strings and flags. Every setter writes
    /// through to the entity, asks for dirty marking only when the value differs, and then notifies
    /// bindings.
    /// </summary>
    public class PortCallHeaderDetailViewModel : BaseEntityWrapper<PortCallHeaderDetail>
    {
        #region Properties
        public DateTime? EOSP
        {
            // With no entity this returns null, the same as an entity whose date is unset.
            get { return Entity == null ? default(DateTime?) : Entity.EOSP; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind. A value that differs only
                    // in Kind therefore counts as unchanged and does not mark the record edited.
                    // Changing between null and a date always counts as a change.
                    if (!object.Equals(Entity.EOSP, value))
                    {
                        Entity.EOSP = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EOSP);
                }
            }
        }
        public DateTime? LastUpdatedDate
        {
            // This setter does not stamp the date itself. Assigning a different value here marks
            // the record edited exactly like a user edit.
            get { return Entity == null ? default(DateTime?) : Entity.LastUpdatedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastUpdatedDate, value))
                    {
                        Entity.LastUpdatedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastUpdatedDate);
                }
            }
        }
        public DateTime? EventDateForValidation
        {
            get { return Entity == null ? default(DateTime?) : Entity.EventDateForValidation; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EventDateForValidation, value))
                    {
                        Entity.EventDateForValidation = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EventDateForValidation);
                }
            }
        }
        public DateTime? LatestNoonReportDate
        {
            // Nothing here checks this date against NextNoonReportDate or the other dates, so each
            // one can be set independently.
            get { return Entity == null ? default(DateTime?) : Entity.LatestNoonReportDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LatestNoonReportDate, value))
                    {
                        Entity.LatestNoonReportDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatestNoonReportDate);
                }
            }
        }
        public DateTime? LatestRobEventDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.LatestRobEventDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LatestRobEventDate, value))
                    {
                        Entity.LatestRobEventDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatestRobEventDate);
                }
            }
        }
        public string VesId
        {
            get { return Entity == null ? default(string) : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string Berth
        {
            get { return Entity == null ? default(string) : Entity.Berth; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Berth, value))
                    {
                        Entity.Berth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Berth);
                }
            }
        }
        public DateTime? FaopDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.FaopDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FaopDate, value))
                    {
                        Entity.FaopDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FaopDate);
                }
            }
        }
        /// <summary>
        /// Stored separately from LatestNoonReportDate, so setting one never updates the other.
        /// </summary>
        public string LatestNoonReportId
        {
            get { return Entity == null ? default(string) : Entity.LatestNoonReportId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LatestNoonReportId, value))
                    {
                        Entity.LatestNoonReportId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LatestNoonReportId);
                }
            }
        }
        public DateTime? NextNoonReportDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.NextNoonReportDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextNoonReportDate, value))
                    {
                        Entity.NextNoonReportDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NextNoonReportDate);
                }
            }
        }
        public bool IsNoonReportMandatory
        {
            // With no entity this returns false, which cannot be told apart from a stored false.
            get { return Entity == null ? default(bool) : Entity.IsNoonReportMandatory; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsNoonReportMandatory, value))
                    {
                        Entity.IsNoonReportMandatory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsNoonReportMandatory);
                }
            }
        }
        public bool MakeNoonDateEditable
        {
            // This flag is stored on the entity like data, so toggling it marks the record edited
            // just as changing a date does.
            get { return Entity == null ? default(bool) : Entity.MakeNoonDateEditable; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakeNoonDateEditable, value))
                    {
                        Entity.MakeNoonDateEditable = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value is unchanged, so bindings are always notified
                    // while an entity exists.
                    RaisePropertyChanged(() => MakeNoonDateEditable);
                }
            }
        }
        #endregion Properties
        #region Constructors
        /// <summary>
        /// isStartMarkingDirty defaults to true here.
        /// </summary>
        public PortCallHeaderDetailViewModel(PortCallHeaderDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// The given entity is wrapped as is, and the third base argument is false.
        /// </summary>
        public PortCallHeaderDetailViewModel(PortCallHeaderDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public PortCallHeaderDetailViewModel(INavigationContext context)
            : this(context, true)
        {

        }
        /// <summary>
        /// Creates an empty PortCallHeaderDetail, so every date starts null and every flag starts
        /// false.
        /// </summary>
        public PortCallHeaderDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PortCallHeaderDetail(), context, true, isStartMarkingDirty, true)
        {

        }
        /// <summary>
        /// Sets nothing. While Entity is null, reads return defaults and writes are ignored.
        /// </summary>
        public PortCallHeaderDetailViewModel() { }
        #endregion Constructors
    }
}
