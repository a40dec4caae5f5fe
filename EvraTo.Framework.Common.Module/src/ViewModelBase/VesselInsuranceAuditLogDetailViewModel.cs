/*
 * Wraps one VesselInsuranceAuditLogDetail entry as a bindable view model. Each property reads
 * through to Entity and gives null when there is none. Its setter does nothing while Entity is
 * null; otherwise it writes and calls AddConditionalIsDirty only on a real change, then raises
 * PropertyChanged on every set. The class adds no validation, save or delete logic.
 */
using System;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Maintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Every property is a reference or nullable type, so an empty entity reads as nulls.
    /// </summary>
    public class VesselInsuranceAuditLogDetailViewModel : BaseEntityWrapper<VesselInsuranceAuditLogDetail>
    {
        /// <summary>
        /// Leaves the entity to the base class's parameterless constructor. With no entity, every
        /// property reads null and ignores writes.
        /// </summary>
        public VesselInsuranceAuditLogDetailViewModel()
        {
        }

        /// <summary>
        /// Passes false as the third base argument and always starts marking dirty; no overload
        /// lets the caller turn this off.
        /// </summary>
        public VesselInsuranceAuditLogDetailViewModel(VesselInsuranceAuditLogDetail entity, Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        #region Public Properties

        /// <summary>
        /// Kept apart from VesInsuranceId; neither is compared with or derived from the other here.
        /// </summary>
        public string VesInsuranceLogId
        {
            get
            {
                return this.Entity != null ? this.Entity.VesInsuranceLogId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesInsuranceLogId, value))
                    {
                        this.Entity.VesInsuranceLogId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesInsuranceLogId);
                }
            }
        }

        public string VesInsuranceId
        {
            get
            {
                return this.Entity != null ? this.Entity.VesInsuranceId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesInsuranceId, value))
                    {
                        this.Entity.VesInsuranceId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesInsuranceId);
                }
            }
        }

        /// <summary>
        /// Event and EventDescription are stored separately, and setting one does not fill the
        /// other.
        /// </summary>
        public string Event
        {
            get
            {
                return this.Entity != null ? this.Entity.Event : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Event, value))
                    {
                        this.Entity.Event = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Event);
                }
            }
        }

        public string EventDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.EventDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EventDescription, value))
                    {
                        this.Entity.EventDescription = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EventDescription);
                }
            }
        }

        public string UpdatedBy
        {
            get
            {
                return this.Entity != null ? this.Entity.UpdatedBy : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatedBy, value))
                    {
                        this.Entity.UpdatedBy = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }

        public string UpdatorRole
        {
            get
            {
                return this.Entity != null ? this.Entity.UpdatorRole : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatorRole, value))
                    {
                        this.Entity.UpdatorRole = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UpdatorRole);
                }
            }
        }

        /// <summary>
        /// object.Equals on DateTime? compares ticks only. A value with the same ticks but a
        /// different DateTimeKind counts as no change and is not written.
        /// </summary>
        public DateTime? LogDate
        {
            get
            {
                return this.Entity != null ? this.Entity.LogDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Null over null is no change, while a value over null writes and dirties.
                    if (!object.Equals(this.Entity.LogDate, value))
                    {
                        this.Entity.LogDate = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LogDate);
                }
            }
        }

        /// <summary>
        /// Not derived from LogDate. The two are set independently, and no conversion between local
        /// time and UTC happens here.
        /// </summary>
        public DateTime? LogDateUTC
        {
            get
            {
                return this.Entity != null ? this.Entity.LogDateUTC : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LogDateUTC, value))
                    {
                        this.Entity.LogDateUTC = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LogDateUTC);
                }
            }
        }
        #endregion Public Properties
    }
}
