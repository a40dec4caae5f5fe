/*
 * Binds one NOIPeriodVesselDetails row to the UI: each string property reads from Entity and
 * writes back to it. A setter stores the value and calls AddConditionalIsDirty only when
 * object.Equals finds a real difference, then raises PropertyChanged either way. The constructors
 * choose between wrapping a given entity and creating a blank one. They pass the
 * isStartMarkingDirty choice, a new-record flag and a fixed true to the base. No property
 * validates or derives its value, and no setter touches another property.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    /// <summary>
    /// Wraps one vessel's fund period row. While Entity is null, every getter returns null and
    /// every setter is dropped without a notification.
    /// </summary>
    public partial class NOIPeriodVesselDetailsViewModel : BaseEntityWrapper<NOIPeriodVesselDetails>
    {
        /// <summary>
        /// Holds FrdId as a plain string. Nothing here checks its format, so null or empty text is
        /// stored like any other value.
        /// </summary>
        public string FrdId
        {
            get { return this.Entity == null ? null : this.Entity.FrdId; }
            set
            {
                // Entity is read again on each call, so the value goes to whichever entity is
                // attached at that moment.
                if (this.Entity != null)
                {
                    // object.Equals compares strings by value. Assigning an equal string therefore
                    // leaves the dirty state alone, but bindings are still notified.
                    if (!object.Equals(this.Entity.FrdId, value))
                    {
                        this.Entity.FrdId = value;
                        // Reached only on a real change, and only after the new value is already
                        // in Entity.
                        AddConditionalIsDirty();
                    }
                    // Raised after the write, so a handler that reads FrdId in response sees the
                    // new value. The lambda names the property instead of using a string literal.
                    this.RaisePropertyChanged(() => this.FrdId);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as FrdId. String equality here is ordinal and case-sensitive,
        /// so changing "ab" to "AB" counts as a change and calls AddConditionalIsDirty.
        /// </summary>
        public string FrmId
        {
            get { return this.Entity == null ? null : this.Entity.FrmId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FrmId, value))
                    {
                        this.Entity.FrmId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FrmId);
                }
            }
        }

        /// <summary>
        /// Null and empty are different here: setting "" over a stored null fails the Equals check,
        /// stores "" and calls AddConditionalIsDirty.
        /// </summary>
        public string CoyId
        {
            get { return this.Entity == null ? null : this.Entity.CoyId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        /// <summary>
        /// Stored exactly as given with no trimming, so a trailing space makes a different value
        /// and counts as a change.
        /// </summary>
        public string VesselName
        {
            get { return this.Entity == null ? null : this.Entity.VesselName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// Independent of VesselName: setting one never refreshes or notifies the other.
        /// </summary>
        public string FleetName
        {
            get { return this.Entity == null ? null : this.Entity.FleetName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FleetName, value))
                    {
                        this.Entity.FleetName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FleetName);
                }
            }
        }

        /// <summary>
        /// StatusId, StatusShortCode and StatusDesc are set separately. Changing one never updates
        /// the other two.
        /// </summary>
        public string StatusId
        {
            get { return this.Entity == null ? null : this.Entity.StatusId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StatusId);
                }
            }
        }

        public string StatusShortCode
        {
            get { return this.Entity == null ? null : this.Entity.StatusShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusShortCode, value))
                    {
                        this.Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StatusShortCode);
                }
            }
        }

        public string StatusDesc
        {
            get { return this.Entity == null ? null : this.Entity.StatusDesc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusDesc, value))
                    {
                        this.Entity.StatusDesc = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StatusDesc);
                }
            }
        }

        /// <summary>
        /// Stored as given. The wrapper neither checks it against any list nor relates it to other
        /// fields.
        /// </summary>
        public string CurId
        {
            get { return this.Entity == null ? null : this.Entity.CurId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurId, value))
                    {
                        this.Entity.CurId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CurId);
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity and starts marking dirty by default.
        /// </summary>
        public NOIPeriodVesselDetailsViewModel(NOIPeriodVesselDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passing false for isStartMarkingDirty lets a caller fill the properties without marking
        /// the wrapper dirty from the start.
        /// </summary>
        public NOIPeriodVesselDetailsViewModel(NOIPeriodVesselDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and goes through the constructor below, which
        /// creates the blank entity.
        /// </summary>
        public NOIPeriodVesselDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new blank entity. The third base argument is true only on this path.
        /// </summary>
        public NOIPeriodVesselDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new NOIPeriodVesselDetails(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Passes no entity or context to the base. Every other constructor forwards the same final
        /// true argument.
        /// </summary>
        public NOIPeriodVesselDetailsViewModel()
        {
        }
    }
}
