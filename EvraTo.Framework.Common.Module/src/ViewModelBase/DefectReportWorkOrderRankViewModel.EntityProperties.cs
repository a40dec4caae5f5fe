/*
 * Exposes five string fields of the wrapped DefectReportWorkOrderRank and one wrapper-only flag.
 * The rank lookup callback writes RnkId and ShipStaffRank together, and the rules read RnkId and
 * ShoreStaffRank. SetRankHours in DefectReportWorkOrderViewModel sorts rows into ship or shore
 * lists by whether ShoreStaffRank or ShipStaffRank is blank. Each setter passes its value through
 * a partial Changing hook and compares it. Only on a real change does it store the value, call
 * AddConditionalIsDirty and then the Changed hook.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DefectReportWorkOrderRankViewModel
    {
        /// <summary>
        /// Kept on the wrapper, not on the entity. The Hours rule reads _isFromRwd directly, so
        /// while it is true a null or zero Hours passes.
        /// </summary>
        public bool IsFromRwd
        {
            get => _isFromRwd;
            set => Set(() => IsFromRwd, ref _isFromRwd, value);
        }
        /// <summary>
        /// Each entity-backed property follows one pattern. With no Entity, the getter returns null
        /// and the setter does nothing, not even raise a change notice.
        /// </summary>
        public string DrrId
        {
            get => base.Entity != null ? base.Entity.DrrId : null;
            set
            {
                if (base.Entity != null)
                {
                    // The Changing hook may rewrite value before it is compared, so the comparison
                    // and the store use the adjusted value.
                    OnDrrIdChanging(ref value);
                    // object.Equals on strings compares text, so assigning an equal string only
                    // raises the notice. Null and an empty string count as different, so going
                    // from null to an empty string does mark the row dirty.
                    if (!object.Equals(base.Entity.DrrId, value))
                    {
                        base.Entity.DrrId = value;
                        // Dirty marking happens only on a real change. Assigning the same value
                        // leaves the entry clean.
                        base.AddConditionalIsDirty();
                        // The Changed hook runs after the store and the dirty mark, so it sees the
                        // new value on the entity.
                        OnDrrIdChanged();
                    }
                    // Raised even when the value is unchanged, so bindings refresh after any
                    // assignment.
                    base.RaisePropertyChanged(() => DrrId);
                }
            }
        }
        public string DrwId
        {
            get => base.Entity != null ? base.Entity.DrwId : null;
            set
            {
                if (base.Entity != null)
                {
                    OnDrwIdChanging(ref value);
                    if (!object.Equals(base.Entity.DrwId, value))
                    {
                        base.Entity.DrwId = value;
                        base.AddConditionalIsDirty();
                        OnDrwIdChanged();
                    }
                    base.RaisePropertyChanged(() => DrwId);
                }
            }
        }
        /// <summary>
        /// selectedRank sets this to the picked rank's id, or to null when nothing is picked. The
        /// rules require it only while IsShoreStaff is false.
        /// </summary>
        public string RnkId
        {
            get => base.Entity != null ? base.Entity.RnkId : null;
            set
            {
                if (base.Entity != null)
                {
                    OnRnkIdChanging(ref value);
                    if (!object.Equals(base.Entity.RnkId, value))
                    {
                        base.Entity.RnkId = value;
                        base.AddConditionalIsDirty();
                        OnRnkIdChanged();
                    }
                    base.RaisePropertyChanged(() => RnkId);
                }
            }
        }
        /// <summary>
        /// Holds the picked rank's description, written alongside RnkId by selectedRank. A blank
        /// value here is what puts a row into the ShoreStaff list in SetRankHours.
        /// </summary>
        public string ShipStaffRank
        {
            get => base.Entity != null ? base.Entity.ShipStaffRank : null;
            set
            {
                if (base.Entity != null)
                {
                    OnShipStaffRankChanging(ref value);
                    if (!object.Equals(base.Entity.ShipStaffRank, value))
                    {
                        base.Entity.ShipStaffRank = value;
                        base.AddConditionalIsDirty();
                        OnShipStaffRankChanged();
                    }
                    base.RaisePropertyChanged(() => ShipStaffRank);
                }
            }
        }
        /// <summary>
        /// Required by the rules while IsShoreStaff is true. A blank value puts the row into the
        /// ShipStaff list in SetRankHours.
        /// </summary>
        public string ShoreStaffRank
        {
            get => base.Entity != null ? base.Entity.ShoreStaffRank : null;
            set
            {
                if (base.Entity != null)
                {
                    OnShoreStaffRankChanging(ref value);
                    if (!object.Equals(base.Entity.ShoreStaffRank, value))
                    {
                        base.Entity.ShoreStaffRank = value;
                        base.AddConditionalIsDirty();
                        OnShoreStaffRankChanged();
                    }
                    base.RaisePropertyChanged(() => ShoreStaffRank);
                }
            }
        }
    }
}
