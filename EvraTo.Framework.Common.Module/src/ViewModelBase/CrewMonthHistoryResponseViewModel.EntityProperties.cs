/*
 * Holds one crew member's day in a work-and-rest grid as a bindable wrapper around
 * CrewMonthHistoryResponse. Record fields pass straight through to the entity and report real
 * changes through AddConditionalIsDirty: ids, rank, regime, comment text and count, rest count,
 * the 48 byte slots, the flags, the source and the error list. The 24 hour cells, the totals, the
 * selection and comment flags, the names and the status display values sit in backing fields here.
 * Among those, only NewComment marks the record dirty, and IsChecked calls an owner callback on
 * every set. Constructors that take a navigation context finish with OnInitialised, which calls
 * InitialiseHours. The callback constructor stores its Action only after that step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.WorkAndRest;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one CrewMonthHistoryResponse for a single crew member and day. The 48 HourCount
    /// properties store one code per half-hour. Hour00 to Hour23 are the hour cells whose changes
    /// write those codes, and the Total properties are running sums kept by OnHourStatusChange.
    /// Comments, flags, names and status display values are held only on this view model, apart
    /// from Comment and CommentCount, which live on the entity.
    /// </summary>
    public partial class CrewMonthHistoryResponseViewModel : BaseEntityWrapper<CrewMonthHistoryResponse>
    {

        /// <summary>
        /// Wkt Id
        /// </summary>
        /// 
        public string WktId
        {
            // Pattern for every entity-backed property. With no entity, the getter returns the
            // type's default and the setter does nothing, not even raising PropertyChanged. With
            // an entity, the record is marked dirty only when the value really changes, but
            // PropertyChanged is raised on every set, including a set to the current value.
            get { return Entity == null ? null : Entity.WktId; }
            set
            {
                // Every entity-backed setter checks Entity first. With none, the assignment is
                // dropped without error, and the next read still returns the type's default.
                if (Entity != null)
                {
                    // Equals(object, object) compares strings by content and treats two nulls as
                    // equal, so setting null over null does not mark the record dirty.
                    if (!Equals(Entity.WktId, value))
                    {
                        // The entity is written before AddConditionalIsDirty runs, so at the
                        // moment of dirty marking the record already holds the new value.
                        Entity.WktId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WktId);
                }
            }
        }
        /// <summary>
        /// Wrk Id
        /// </summary>
        /// 
        public string WrkId
        {
            // Reads null both when no entity is wrapped and when the entity's WrkId is null.
            // Callers cannot tell the two apart through this property.
            get { return Entity == null ? null : Entity.WrkId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WrkId, value))
                    {
                        Entity.WrkId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification is raised only inside the Entity check, so with no entity a
                    // bound control is not told that its assignment was dropped.
                    RaisePropertyChanged(() => WrkId);
                }
            }
        }
        /// <summary>
        /// Ves Id
        /// </summary>
        /// 
        public string VesId
        {
            // Write-through like WktId. Changing VesId does not touch any other identifier on the
            // record.
            get { return Entity == null ? null : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        /// <summary>
        /// Rgm Id
        /// </summary>
        /// 
        public string RgmId
        {
            // RgmId and RegimeName are separate entity fields. Setting RgmId leaves RegimeName as
            // it was, and each marks dirty on its own.
            get { return Entity == null ? null : Entity.RgmId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RgmId, value))
                    {
                        Entity.RgmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RgmId);
                }
            }
        }
        /// <summary>
        /// Rnk Id
        /// </summary>
        /// 
        public string RnkId
        {
            // RnkId is stored alone. RankDescription, RankShortCode and RankSequenceNumber are not
            // refreshed when it changes.
            get { return Entity == null ? null : Entity.RnkId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkId);
                }
            }
        }
        /// <summary>
        /// Is Watch
        /// </summary>
        /// 
        public bool IsWatch
        {
            // Reads false with no entity, the same as a stored false.
            get { return Entity == null ? false : Entity.IsWatch; }
            set
            {
                if (Entity != null)
                {
                    // Equals(object, object) boxes both bools and compares their values, so
                    // setting true over true is no change and does not mark the record dirty.
                    if (!Equals(Entity.IsWatch, value))
                    {
                        Entity.IsWatch = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsWatch);
                }
            }
        }
        /// <summary>
        /// Is Cancelled
        /// </summary>
        /// 
        public bool IsCancelled
        {
            // A stored flag. Setting it does not change IsRowEnable, IsCheckBoxEnable or any
            // total.
            get { return Entity == null ? false : Entity.IsCancelled; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }
        /// <summary>
        /// Rank Sequence Number
        /// </summary>
        /// 
        public int RankSequenceNumber
        {
            // Reads 0 with no entity, so an unwrapped record and one with a stored 0 look alike.
            get { return Entity == null ? 0 : Entity.RankSequenceNumber; }
            set
            {
                if (Entity != null)
                {
                    // Boxed ints compare by value. Setting 5 over 5 raises RankSequenceNumber
                    // again but does not mark the record dirty.
                    if (!Equals(Entity.RankSequenceNumber, value))
                    {
                        Entity.RankSequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }
        /// <summary>
        /// Rank Description
        /// </summary>
        /// 
        public string RankDescription
        {
            get { return Entity == null ? null : Entity.RankDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
        /// <summary>
        /// Rank Short Code
        /// </summary>
        /// 
        public string RankShortCode
        {
            // Stored as given. It is not derived from RankDescription or RnkId.
            get { return Entity == null ? null : Entity.RankShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }
        /// <summary>
        /// Comment
        /// </summary>
        /// 
        public string Comment
        {
            // Comment lives on the entity, while NewComment and Comments are held only on this
            // view model. Setting any one of them leaves the other two unchanged.
            get { return Entity == null ? null : Entity.Comment; }
            set
            {
                if (Entity != null)
                {
                    // The comparison is by content and case-sensitive, so changing only the letter
                    // case counts as a change. Replacing null with an empty string also marks the
                    // record dirty.
                    if (!Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comment);
                }
            }
        }
        /// <summary>
        /// Comment Count
        /// </summary>
        /// 
        public int CommentCount
        {
            // Set independently of the Comments list. Adding to or clearing that list does not
            // change this count.
            get { return Entity == null ? 0 : Entity.CommentCount; }
            set
            {
                if (Entity != null)
                {
                    // Setting 0 over a stored 0 is no change. Raising it to 1 writes through and
                    // marks the record dirty.
                    if (!Equals(Entity.CommentCount, value))
                    {
                        Entity.CommentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CommentCount);
                }
            }
        }
        /// <summary>
        /// Department Name
        /// </summary>
        /// 
        public string DepartmentName
        {
            // Copied to the entity as given. The setter makes no check on the text.
            get { return Entity == null ? null : Entity.DepartmentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }
        /// <summary>
        /// Regime Name
        /// </summary>
        /// 
        public string RegimeName
        {
            get { return Entity == null ? null : Entity.RegimeName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RegimeName, value))
                    {
                        Entity.RegimeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RegimeName);
                }
            }
        }
        /// <summary>
        /// Rest Count
        /// </summary>
        /// 
        public byte RestCount
        {
            // Stored as given; nothing here keeps it in step with TotalRestHours.
            get { return Entity == null ? (byte)0 : Entity.RestCount; }
            // The byte type limits stored values to 0 through 255. A caller converting a larger
            // int decides how it is cast before it reaches this setter.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RestCount, value))
                    {
                        Entity.RestCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RestCount);
                }
            }
        }

        /// <summary>
        /// Hour Count 1
        /// </summary>
        /// 
        public byte HourCount1
        {
            // HourCount1 is the first half of hour 00, HourCount2 its second half, and so on up to
            // HourCount48, the second half of hour 23. OnHourStatusChange writes only 0 to 4, but
            // the setter accepts any byte.
            get { return Entity == null ? (byte)0 : Entity.HourCount1; }
            // Writing a slot directly changes only the entity and this property's notification.
            // Hour00 to Hour23 and the Total properties are not updated by this setter.
            set
            {
                if (Entity != null)
                {
                    // Bytes compare by value after boxing, so writing 2 over 2 is no change.
                    if (!Equals(Entity.HourCount1, value))
                    {
                        Entity.HourCount1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount1);
                }
            }
        }
        /// <summary>
        /// Hour Count 2
        /// </summary>
        /// 
        public byte HourCount2
        {
            // Each slot reads 0 with no entity, so an unwrapped record shows every slot as 0.
            get { return Entity == null ? (byte)0 : Entity.HourCount2; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount2, value))
                    {
                        Entity.HourCount2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount2);
                }
            }
        }
        /// <summary>
        /// Hour Count 3
        /// </summary>
        /// 
        public byte HourCount3
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount3; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount3, value))
                    {
                        Entity.HourCount3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount3);
                }
            }
        }
        /// <summary>
        /// Hour Count 4
        /// </summary>
        /// 
        public byte HourCount4
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount4; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount4, value))
                    {
                        Entity.HourCount4 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount4);
                }
            }
        }
        /// <summary>
        /// Hour Count 5
        /// </summary>
        /// 
        public byte HourCount5
        {
            // The slots are independent properties. Setting HourCount5 raises only HourCount5, so
            // a view bound to a neighbouring slot is not refreshed.
            get { return Entity == null ? (byte)0 : Entity.HourCount5; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount5, value))
                    {
                        Entity.HourCount5 = value;
                        // Called once per changed slot. Setting ten slots to new values calls it
                        // ten times, and setting them to their current values calls it not at all.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount5);
                }
            }
        }
        /// <summary>
        /// Hour Count 6
        /// </summary>
        /// 
        public byte HourCount6
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount6; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount6, value))
                    {
                        Entity.HourCount6 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount6);
                }
            }
        }
        /// <summary>
        /// Hour Count 7
        /// </summary>
        /// 
        public byte HourCount7
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount7; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount7, value))
                    {
                        Entity.HourCount7 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount7);
                }
            }
        }
        /// <summary>
        /// Hour Count 8
        /// </summary>
        /// 
        public byte HourCount8
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount8; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount8, value))
                    {
                        Entity.HourCount8 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount8);
                }
            }
        }
        /// <summary>
        /// Hour Count 9
        /// </summary>
        /// 
        public byte HourCount9
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount9; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount9, value))
                    {
                        // Only a byte that differs from the stored one adds dirty marking. A grid
                        // that rewrites all 48 slots with unchanged values adds none.
                        Entity.HourCount9 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount9);
                }
            }
        }
        /// <summary>
        /// Hour Count 10
        /// </summary>
        /// 
        public byte HourCount10
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount10; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount10, value))
                    {
                        Entity.HourCount10 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount10);
                }
            }
        }
        /// <summary>
        /// Hour Count 11
        /// </summary>
        /// 
        public byte HourCount11
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount11; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount11, value))
                    {
                        Entity.HourCount11 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount11);
                }
            }
        }
        /// <summary>
        /// Hour Count 12
        /// </summary>
        /// 
        public byte HourCount12
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount12; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount12, value))
                    {
                        Entity.HourCount12 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount12);
                }
            }
        }
        /// <summary>
        /// Hour Count 13
        /// </summary>
        /// 
        public byte HourCount13
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount13; }
            set
            {
                if (Entity != null)
                {
                    // No range check is made here. Any byte, including 255, is stored as given and
                    // marks the record dirty if it differs.
                    if (!Equals(Entity.HourCount13, value))
                    {
                        Entity.HourCount13 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount13);
                }
            }
        }
        /// <summary>
        /// Hour Count 14
        /// </summary>
        /// 
        public byte HourCount14
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount14; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount14, value))
                    {
                        Entity.HourCount14 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount14);
                }
            }
        }
        /// <summary>
        /// Hour Count 15
        /// </summary>
        /// 
        public byte HourCount15
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount15; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount15, value))
                    {
                        Entity.HourCount15 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount15);
                }
            }
        }
        /// <summary>
        /// Hour Count 16
        /// </summary>
        /// 
        public byte HourCount16
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount16; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount16, value))
                    {
                        Entity.HourCount16 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount16);
                }
            }
        }
        /// <summary>
        /// Hour Count 17
        /// </summary>
        /// 
        public byte HourCount17
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount17; }
            set
            {
                if (Entity != null)
                {
                    // Like every slot, this setter does not recompute RestCount or any total from
                    // the new value.
                    if (!Equals(Entity.HourCount17, value))
                    {
                        Entity.HourCount17 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount17);
                }
            }
        }
        /// <summary>
        /// Hour Count 18
        /// </summary>
        /// 
        public byte HourCount18
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount18; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount18, value))
                    {
                        Entity.HourCount18 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount18);
                }
            }
        }
        /// <summary>
        /// Hour Count 19
        /// </summary>
        /// 
        public byte HourCount19
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount19; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount19, value))
                    {
                        Entity.HourCount19 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount19);
                }
            }
        }
        /// <summary>
        /// Hour Count 20
        /// </summary>
        /// 
        public byte HourCount20
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount20; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount20, value))
                    {
                        Entity.HourCount20 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount20);
                }
            }
        }
        /// <summary>
        /// Hour Count 21
        /// </summary>
        /// 
        public byte HourCount21
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount21; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount21, value))
                    {
                        Entity.HourCount21 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount21);
                }
            }
        }
        /// <summary>
        /// Hour Count 22
        /// </summary>
        /// 
        public byte HourCount22
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount22; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount22, value))
                    {
                        Entity.HourCount22 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount22);
                }
            }
        }
        /// <summary>
        /// Hour Count 23
        /// </summary>
        /// 
        public byte HourCount23
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount23; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount23, value))
                    {
                        Entity.HourCount23 = value;
                        AddConditionalIsDirty();
                    }
                    // The notification names the property through a lambda, so renaming the
                    // property keeps the raised name in step with it.
                    RaisePropertyChanged(() => HourCount23);
                }
            }
        }
        /// <summary>
        /// Hour Count 24
        /// </summary>
        /// 
        public byte HourCount24
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount24; }
            set
            {
                if (Entity != null)
                {
                    // Writing HourCount24 does not notify HourCount25 or any other neighbouring
                    // slot.
                    if (!Equals(Entity.HourCount24, value))
                    {
                        Entity.HourCount24 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount24);
                }
            }
        }

        /// <summary>
        /// Hour Count 25
        /// </summary>
        /// 
        public byte HourCount25
        {
            // HourCount25 is the first half-hour of column "12", the midpoint of the 48 slots.
            get { return Entity == null ? (byte)0 : Entity.HourCount25; }
            set
            {
                if (Entity != null)
                {
                    // The comparison is against the entity's current byte, not against the last
                    // value this view model announced.
                    if (!Equals(Entity.HourCount25, value))
                    {
                        Entity.HourCount25 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount25);
                }
            }
        }
        /// <summary>
        /// Hour Count 26
        /// </summary>
        /// 
        public byte HourCount26
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount26; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount26, value))
                    {
                        Entity.HourCount26 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount26);
                }
            }
        }
        /// <summary>
        /// Hour Count 27
        /// </summary>
        /// 
        public byte HourCount27
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount27; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount27, value))
                    {
                        Entity.HourCount27 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount27);
                }
            }
        }
        /// <summary>
        /// Hour Count 28
        /// </summary>
        /// 
        public byte HourCount28
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount28; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount28, value))
                    {
                        Entity.HourCount28 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount28);
                }
            }
        }
        /// <summary>
        /// Hour Count 29
        /// </summary>
        /// 
        public byte HourCount29
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount29; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount29, value))
                    {
                        Entity.HourCount29 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount29);
                }
            }
        }
        /// <summary>
        /// Hour Count 30
        /// </summary>
        /// 
        public byte HourCount30
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount30; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount30, value))
                    {
                        Entity.HourCount30 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount30);
                }
            }
        }
        /// <summary>
        /// Hour Count 31
        /// </summary>
        /// 
        public byte HourCount31
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount31; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount31, value))
                    {
                        Entity.HourCount31 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount31);
                }
            }
        }
        /// <summary>
        /// Hour Count 32
        /// </summary>
        /// 
        public byte HourCount32
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount32; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount32, value))
                    {
                        Entity.HourCount32 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount32);
                }
            }
        }
        /// <summary>
        /// Hour Count 33
        /// </summary>
        /// 
        public byte HourCount33
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount33; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount33, value))
                    {
                        Entity.HourCount33 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount33);
                }
            }
        }
        /// <summary>
        /// Hour Count 34
        /// </summary>
        /// 
        public byte HourCount34
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount34; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount34, value))
                    {
                        Entity.HourCount34 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount34);
                }
            }
        }
        /// <summary>
        /// Hour Count 35
        /// </summary>
        /// 
        public byte HourCount35
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount35; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount35, value))
                    {
                        Entity.HourCount35 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount35);
                }
            }
        }
        /// <summary>
        /// Hour Count 36
        /// </summary>
        /// 
        public byte HourCount36
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount36; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount36, value))
                    {
                        Entity.HourCount36 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount36);
                }
            }
        }
        /// <summary>
        /// Hour Count 37
        /// </summary>
        /// 
        public byte HourCount37
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount37; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount37, value))
                    {
                        Entity.HourCount37 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount37);
                }
            }
        }
        /// <summary>
        /// Hour Count 38
        /// </summary>
        /// 
        public byte HourCount38
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount38; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount38, value))
                    {
                        Entity.HourCount38 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount38);
                }
            }
        }
        /// <summary>
        /// Hour Count 39
        /// </summary>
        /// 
        public byte HourCount39
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount39; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount39, value))
                    {
                        Entity.HourCount39 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount39);
                }
            }
        }
        /// <summary>
        /// Hour Count 40
        /// </summary>
        /// 
        public byte HourCount40
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount40; }
            set
            {
                if (Entity != null)
                {
                    // A set while no entity is wrapped is ignored entirely: nothing is stored,
                    // nothing is marked dirty and no notification is raised.
                    if (!Equals(Entity.HourCount40, value))
                    {
                        Entity.HourCount40 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount40);
                }
            }
        }
        /// <summary>
        /// Hour Count 41
        /// </summary>
        /// 
        public byte HourCount41
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount41; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount41, value))
                    {
                        Entity.HourCount41 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount41);
                }
            }
        }
        /// <summary>
        /// Hour Count 42
        /// </summary>
        /// 
        public byte HourCount42
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount42; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount42, value))
                    {
                        Entity.HourCount42 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount42);
                }
            }
        }
        /// <summary>
        /// Hour Count 43
        /// </summary>
        /// 
        public byte HourCount43
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount43; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount43, value))
                    {
                        Entity.HourCount43 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount43);
                }
            }
        }
        /// <summary>
        /// Hour Count 44
        /// </summary>
        /// 
        public byte HourCount44
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount44; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount44, value))
                    {
                        Entity.HourCount44 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount44);
                }
            }
        }
        /// <summary>
        /// Hour Count 45
        /// </summary>
        /// 
        public byte HourCount45
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount45; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount45, value))
                    {
                        Entity.HourCount45 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount45);
                }
            }
        }
        /// <summary>
        /// Hour Count 46
        /// </summary>
        /// 
        public byte HourCount46
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount46; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount46, value))
                    {
                        Entity.HourCount46 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount46);
                }
            }
        }
        /// <summary>
        /// Hour Count 47
        /// </summary>
        /// 
        public byte HourCount47
        {
            get { return Entity == null ? (byte)0 : Entity.HourCount47; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount47, value))
                    {
                        Entity.HourCount47 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount47);
                }
            }
        }
        /// <summary>
        /// Hour Count 48
        /// </summary>
        /// 
        public byte HourCount48
        {
            // Last slot of the day, written only for column "23".
            get { return Entity == null ? (byte)0 : Entity.HourCount48; }
            // Like the other slots, setting the last one leaves the hour cells and totals as they
            // were.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount48, value))
                    {
                        Entity.HourCount48 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount48);
                }
            }
        }
        /// <summary>
        /// Is Active
        /// </summary>
        /// 
        public bool IsActive
        {
            // Reads false with no entity. Setting it does not change IsRowEnable or
            // IsCheckBoxEnable.
            get { return Entity == null ? false : Entity.IsActive; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        /// <summary>
        /// Is Clear Grid
        /// </summary>
        /// 
        public bool IsClearGrid
        {
            // Only stored. Setting it to true does not clear any HourCount slot or hour cell in
            // this setter.
            get { return Entity == null ? false : Entity.IsClearGrid; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsClearGrid, value))
                    {
                        Entity.IsClearGrid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsClearGrid);
                }
            }
        }
        /// <summary>
        /// Application Source Id
        /// </summary>
        /// 
        public string ApplicationSourceId
        {
            // ApplicationSourceId and ApplicationSource are independent entity fields. Setting one
            // leaves the other as it was.
            get { return Entity == null ? null : Entity.ApplicationSourceId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApplicationSourceId, value))
                    {
                        Entity.ApplicationSourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicationSourceId);
                }
            }
        }
        /// <summary>
        /// Application Source
        /// </summary>
        /// 
        public string ApplicationSource
        {
            get { return Entity == null ? null : Entity.ApplicationSource; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApplicationSource, value))
                    {
                        Entity.ApplicationSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicationSource);
                }
            }
        }

        /// <summary>
        /// Starts marking dirty straight away and subscribes nothing at start.
        /// </summary>
        public CrewMonthHistoryResponseViewModel(CrewMonthHistoryResponse entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        /// <summary>
        /// Wraps an existing entity and passes isStartSubscribe false, unlike the constructor that
        /// builds an empty entity.
        /// </summary>
        public CrewMonthHistoryResponseViewModel(CrewMonthHistoryResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context: context, isNew: false, isStartMarkingDirty: isStartMarkingDirty)
        {
            // Runs as the last step, after the base constructor has returned. The callback
            // constructor stores its Action only after this call is done.
            OnInitialised();
        }

        /// <summary>
        /// Chains to the fresh-entity constructor with isStartMarkingDirty set to true.
        /// </summary>
        public CrewMonthHistoryResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a fresh empty CrewMonthHistoryResponse and passes isStartSubscribe true.
        /// </summary>
        public CrewMonthHistoryResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewMonthHistoryResponse() { }, context: context, isNew: true, isStartMarkingDirty: isStartMarkingDirty)
        {
            // Runs the same initialisation as for a wrapped entity, here over the empty
            // CrewMonthHistoryResponse created in the base call.
            OnInitialised();
        }
        /// <summary>
        /// This constructor skips OnInitialised, so Hour00 to Hour23 stay null unless set from
        /// outside. Cleanup checks each one for null before use.
        /// </summary>
        public CrewMonthHistoryResponseViewModel()
        {
        }
        /// <summary>
        /// Only the hour cells need setting up. The comments list starts null and every total
        /// starts at 0.
        /// </summary>
        private void OnInitialised()
        {
            InitialiseHours();
        }
        /// <summary>
        /// Draft comment text kept on this view model. Nothing here copies it into Comment,
        /// CommentCount or Comments.
        /// </summary>
        public string NewComment
        {
            get { return _newComment; }
            set
            {
                // Set returns true only when the text changes, so retyping the same text does not
                // mark the record dirty. The text is held only here, not on the entity.
                if (Set(() => NewComment, ref _newComment, value))
                {
                    // The record is reported dirty for a change held only on this view model. The
                    // entity itself is unchanged.
                    AddConditionalIsDirty();
                }
            }
        }
        public List<TransactionComments> Comments
        {
            get { return _comments; }
            // Stores the list passed in, not a copy. Cleanup clears that same list object, so any
            // other holder of it sees it emptied.
            set { Set(() => Comments, ref _comments, value); }
        }
        public bool IsCommentRequired
        {
            get { return _isCommentRequired; }
            // IsCommentRequired, IsCommentIgnored, IsCommentAvailable and IsCommentCount are plain
            // stored flags; nothing in this class sets them from Comments or CommentCount.
            set { Set(() => IsCommentRequired, ref _isCommentRequired, value); }
        }
        /// <summary>
        /// Set-based flags never call AddConditionalIsDirty, so turning IsCommentIgnored on or off
        /// does not make the record dirty.
        /// </summary>
        public bool IsCommentIgnored
        {
            get { return _isCommentIgnored; }
            set { Set(() => IsCommentIgnored, ref _isCommentIgnored, value); }
        }
        public bool IsCommentAvailable
        {
            get { return _isCommentAvailable; }
            set { Set(() => IsCommentAvailable, ref _isCommentAvailable, value); }
        }
        /// <summary>
        /// A bool stored here. CommentCount holds the number on the entity, and no setter ties the
        /// two together.
        /// </summary>
        public bool IsCommentCount
        {
            get { return _isCommentCount; }
            set { Set(() => IsCommentCount, ref _isCommentCount, value); }
        }
        /// <summary>
        /// Stored here and announced through Set. Setting it neither marks the record dirty nor
        /// reaches the entity.
        /// </summary>
        public bool IsInitialLoad
        {
            get { return _isInitialLoad; }
            set { Set(() => IsInitialLoad, ref _isInitialLoad, value); }
        }
        /// <summary>
        /// Unlike IsChecked, a change here does not invoke the owner callback.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // The owner callback runs on every set, even when the value is unchanged and Set
                // returns false. Setting IsChecked to its current value therefore still notifies
                // the owner.
                Set(() => IsChecked, ref _isChecked, value);
                // The callback runs after Set has stored and announced the value, so it reads the
                // new IsChecked. If no callback was stored, the null-conditional call does
                // nothing.
                _onIsWorkAndRestRecordUpdated?.Invoke();
            }
        }
        public bool IsRowEnable
        {
            get { return _isRowEnable; }
            // IsRowEnable and IsCheckBoxEnable are stored flags; nothing here derives them from
            // CanEditCrewHours or Status.
            set { Set(() => IsRowEnable, ref _isRowEnable, value); }
        }
        /// <summary>
        /// A stored flag. No setter here sets it from CrewErrors or CrewErrorsCount.
        /// </summary>
        public bool IsWarning
        {
            get { return _isWarning; }
            set { Set(() => IsWarning, ref _isWarning, value); }
        }
        /// <summary>
        /// Independent of IsRowEnable. Setting one leaves the other unchanged.
        /// </summary>
        public bool IsCheckBoxEnable
        {
            get { return _isCheckBoxEnable; }
            set { Set(() => IsCheckBoxEnable, ref _isCheckBoxEnable, value); }
        }
        public int CrewErrorsCount
        {
            get { return _crewErrorsCount; }
            // A separately stored number; nothing here keeps it equal to the size of
            // Entity.CrewErrors.
            set { Set(() => CrewErrorsCount, ref _crewErrorsCount, value); }
        }
        /// <summary>
        /// Held on this view model, not read from the entity. Setting it does not mark the record
        /// dirty.
        /// </summary>
        public string FirstName
        {
            get { return _firstName; }
            set { Set(() => FirstName, ref _firstName, value); }
        }
        /// <summary>
        /// Independent of FirstName. Neither setter touches the other property or the entity.
        /// </summary>
        public string Surname
        {
            get { return _surname; }
            set { Set(() => Surname, ref _surname, value); }
        }
        /// <summary>
        /// Set swaps the cell object and raises Hour00. The old cell is not detached or reset here,
        /// and no HourCount slot or total changes.
        /// </summary>
        public CrewHourStateViewModel Hour00
        {
            get { return _hour00; }
            set { Set(() => Hour00, ref _hour00, value); }
        }
        public CrewHourStateViewModel Hour01
        {
            get { return _hour01; }
            set { Set(() => Hour01, ref _hour01, value); }
        }
        public CrewHourStateViewModel Hour02
        {
            get { return _hour02; }
            set { Set(() => Hour02, ref _hour02, value); }
        }
        public CrewHourStateViewModel Hour03
        {
            get { return _hour03; }
            set { Set(() => Hour03, ref _hour03, value); }
        }
        public CrewHourStateViewModel Hour04
        {
            get { return _hour04; }
            set { Set(() => Hour04, ref _hour04, value); }
        }
        public CrewHourStateViewModel Hour05
        {
            get { return _hour05; }
            set { Set(() => Hour05, ref _hour05, value); }
        }
        public CrewHourStateViewModel Hour06
        {
            get { return _hour06; }
            set { Set(() => Hour06, ref _hour06, value); }
        }
        public CrewHourStateViewModel Hour07
        {
            get { return _hour07; }
            set { Set(() => Hour07, ref _hour07, value); }
        }
        public CrewHourStateViewModel Hour08
        {
            get { return _hour08; }
            set { Set(() => Hour08, ref _hour08, value); }
        }
        public CrewHourStateViewModel Hour09
        {
            get { return _hour09; }
            set { Set(() => Hour09, ref _hour09, value); }
        }

        public CrewHourStateViewModel Hour10
        {
            get { return _hour10; }
            set { Set(() => Hour10, ref _hour10, value); }
        }
        public CrewHourStateViewModel Hour11
        {
            get { return _hour11; }
            set { Set(() => Hour11, ref _hour11, value); }
        }
        /// <summary>
        /// Swapping a cell object, as this setter does, does not recompute any Total property.
        /// </summary>
        public CrewHourStateViewModel Hour12
        {
            get { return _hour12; }
            set { Set(() => Hour12, ref _hour12, value); }
        }
        public CrewHourStateViewModel Hour13
        {
            get { return _hour13; }
            set { Set(() => Hour13, ref _hour13, value); }
        }
        public CrewHourStateViewModel Hour14
        {
            get { return _hour14; }
            set { Set(() => Hour14, ref _hour14, value); }
        }
        public CrewHourStateViewModel Hour15
        {
            get { return _hour15; }
            set { Set(() => Hour15, ref _hour15, value); }
        }
        public CrewHourStateViewModel Hour16
        {
            get { return _hour16; }
            set { Set(() => Hour16, ref _hour16, value); }
        }
        public CrewHourStateViewModel Hour17
        {
            get { return _hour17; }
            set { Set(() => Hour17, ref _hour17, value); }
        }
        public CrewHourStateViewModel Hour18
        {
            get { return _hour18; }
            set { Set(() => Hour18, ref _hour18, value); }
        }
        public CrewHourStateViewModel Hour19
        {
            get { return _hour19; }
            set { Set(() => Hour19, ref _hour19, value); }
        }
        public CrewHourStateViewModel Hour20
        {
            get { return _hour20; }
            set { Set(() => Hour20, ref _hour20, value); }
        }
        public CrewHourStateViewModel Hour21
        {
            get { return _hour21; }
            set { Set(() => Hour21, ref _hour21, value); }
        }
        public CrewHourStateViewModel Hour22
        {
            get { return _hour22; }
            set { Set(() => Hour22, ref _hour22, value); }
        }
        public CrewHourStateViewModel Hour23
        {
            get { return _hour23; }
            // Like the other cells, it can be set to null, and the getter then hands null to
            // bindings.
            set { Set(() => Hour23, ref _hour23, value); }
        }
        /// <summary>
        /// Stored as a double. Whole and half values such as 7.5 are exact in binary, so repeated
        /// steps of 0.5 add and subtract without rounding drift.
        /// </summary>
        public double TotalNormalHours
        {
            get { return _totalNormalHours; }
            set { Set(() => TotalNormalHours, ref _totalNormalHours, value); }
        }
        /// <summary>
        /// Setting a total directly changes only the displayed number. The HourCount slots and hour
        /// cells are left as they are.
        /// </summary>
        public double TotalOverTimeHours
        {
            get { return _totalOverTimeHours; }
            set { Set(() => TotalOverTimeHours, ref _totalOverTimeHours, value); }
        }
        public double TotalDrillHours
        {
            get { return _totalDrillHours; }
            set { Set(() => TotalDrillHours, ref _totalDrillHours, value); }
        }
        /// <summary>
        /// Each total is its own field. Setting TotalMedicalHours changes neither TotalHours nor
        /// TotalRestHours in this setter.
        /// </summary>
        public double TotalMedicalHours
        {
            get { return _totalMedicalHours; }
            set { Set(() => TotalMedicalHours, ref _totalMedicalHours, value); }
        }
        /// <summary>
        /// Stored, not computed on read. A changed slot shows here only when some code assigns this
        /// property.
        /// </summary>
        public double TotalHours
        {
            get { return _totalHours; }
            set { Set(() => TotalHours, ref _totalHours, value); }

        }
        public double TotalRestHours
        {
            // Always 24 minus TotalHours after an hour change, so it includes medical time. It is
            // not counted from rest cells.
            get { return _totalRestHours; }
            set { Set(() => TotalRestHours, ref _totalRestHours, value); }

        }
        /// <summary>
        /// WorkAndRestStatusColour, WorkAndRestStatusShortCode and WorkAndRestStatusDescription are
        /// set separately, and no setter keeps the three in agreement.
        /// </summary>
        public KPI WorkAndRestStatusColour
        {
            get { return _workAndRestStatusColour; }
            set { Set(() => WorkAndRestStatusColour, ref _workAndRestStatusColour, value); }
        }
        public string WorkAndRestStatusShortCode
        {
            get { return _workAndRestStatusShortCode; }
            set { Set(() => WorkAndRestStatusShortCode, ref _workAndRestStatusShortCode, value); }
        }
        public string WorkAndRestStatusDescription
        {
            get { return _workAndRestStatusDescription; }
            set { Set(() => WorkAndRestStatusDescription, ref _workAndRestStatusDescription, value); }
        }

        /// <summary>
        /// Chains through the three-argument wrapping constructor, so the entity is treated as
        /// existing and OnInitialised has finished before the callback is stored. IsChecked sets
        /// made during that initialisation cannot reach this callback. isStartMarkingDirty is
        /// optional and defaults to true.
        /// </summary>
        public CrewMonthHistoryResponseViewModel(CrewMonthHistoryResponse entity, INavigationContext context, Action onIsWorkAndRestRecordUpdated, bool isStartMarkingDirty = true)
            : this(entity, context, isStartMarkingDirty)
        {
            // Same as the constructor above, without setting the date.
            _onIsWorkAndRestRecordUpdated = onIsWorkAndRestRecordUpdated;
        }

        /// <summary>
        /// List&lt;T&gt; does not override Equals, so the setter's check compares references.
        /// Assigning a new list with the same items marks the record dirty, while reassigning the
        /// same list after editing its items does not.
        /// </summary>
        public List<CrewErrors> CrewErrors
        {
            get { return Entity != null ? Entity.CrewErrors : default(List<CrewErrors>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewErrors, value))
                    {
                        Entity.CrewErrors = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the same list is assigned again, so a view can be told to
                    // re-read a list whose items changed in place.
                    RaisePropertyChanged(() => this.CrewErrors);
                }
            }
        }
    }


}
