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
using EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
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
    public class CrewMonthHistoryResponseViewModel : BaseEntityWrapper<CrewMonthHistoryResponse>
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
                if (Entity != null)
                {
                    // Equals(object, object) compares strings by content and treats two nulls as
                    // equal, so setting null over null does not mark the record dirty.
                    if (!Equals(Entity.WktId, value))
                    {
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
        /// Transaction Date
        /// </summary>
        /// 
        public DateTime TransactionDate
        {
            // With no entity this returns DateTime.MinValue rather than a missing value.
            get { return Entity == null ? default(DateTime) : Entity.TransactionDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransactionDate, value))
                    {
                        Entity.TransactionDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionDate);
                }
            }
        }
        /// <summary>
        /// Is Watch
        /// </summary>
        /// 
        public bool IsWatch
        {
            get { return Entity == null ? false : Entity.IsWatch; }
            set
            {
                if (Entity != null)
                {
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
        /// Status
        /// </summary>
        /// 
        public WorkAndRestStatus? Status
        {
            // Null means no status yet. CanEditCrewHours treats null like any status other than
            // Approved.
            get { return Entity == null ? default(WorkAndRestStatus?) : Entity.Status; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        /// <summary>
        /// Is Cancelled
        /// </summary>
        /// 
        public bool IsCancelled
        {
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
        /// Approved Date
        /// </summary>
        /// 
        public DateTime? ApprovedDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ApprovedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovedDate, value))
                    {
                        Entity.ApprovedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovedDate);
                }
            }
        }
        /// <summary>
        /// Rank Sequence Number
        /// </summary>
        /// 
        public int RankSequenceNumber
        {
            get { return Entity == null ? 0 : Entity.RankSequenceNumber; }
            set
            {
                if (Entity != null)
                {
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
            get { return Entity == null ? null : Entity.Comment; }
            set
            {
                if (Entity != null)
                {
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
            get { return Entity == null ? 0 : Entity.CommentCount; }
            set
            {
                if (Entity != null)
                {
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
            set
            {
                if (Entity != null)
                {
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
            get { return Entity == null ? (byte)0 : Entity.HourCount5; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount5, value))
                    {
                        Entity.HourCount5 = value;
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
            : base(entity, context: context, isStartSubscribe: false, isStartMarkingDirty: isStartMarkingDirty)
        {
            OnInitialised();
        }

        public CrewMonthHistoryResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a fresh empty CrewMonthHistoryResponse and passes isStartSubscribe true.
        /// </summary>
        public CrewMonthHistoryResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewMonthHistoryResponse() { }, context: context, isStartSubscribe: true, isStartMarkingDirty: isStartMarkingDirty)
        {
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
        private string _newComment;
        public string NewComment
        {
            get { return _newComment; }
            set
            {
                // Set returns true only when the text changes, so retyping the same text does not
                // mark the record dirty. The text is held only here, not on the entity.
                if (Set(() => NewComment, ref _newComment, value))
                {
                    AddConditionalIsDirty();
                }
            }
        }
        private List<TransactionComments> _comments;
        public List<TransactionComments> Comments
        {
            get { return _comments; }
            // Stores the list passed in, not a copy. Cleanup clears that same list object, so any
            // other holder of it sees it emptied.
            set { Set(() => Comments, ref _comments, value); }
        }

        private bool _isCommentRequired;
        public bool IsCommentRequired
        {
            get { return _isCommentRequired; }
            // IsCommentRequired, IsCommentIgnored, IsCommentAvailable and IsCommentCount are plain
            // stored flags; nothing in this class sets them from Comments or CommentCount.
            set { Set(() => IsCommentRequired, ref _isCommentRequired, value); }
        }

        private bool _isCommentIgnored;
        public bool IsCommentIgnored
        {
            get { return _isCommentIgnored; }
            set { Set(() => IsCommentIgnored, ref _isCommentIgnored, value); }
        }

        private bool _isCommentAvailable;
        public bool IsCommentAvailable
        {
            get { return _isCommentAvailable; }
            set { Set(() => IsCommentAvailable, ref _isCommentAvailable, value); }
        }

        public bool CanEditCrewHours
        {
            get
            {
                // Approved always locks the hours, whatever the permissions, and the security key
                // is then not looked up at all. Otherwise editing is allowed in vessel view, or
                // elsewhere only when the WorkAndRest security key grants permission. The value is
                // worked out on every read, and nothing here raises a change for it when Status
                // changes, so a binding refreshes only when something else raises it.
                return Status != WorkAndRestStatus.Approved && (IsVesselView || VMService.ModuleService.GetSecurityKey("WorkAndRest", "903FBB7F-5584-4075-B766-AEAB565E66EB").Permission);
            }
        }

        private bool _isCommentCount;
        public bool IsCommentCount
        {
            get { return _isCommentCount; }
            set { Set(() => IsCommentCount, ref _isCommentCount, value); }
        }

        private bool _isInitialLoad;
        public bool IsInitialLoad
        {
            get { return _isInitialLoad; }
            set { Set(() => IsInitialLoad, ref _isInitialLoad, value); }
        }
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }


        private bool _isChecked;
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // The owner callback runs on every set, even when the value is unchanged and Set
                // returns false. Setting IsChecked to its current value therefore still notifies
                // the owner.
                Set(() => IsChecked, ref _isChecked, value);
                _onIsWorkAndRestRecordUpdated?.Invoke();
            }
        }
        public bool IsViolation
        {
            get
            {
                // True when the entity has at least one crew error of any kind. A missing entity
                // or a null error list counts as no violation. Computed on each read; no change is
                // raised here when CrewErrors changes.
                return Entity != null && Entity.CrewErrors != null && Entity.CrewErrors.Any();
            }
        }
        private bool _isRowEnable;
        public bool IsRowEnable
        {
            get { return _isRowEnable; }
            // IsRowEnable and IsCheckBoxEnable are stored flags; nothing here derives them from
            // CanEditCrewHours or Status.
            set { Set(() => IsRowEnable, ref _isRowEnable, value); }
        }

        private bool _isWarning;
        public bool IsWarning
        {
            get { return _isWarning; }
            set { Set(() => IsWarning, ref _isWarning, value); }
        }

        private bool _isCheckBoxEnable;
        public bool IsCheckBoxEnable
        {
            get { return _isCheckBoxEnable; }
            set { Set(() => IsCheckBoxEnable, ref _isCheckBoxEnable, value); }
        }
        private int _crewErrorsCount;
        public int CrewErrorsCount
        {
            get { return _crewErrorsCount; }
            // A separately stored number; nothing here keeps it equal to the size of
            // Entity.CrewErrors.
            set { Set(() => CrewErrorsCount, ref _crewErrorsCount, value); }
        }

        public bool IsWeekError
        {
            get
            {
                // Narrower than IsViolation: only errors flagged IsWeekError count. So IsWeekError
                // implies IsViolation, but not the reverse.
                return Entity != null && Entity.CrewErrors != null && Entity.CrewErrors.Where(x => x.IsWeekError).Any();
            }
        }

        private string _firstName;
        public string FirstName
        {
            get { return _firstName; }
            set { Set(() => FirstName, ref _firstName, value); }
        }

        private string _surname;
        public string Surname
        {
            get { return _surname; }
            set { Set(() => Surname, ref _surname, value); }
        }
        /// <summary>
        /// Hour00 covers HourCount1 and HourCount2; each later hour covers the next two slots, so
        /// Hour23 covers HourCount47 and HourCount48.
        /// </summary>
        private CrewHourStateViewModel _hour00;
        public CrewHourStateViewModel Hour00
        {
            get { return _hour00; }
            set { Set(() => Hour00, ref _hour00, value); }
        }
        private CrewHourStateViewModel _hour01;
        public CrewHourStateViewModel Hour01
        {
            get { return _hour01; }
            set { Set(() => Hour01, ref _hour01, value); }
        }
        private CrewHourStateViewModel _hour02;
        public CrewHourStateViewModel Hour02
        {
            get { return _hour02; }
            set { Set(() => Hour02, ref _hour02, value); }
        }
        private CrewHourStateViewModel _hour03;
        public CrewHourStateViewModel Hour03
        {
            get { return _hour03; }
            set { Set(() => Hour03, ref _hour03, value); }
        }
        private CrewHourStateViewModel _hour04;
        public CrewHourStateViewModel Hour04
        {
            get { return _hour04; }
            set { Set(() => Hour04, ref _hour04, value); }
        }
        private CrewHourStateViewModel _hour05;
        public CrewHourStateViewModel Hour05
        {
            get { return _hour05; }
            set { Set(() => Hour05, ref _hour05, value); }
        }
        private CrewHourStateViewModel _hour06;
        public CrewHourStateViewModel Hour06
        {
            get { return _hour06; }
            set { Set(() => Hour06, ref _hour06, value); }
        }
        private CrewHourStateViewModel _hour07;
        public CrewHourStateViewModel Hour07
        {
            get { return _hour07; }
            set { Set(() => Hour07, ref _hour07, value); }
        }
        private CrewHourStateViewModel _hour08;
        public CrewHourStateViewModel Hour08
        {
            get { return _hour08; }
            set { Set(() => Hour08, ref _hour08, value); }
        }
        private CrewHourStateViewModel _hour09;
        public CrewHourStateViewModel Hour09
        {
            get { return _hour09; }
            set { Set(() => Hour09, ref _hour09, value); }
        }
        private CrewHourStateViewModel _hour10;

        public CrewHourStateViewModel Hour10
        {
            get { return _hour10; }
            set { Set(() => Hour10, ref _hour10, value); }
        }

        private CrewHourStateViewModel _hour11;
        public CrewHourStateViewModel Hour11
        {
            get { return _hour11; }
            set { Set(() => Hour11, ref _hour11, value); }
        }
        private CrewHourStateViewModel _hour12;
        public CrewHourStateViewModel Hour12
        {
            get { return _hour12; }
            set { Set(() => Hour12, ref _hour12, value); }
        }
        private CrewHourStateViewModel _hour13;
        public CrewHourStateViewModel Hour13
        {
            get { return _hour13; }
            set { Set(() => Hour13, ref _hour13, value); }
        }
        private CrewHourStateViewModel _hour14;
        public CrewHourStateViewModel Hour14
        {
            get { return _hour14; }
            set { Set(() => Hour14, ref _hour14, value); }
        }
        private CrewHourStateViewModel _hour15;
        public CrewHourStateViewModel Hour15
        {
            get { return _hour15; }
            set { Set(() => Hour15, ref _hour15, value); }
        }
        private CrewHourStateViewModel _hour16;
        public CrewHourStateViewModel Hour16
        {
            get { return _hour16; }
            set { Set(() => Hour16, ref _hour16, value); }
        }
        private CrewHourStateViewModel _hour17;
        public CrewHourStateViewModel Hour17
        {
            get { return _hour17; }
            set { Set(() => Hour17, ref _hour17, value); }
        }
        private CrewHourStateViewModel _hour18;
        public CrewHourStateViewModel Hour18
        {
            get { return _hour18; }
            set { Set(() => Hour18, ref _hour18, value); }
        }
        private CrewHourStateViewModel _hour19;
        public CrewHourStateViewModel Hour19
        {
            get { return _hour19; }
            set { Set(() => Hour19, ref _hour19, value); }
        }
        private CrewHourStateViewModel _hour20;
        public CrewHourStateViewModel Hour20
        {
            get { return _hour20; }
            set { Set(() => Hour20, ref _hour20, value); }
        }
        private CrewHourStateViewModel _hour21;
        public CrewHourStateViewModel Hour21
        {
            get { return _hour21; }
            set { Set(() => Hour21, ref _hour21, value); }
        }
        private CrewHourStateViewModel _hour22;
        public CrewHourStateViewModel Hour22
        {
            get { return _hour22; }
            set { Set(() => Hour22, ref _hour22, value); }
        }
        private CrewHourStateViewModel _hour23;
        public CrewHourStateViewModel Hour23
        {
            get { return _hour23; }
            set { Set(() => Hour23, ref _hour23, value); }
        }
        /// <summary>
        /// Totals are in hours, start at 0 and are moved only in steps of 0.5 and 1.0 by
        /// OnHourStatusChange. Setting one from outside changes the base that later deltas are
        /// applied to, and nothing corrects it afterwards.
        /// </summary>
        private double _totalNormalHours;
        public double TotalNormalHours
        {
            get { return _totalNormalHours; }
            set { Set(() => TotalNormalHours, ref _totalNormalHours, value); }
        }
        private double _totalOverTimeHours;
        public double TotalOverTimeHours
        {
            get { return _totalOverTimeHours; }
            set { Set(() => TotalOverTimeHours, ref _totalOverTimeHours, value); }
        }
        private double _totalDrillHours;
        public double TotalDrillHours
        {
            get { return _totalDrillHours; }
            set { Set(() => TotalDrillHours, ref _totalDrillHours, value); }
        }
        private double _totalMedicalHours;
        public double TotalMedicalHours
        {
            get { return _totalMedicalHours; }
            set { Set(() => TotalMedicalHours, ref _totalMedicalHours, value); }
        }
        /// <summary>
        /// Excludes medical time; see OnHourStatusChange.
        /// </summary>
        private double _totalHours;
        public double TotalHours
        {
            get { return _totalHours; }
            set { Set(() => TotalHours, ref _totalHours, value); }

        }
        private double _totalRestHours;
        public double TotalRestHours
        {
            // Always 24 minus TotalHours after an hour change, so it includes medical time. It is
            // not counted from rest cells.
            get { return _totalRestHours; }
            set { Set(() => TotalRestHours, ref _totalRestHours, value); }

        }
        private KPI _workAndRestStatusColour;
        public KPI WorkAndRestStatusColour
        {
            get { return _workAndRestStatusColour; }
            set { Set(() => WorkAndRestStatusColour, ref _workAndRestStatusColour, value); }
        }

        private string _workAndRestStatusShortCode;
        public string WorkAndRestStatusShortCode
        {
            get { return _workAndRestStatusShortCode; }
            set { Set(() => WorkAndRestStatusShortCode, ref _workAndRestStatusShortCode, value); }
        }

        private string _workAndRestStatusDescription;
        public string WorkAndRestStatusDescription
        {
            get { return _workAndRestStatusDescription; }
            set { Set(() => WorkAndRestStatusDescription, ref _workAndRestStatusDescription, value); }
        }
        /// <summary>
        /// Chains to the three-argument constructor, so the hour cells already exist when this body
        /// runs. The date is written straight to the entity, bypassing the TransactionDate setter,
        /// so it neither marks the record dirty nor raises PropertyChanged. With a null entity the
        /// date is dropped.
        /// </summary>
        public CrewMonthHistoryResponseViewModel(CrewMonthHistoryResponse entity, INavigationContext context, DateTime date, Action onIsWorkAndRestRecordUpdated, bool isStartMarkingDirty)
           : this(entity, context, isStartMarkingDirty)
        {
            if (Entity != null)
                Entity.TransactionDate = date;
            // Assigned last. Until this line the callback field is null and every invocation of it
            // is skipped.
            _onIsWorkAndRestRecordUpdated = onIsWorkAndRestRecordUpdated;
        }

        public CrewMonthHistoryResponseViewModel(CrewMonthHistoryResponse entity, INavigationContext context, Action onIsWorkAndRestRecordUpdated, bool isStartMarkingDirty)
            : this(entity, context, isStartMarkingDirty)
        {
            // Same as the constructor above, without setting the date.
            _onIsWorkAndRestRecordUpdated = onIsWorkAndRestRecordUpdated;
        }

        /// <summary>
        /// Creates one cell per hour, each reporting its changes to OnHourStatusChange. This runs
        /// from the constructors through OnInitialised, before any owner callback is assigned. Any
        /// hour change reported while a constructor is still running therefore moves the totals but
        /// notifies no one.
        /// </summary>
        private void InitialiseHours()
        {
            Hour00 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour01 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour02 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour03 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour04 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour05 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour06 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour07 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour08 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour09 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour10 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour11 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour12 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour13 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour14 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour15 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour16 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour17 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour18 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour19 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour20 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour21 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour22 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour23 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
        }

        /// <summary>
        /// Maps an hour column "00" to "23" onto its two half-hour slots: hour h goes to
        /// HourCount(2h+1) and HourCount(2h+2). Example: "13" writes HourCount27 and HourCount28.
        /// The column must be exactly two digits. "7" or any other string matches no case and
        /// leaves every slot unchanged, while OnHourStatusChange still changes the totals. Each
        /// write goes through the property setter, so it marks the record dirty only when the code
        /// differs.
        /// </summary>
        private void UpdateHours(string currentColumn, byte firstHalf, byte secondHalf)
        {
            switch (currentColumn)
            {
                case "00":
                    {
                        HourCount1 = firstHalf;
                        HourCount2 = secondHalf;
                    }
                    break;
                case "01":
                    {
                        HourCount3 = firstHalf;
                        HourCount4 = secondHalf;
                    }
                    break;
                case "02":
                    {
                        HourCount5 = firstHalf;
                        HourCount6 = secondHalf;
                    }
                    break;
                case "03":
                    {
                        HourCount7 = firstHalf;
                        HourCount8 = secondHalf;
                    }
                    break;
                case "04":
                    {
                        HourCount9 = firstHalf;
                        HourCount10 = secondHalf;
                    }
                    break;
                case "05":
                    {
                        HourCount11 = firstHalf;
                        HourCount12 = secondHalf;
                    }
                    break;
                case "06":
                    {
                        HourCount13 = firstHalf;
                        HourCount14 = secondHalf;
                    }
                    break;
                case "07":
                    {
                        HourCount15 = firstHalf;
                        HourCount16 = secondHalf;
                    }
                    break;
                case "08":
                    {
                        HourCount17 = firstHalf;
                        HourCount18 = secondHalf;
                    }
                    break;
                case "09":
                    {
                        HourCount19 = firstHalf;
                        HourCount20 = secondHalf;
                    }
                    break;
                case "10":
                    {
                        HourCount21 = firstHalf;
                        HourCount22 = secondHalf;
                    }
                    break;
                case "11":
                    {
                        HourCount23 = firstHalf;
                        HourCount24 = secondHalf;
                    }
                    break;
                case "12":
                    {
                        HourCount25 = firstHalf;
                        HourCount26 = secondHalf;
                    }
                    break;
                case "13":
                    {
                        HourCount27 = firstHalf;
                        HourCount28 = secondHalf;
                    }
                    break;
                case "14":
                    {
                        HourCount29 = firstHalf;
                        HourCount30 = secondHalf;
                    }
                    break;
                case "15":
                    {
                        HourCount31 = firstHalf;
                        HourCount32 = secondHalf;
                    }
                    break;
                case "16":
                    {
                        HourCount33 = firstHalf;
                        HourCount34 = secondHalf;
                    }
                    break;
                case "17":
                    {
                        HourCount35 = firstHalf;
                        HourCount36 = secondHalf;
                    }
                    break;
                case "18":
                    {
                        HourCount37 = firstHalf;
                        HourCount38 = secondHalf;
                    }
                    break;
                case "19":
                    {
                        HourCount39 = firstHalf;
                        HourCount40 = secondHalf;
                    }
                    break;
                case "20":
                    {
                        HourCount41 = firstHalf;
                        HourCount42 = secondHalf;
                    }
                    break;
                case "21":
                    {
                        HourCount43 = firstHalf;
                        HourCount44 = secondHalf;
                    }
                    break;
                case "22":
                    {
                        HourCount45 = firstHalf;
                        HourCount46 = secondHalf;
                    }
                    break;
                // The last hour fills slots 47 and 48, so the 24 columns cover exactly the 48
                // slots with no gap or overlap.
                case "23":
                    {
                        HourCount47 = firstHalf;
                        HourCount48 = secondHalf;
                    }
                    break;
            }
        }
        /// <summary>
        /// Keeps the running totals in step with one hour cell. The old state's share is taken off
        /// first, then the new state's share is added and the hour's two half-hour slots are
        /// rewritten. The totals change only by these deltas and are never rebuilt from the
        /// HourCount fields. So each change of a cell must reach this method exactly once, and the
        /// totals must already agree with the cells before the first call. Example: an hour going
        /// from NormalHour to OvertimeFirstHalfAndNormalSecondHalf takes 1.0 off normal, then adds
        /// 0.5 to overtime and 0.5 to normal. That leaves normal down 0.5 and overtime up 0.5.
        /// </summary>
        private void OnHourStatusChange(WorkAndRestHourState previousState, WorkAndRestHourState currentState, string currentColumn)
        {
            // Every ErrorTemplate state counts exactly like its plain twin; the totals do not
            // depend on the template. A state listed in neither switch adds and removes nothing.
            switch (previousState)
            {
                // Rest adds nothing to any total, so there is nothing to take off.
                case WorkAndRestHourState.RestHour:
                    {

                    }
                    break;
                case WorkAndRestHourState.NormalSecondHalf:
                case WorkAndRestHourState.NormalFirstHalf:
                case WorkAndRestHourState.NormalSecondHalfErrorTemplate:
                case WorkAndRestHourState.NormalFirstHalfErrorTemplate:
                    {
                        // A single half-hour of one kind counts 0.5, whichever half it sits in.
                        TotalNormalHours -= 0.5;
                    }
                    break;
                case WorkAndRestHourState.OvertimeSecondHalf:
                case WorkAndRestHourState.OvertimeFirstHalf:
                case WorkAndRestHourState.OvertimeSecondHalfErrorTemplate:
                case WorkAndRestHourState.OvertimeFirstHalfErrorTemplate:
                    {
                        TotalOverTimeHours -= 0.5;
                    }
                    break;
                case WorkAndRestHourState.DrillFirstHalf:
                case WorkAndRestHourState.DrillSecondHalf:
                case WorkAndRestHourState.DrillFirstHalfErrorTemplate:
                case WorkAndRestHourState.DrillSecondHalfErrorTemplate:
                    {
                        TotalDrillHours -= 0.5;
                    }
                    break;
                // A whole hour of one kind counts 1.0 against that kind only.
                case WorkAndRestHourState.NormalHour:
                case WorkAndRestHourState.NormalHourErrorTemplate:
                    {
                        TotalNormalHours -= 1.0;
                    }
                    break;
                // A mixed hour takes 0.5 off each of its two kinds, whichever kind is in which
                // half.
                case WorkAndRestHourState.NormalFirstHourAndOvertimeSecondHalf:
                case WorkAndRestHourState.OvertimeFirstHalfAndNormalSecondHalf:
                case WorkAndRestHourState.NormalFirstHourAndOvertimeSecondHalfErrorTemplate:
                case WorkAndRestHourState.OvertimeFirstHalfAndNormalSecondHalfErrorTemplate:
                    {
                        TotalNormalHours -= 0.5;
                        TotalOverTimeHours -= 0.5;
                    }
                    break;
                case WorkAndRestHourState.DrillFirstHalfAndNormalSecondHalf:
                case WorkAndRestHourState.NormalFirstHalfAndDrillSecondHalf:
                case WorkAndRestHourState.DrillFirstHalfAndNormalSecondHalfErrorTemplate:
                case WorkAndRestHourState.NormalFirstHalfAndDrillSecondHalfErrorTemplate:
                    {
                        TotalNormalHours -= 0.5;
                        TotalDrillHours -= 0.5;
                    }
                    break;
                case WorkAndRestHourState.DrillFirstHalfAndOvertimeSecondHalf:
                case WorkAndRestHourState.OvertimeFirstHalfAndDrillSecondHalf:
                case WorkAndRestHourState.DrillFirstHalfAndOvertimeSecondHalfErrorTemplate:
                case WorkAndRestHourState.OvertimeFirstHalfAndDrillSecondHalfErrorTemplate:
                    {
                        TotalOverTimeHours -= 0.5;
                        TotalDrillHours -= 0.5;
                    }
                    break;
                case WorkAndRestHourState.OvertimeHour:
                case WorkAndRestHourState.OvertimeHourErrorTemplate:
                    {
                        TotalOverTimeHours -= 1.0;
                    }
                    break;
                case WorkAndRestHourState.DrillHour:
                case WorkAndRestHourState.DrillHourErrorTemplate:
                    {
                        TotalDrillHours -= 1.0;
                    }
                    break;
                // Medical is taken off its own total here, but TotalHours below leaves medical
                // out.
                case WorkAndRestHourState.MedicalHour:
                case WorkAndRestHourState.MedicalHourErrorTemplate:
                    {
                        TotalMedicalHours -= 1.0;
                    }
                    break;
                case WorkAndRestHourState.MedicalFirstHalf:
                case WorkAndRestHourState.MedicalSecondHalf:
                case WorkAndRestHourState.MedicalFirstHalfErrorTemplate:
                case WorkAndRestHourState.MedicalSecondHalfErrorTemplate:
                    {
                        TotalMedicalHours -= 0.5;
                    }
                    break;
                // Mixed hours with medical take 0.5 off medical and 0.5 off the other kind.
                case WorkAndRestHourState.MedicalFirstHalfAndNormalSecondHalf:
                case WorkAndRestHourState.NormalFirstHalfAndMedicalSecondHalf:
                case WorkAndRestHourState.MedicalFirstHalfAndNormalSecondHalfErrorTemplate:
                case WorkAndRestHourState.NormalFirstHalfAndMedicalSecondHalfErrorTemplate:
                    {
                        TotalMedicalHours -= 0.5;
                        TotalNormalHours -= 0.5;
                    }
                    break;
                case WorkAndRestHourState.MedicalFirstHalfAndDrillSecondHalf:
                case WorkAndRestHourState.DrillFirstHalfAndMedicalSecondHalf:
                case WorkAndRestHourState.MedicalFirstHalfAndDrillSecondHalfErrorTemplate:
                case WorkAndRestHourState.DrillFirstHalfAndMedicalSecondHalfErrorTemplate:
                    {
                        TotalMedicalHours -= 0.5;
                        TotalDrillHours -= 0.5;
                    }
                    break;
                case WorkAndRestHourState.MedicalFirstHalfAndOvertimeSecondHalf:
                case WorkAndRestHourState.OvertimeFirstHalfAndMedicalSecondHalf:
                case WorkAndRestHourState.MedicalFirstHalfAndOvertimeSecondHalfErrorTemplate:
                case WorkAndRestHourState.OvertimeFirstHalfAndMedicalSecondHalfErrorTemplate:
                    {
                        TotalMedicalHours -= 0.5;
                        TotalOverTimeHours -= 0.5;
                    }
                    break;
            }
            // Second phase. Previous and current state may be the same; the totals then come out
            // unchanged, and the slots are rewritten with the same codes, which does not mark the
            // record dirty. The pair passed to UpdateHours is first half, then second half. It
            // uses 0 rest, 1 normal, 2 overtime, 3 drill and 4 medical, and these codes are what
            // the entity stores.
            switch (currentState)
            {
                // Rest changes no total but still writes 0,0, so the entity's two slots for this
                // hour are cleared.
                case WorkAndRestHourState.RestHour:
                    {
                        UpdateHours(currentColumn, 0, 0);
                    }
                    break;
                // Second-half-only states write 0 in the first half and the kind's code in the
                // second.
                case WorkAndRestHourState.NormalSecondHalf:
                case WorkAndRestHourState.NormalSecondHalfErrorTemplate:
                    {
                        TotalNormalHours += 0.5;
                        UpdateHours(currentColumn, 0, 1);
                    }
                    break;
                case WorkAndRestHourState.OvertimeSecondHalf:
                case WorkAndRestHourState.OvertimeSecondHalfErrorTemplate:
                    {
                        TotalOverTimeHours += 0.5;
                        UpdateHours(currentColumn, 0, 2);
                    }
                    break;
                case WorkAndRestHourState.DrillSecondHalf:
                case WorkAndRestHourState.DrillSecondHalfErrorTemplate:
                    {
                        TotalDrillHours += 0.5;
                        UpdateHours(currentColumn, 0, 3);
                    }
                    break;
                // First-half-only states write the kind's code first and 0 second.
                case WorkAndRestHourState.NormalFirstHalf:
                case WorkAndRestHourState.NormalFirstHalfErrorTemplate:
                    {
                        TotalNormalHours += 0.5;
                        UpdateHours(currentColumn, 1, 0);
                    }
                    break;
                case WorkAndRestHourState.NormalHour:
                case WorkAndRestHourState.NormalHourErrorTemplate:
                    {
                        UpdateHours(currentColumn, 1, 1);
                        TotalNormalHours += 1.0;

                    }
                    break;
                // This state counts 0.5 normal and 0.5 overtime and writes 1,2, matching
                // NormalFirstHourAndOvertimeSecondHalf in the first switch.
                case WorkAndRestHourState.NormalFirstHourAndOvertimeSecondHalf:
                case WorkAndRestHourState.NormalFirstHourAndOvertimeSecondHalfErrorTemplate:
                    {
                        TotalNormalHours += 0.5;
                        TotalOverTimeHours += 0.5;
                        UpdateHours(currentColumn, 1, 2);
                    }
                    break;
                case WorkAndRestHourState.NormalFirstHalfAndDrillSecondHalf:
                case WorkAndRestHourState.NormalFirstHalfAndDrillSecondHalfErrorTemplate:
                    {
                        TotalNormalHours += 0.5;
                        TotalDrillHours += 0.5;
                        UpdateHours(currentColumn, 1, 3);
                    }
                    break;
                case WorkAndRestHourState.OvertimeFirstHalf:
                case WorkAndRestHourState.OvertimeFirstHalfErrorTemplate:
                    {
                        TotalOverTimeHours += 0.5;
                        UpdateHours(currentColumn, 2, 0);
                    }
                    break;
                case WorkAndRestHourState.OvertimeFirstHalfAndNormalSecondHalf:
                case WorkAndRestHourState.OvertimeFirstHalfAndNormalSecondHalfErrorTemplate:
                    {
                        TotalOverTimeHours += 0.5;
                        TotalNormalHours += 0.5;
                        UpdateHours(currentColumn, 2, 1);
                    }
                    break;
                case WorkAndRestHourState.OvertimeHour:
                case WorkAndRestHourState.OvertimeHourErrorTemplate:
                    {
                        TotalOverTimeHours += 1.0;
                        UpdateHours(currentColumn, 2, 2);
                    }
                    break;
                case WorkAndRestHourState.OvertimeFirstHalfAndDrillSecondHalf:
                case WorkAndRestHourState.OvertimeFirstHalfAndDrillSecondHalfErrorTemplate:
                    {
                        TotalOverTimeHours += 0.5;
                        TotalDrillHours += 0.5;
                        UpdateHours(currentColumn, 2, 3);
                    }
                    break;
                case WorkAndRestHourState.DrillFirstHalf:
                case WorkAndRestHourState.DrillFirstHalfErrorTemplate:
                    {
                        TotalDrillHours += 0.5;
                        UpdateHours(currentColumn, 3, 0);
                    }
                    break;
                case WorkAndRestHourState.DrillFirstHalfAndNormalSecondHalf:
                case WorkAndRestHourState.DrillFirstHalfAndNormalSecondHalfErrorTemplate:
                    {
                        TotalDrillHours += 0.5;
                        TotalNormalHours += 0.5;
                        UpdateHours(currentColumn, 3, 1);
                    }
                    break;
                case WorkAndRestHourState.DrillFirstHalfAndOvertimeSecondHalf:
                case WorkAndRestHourState.DrillFirstHalfAndOvertimeSecondHalfErrorTemplate:
                    {
                        TotalDrillHours += 0.5;
                        TotalOverTimeHours += 0.5;
                        UpdateHours(currentColumn, 3, 2);
                    }
                    break;
                case WorkAndRestHourState.DrillHour:
                case WorkAndRestHourState.DrillHourErrorTemplate:
                    {
                        TotalDrillHours += 1.0;
                        UpdateHours(currentColumn, 3, 3);
                    }
                    break;
                // A whole medical hour writes 4,4 and adds 1.0 to TotalMedicalHours only.
                case WorkAndRestHourState.MedicalHour:
                case WorkAndRestHourState.MedicalHourErrorTemplate:
                    {
                        TotalMedicalHours += 1.0;
                        UpdateHours(currentColumn, 4, 4);
                    }
                    break;
                case WorkAndRestHourState.MedicalFirstHalf:
                case WorkAndRestHourState.MedicalFirstHalfErrorTemplate:
                    {
                        TotalMedicalHours += 0.5;
                        UpdateHours(currentColumn, 4, 0);
                    }
                    break;
                case WorkAndRestHourState.MedicalSecondHalf:
                case WorkAndRestHourState.MedicalSecondHalfErrorTemplate:
                    {
                        TotalMedicalHours += 0.5;
                        UpdateHours(currentColumn, 0, 4);
                    }
                    break;
                case WorkAndRestHourState.MedicalFirstHalfAndNormalSecondHalf:
                case WorkAndRestHourState.MedicalFirstHalfAndNormalSecondHalfErrorTemplate:
                    {
                        TotalMedicalHours += 0.5;
                        TotalNormalHours += 0.5;
                        UpdateHours(currentColumn, 4, 1);
                    }
                    break;
                // Same totals as MedicalFirstHalfAndNormalSecondHalf; only the slot order differs,
                // 1,4 instead of 4,1.
                case WorkAndRestHourState.NormalFirstHalfAndMedicalSecondHalf:
                case WorkAndRestHourState.NormalFirstHalfAndMedicalSecondHalfErrorTemplate:
                    {
                        TotalMedicalHours += 0.5;
                        TotalNormalHours += 0.5;
                        UpdateHours(currentColumn, 1, 4);
                    }
                    break;
                case WorkAndRestHourState.MedicalFirstHalfAndDrillSecondHalf:
                case WorkAndRestHourState.MedicalFirstHalfAndDrillSecondHalfErrorTemplate:
                    {
                        TotalMedicalHours += 0.5;
                        TotalDrillHours += 0.5;
                        UpdateHours(currentColumn, 4, 3);
                    }
                    break;
                case WorkAndRestHourState.DrillFirstHalfAndMedicalSecondHalf:
                case WorkAndRestHourState.DrillFirstHalfAndMedicalSecondHalfErrorTemplate:
                    {
                        TotalMedicalHours += 0.5;
                        TotalDrillHours += 0.5;
                        UpdateHours(currentColumn, 3, 4);
                    }
                    break;
                case WorkAndRestHourState.MedicalFirstHalfAndOvertimeSecondHalf:
                case WorkAndRestHourState.MedicalFirstHalfAndOvertimeSecondHalfErrorTemplate:
                    {
                        TotalMedicalHours += 0.5;
                        TotalOverTimeHours += 0.5;
                        UpdateHours(currentColumn, 4, 2);
                    }
                    break;
                case WorkAndRestHourState.OvertimeFirstHalfAndMedicalSecondHalf:
                case WorkAndRestHourState.OvertimeFirstHalfAndMedicalSecondHalfErrorTemplate:
                    {
                        TotalMedicalHours += 0.5;
                        TotalOverTimeHours += 0.5;
                        UpdateHours(currentColumn, 2, 4);
                    }
                    break;
            }

            // TotalHours is normal plus overtime plus drill only. Medical time is adjusted above
            // but not added here, so it ends up inside TotalRestHours. Example: 8 normal, 2
            // overtime, 1 drill and 1.5 medical give TotalHours 11 and TotalRestHours 13.
            TotalHours = TotalNormalHours + TotalOverTimeHours + TotalDrillHours;
            // Rest is the remainder of a 24-hour day, not a count of rest cells. Every total moves
            // in steps of 0.5 or 1.0, which a double holds exactly, so repeated additions and
            // subtractions build up no rounding error.
            TotalRestHours = 24 - TotalHours;
            // The owner is told only after both the totals and the slots are updated, so it sees
            // them agree. The callback is null when no constructor supplied one, and again after
            // Cleanup.
            _onIsWorkAndRestRecordUpdated?.Invoke();
        }

        /// <summary>
        /// Invoked after every hour change and every IsChecked set. Null until one of the
        /// constructors that take it runs, and null again after Cleanup.
        /// </summary>
        private Action _onIsWorkAndRestRecordUpdated;
        /// <summary>
        /// Releases the comments, the owner callback and all 24 hour cells, then the base. The
        /// callback is dropped before the cells are cleaned up, so any hour change raised during
        /// their cleanup still moves the totals but no longer reaches the owner. Backing fields are
        /// cleared directly, so no PropertyChanged is raised for Comments or Hour00 to Hour23. A
        /// second call finds these fields null and skips them.
        /// </summary>
        public override void Cleanup()
        {
            if (_comments != null)
            {
                // Empties the list object that was handed to Comments, which is the caller's own
                // list, before dropping the reference.
                _comments.Clear();
                _comments = null;
            }
            if (_onIsWorkAndRestRecordUpdated != null)
            {
                _onIsWorkAndRestRecordUpdated = null;
            }
            if (_hour00 != null)
            {
                // Each cell is cleaned before its field is nulled, so its cleanup runs once
                // through this path.
                _hour00.Cleanup();
                _hour00 = null;
            }
            if (_hour01 != null)
            {
                _hour01.Cleanup();
                _hour01 = null;
            }
            if (_hour02 != null)
            {
                _hour02.Cleanup();
                _hour02 = null;
            }
            if (_hour03 != null)
            {
                _hour03.Cleanup();
                _hour03 = null;
            }
            if (_hour04 != null)
            {
                _hour04.Cleanup();
                _hour04 = null;
            }
            if (_hour05 != null)
            {
                _hour05.Cleanup();
                _hour05 = null;
            }
            if (_hour06 != null)
            {
                _hour06.Cleanup();
                _hour06 = null;
            }
            if (_hour07 != null)
            {
                _hour07.Cleanup();
                _hour07 = null;
            }
            if (_hour08 != null)
            {
                _hour08.Cleanup();
                _hour08 = null;
            }
            if (_hour09 != null)
            {
                _hour09.Cleanup();
                _hour09 = null;
            }
            if (_hour10 != null)
            {
                _hour10.Cleanup();
                _hour10 = null;
            }
            if (_hour11 != null)
            {
                _hour11.Cleanup();
                _hour11 = null;
            }
            if (_hour12 != null)
            {
                _hour12.Cleanup();
                _hour12 = null;
            }
            if (_hour13 != null)
            {
                _hour13.Cleanup();
                _hour13 = null;
            }
            if (_hour14 != null)
            {
                _hour14.Cleanup();
                _hour14 = null;
            }
            if (_hour15 != null)
            {
                _hour15.Cleanup();
                _hour15 = null;
            }
            if (_hour16 != null)
            {
                _hour16.Cleanup();
                _hour16 = null;
            }
            if (_hour17 != null)
            {
                _hour17.Cleanup();
                _hour17 = null;
            }
            if (_hour18 != null)
            {
                _hour18.Cleanup();
                _hour18 = null;
            }
            if (_hour19 != null)
            {
                _hour19.Cleanup();
                _hour19 = null;
            }
            if (_hour20 != null)
            {
                _hour20.Cleanup();
                _hour20 = null;
            }
            if (_hour21 != null)
            {
                _hour21.Cleanup();
                _hour21 = null;
            }
            if (_hour22 != null)
            {
                _hour22.Cleanup();
                _hour22 = null;
            }
            if (_hour23 != null)
            {
                _hour23.Cleanup();
                _hour23 = null;
            }
            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
    }


}
