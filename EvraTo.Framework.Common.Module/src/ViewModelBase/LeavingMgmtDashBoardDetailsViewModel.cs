/*
 * Wraps a LeavingMgmtDashBoardDetails entity as bindable properties for a dashboard row, and adds
 * one read-only level derived from the management end date. Each stored property reads and writes
 * the Entity held by BaseEntityWrapper. A setter takes effect only while an Entity is present. It
 * marks the wrapper dirty only when the value really changes, and raises change notification on
 * every accepted set. ActualDateLevel is recomputed on every read from ManagementEndDate and the
 * local clock and stores nothing.
 */
using System;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using System.Linq.Expressions;
using Unity;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The only logic beyond pass-through is ActualDateLevel. Every other member maps one-to-one
    /// onto a field of the wrapped entity.
    /// </summary>
    public class LeavingMgmtDashBoardDetailsViewModel : BaseEntityWrapper<LeavingMgmtDashBoardDetails>
    { 
        
        /// <summary>
        /// This getter and setter pattern repeats for every stored property in this class, so
        /// changes to null handling, equality or notification belong in all of them.
        /// </summary>
        public string ResponsibleOffice
        {
          // With no Entity the getter yields null rather than throwing, so a row can bind before
          // its data arrives.
          get { return Entity != null ? Entity.ResponsibleOffice : default(string); }
          set
          {
            // Without an Entity the assignment is discarded with no dirty flag and no
            // notification.
            if (Entity != null)
            {
                // String comparison is by value. Null and an empty string count as different, so
                // swapping one for the other marks the row dirty.
                if (!object.Equals(Entity.ResponsibleOffice, value))
                {
                    Entity.ResponsibleOffice = value;
                    AddConditionalIsDirty();
                }
                // Raised even when nothing changed, which refreshes bound views on every accepted
                // set.
                RaisePropertyChanged(() => this.ResponsibleOffice);
            }
          }
        }
      
        
        public string FleetName
        {
          get { return Entity != null ? Entity.FleetName : default(string); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.FleetName, value))
                {
                    Entity.FleetName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.FleetName);
            }
          }
        }
      
        
        public string CoyId
        {
          get { return Entity != null ? Entity.CoyId : default(string); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.CoyId, value))
                {
                    Entity.CoyId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.CoyId);
            }
          }
        }
      
        
        public string VesselName
        {
          get { return Entity != null ? Entity.VesselName : default(string); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.VesselName, value))
                {
                    Entity.VesselName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.VesselName);
            }
          }
        }
      
        
        public string CmpId
        {
          get { return Entity != null ? Entity.CmpId : default(string); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.CmpId, value))
                {
                    Entity.CmpId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.CmpId);
            }
          }
        }
      
        
        public string WelnerenId
        {
          get { return Entity != null ? Entity.WelnerenId : default(string); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.WelnerenId, value))
                {
                    Entity.WelnerenId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.WelnerenId);
            }
          }
        }
      
        
        /// <summary>
        /// Nullable, so a missing estimate reads as null both when there is no Entity and when the
        /// entity has no date.
        /// </summary>
        public DateTime? EstManagementEndDate
        {
          get { return Entity != null ? Entity.EstManagementEndDate : default(DateTime?); }
          set
          {
            if (Entity != null)
            {
                // A null date and any real date are unequal, so clearing or first setting the date
                // counts as a change.
                if (!object.Equals(Entity.EstManagementEndDate, value))
                {
                    Entity.EstManagementEndDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.EstManagementEndDate);
            }
          }
        }
      
        
        public DateTime? ManagementEndDate
        {
          // This value drives ActualDateLevel. Changing it through this setter raises notification
          // only for ManagementEndDate, not for the derived level.
          get { return Entity != null ? Entity.ManagementEndDate : default(DateTime?); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.ManagementEndDate, value))
                {
                    Entity.ManagementEndDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.ManagementEndDate);
            }
          }
        }
      
        
        public string CmpName
        {
          get { return Entity != null ? Entity.CmpName : default(string); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.CmpName, value))
                {
                    Entity.CmpName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.CmpName);
            }
          }
        }
      
        
        public int InvoiceComparatorCount
        {
          // With no Entity each count reads as 0, the same value a real empty count shows.
          get { return Entity != null ? Entity.InvoiceComparatorCount : default(int); }
          set
          {
            if (Entity != null)
            {
                // Counts are boxed and compared by value, so writing the same number again leaves
                // the row clean but still notifies.
                if (!object.Equals(Entity.InvoiceComparatorCount, value))
                {
                    Entity.InvoiceComparatorCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.InvoiceComparatorCount);
            }
          }
        }
      
        
        public int StatusDWCount
        {
          get { return Entity != null ? Entity.StatusDWCount : default(int); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.StatusDWCount, value))
                {
                    Entity.StatusDWCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.StatusDWCount);
            }
          }
        }
      
        
        public int StatusOXCount
        {
          get { return Entity != null ? Entity.StatusOXCount : default(int); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.StatusOXCount, value))
                {
                    Entity.StatusOXCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.StatusOXCount);
            }
          }
        }
      
        
        public int StatusPFCount
        {
          get { return Entity != null ? Entity.StatusPFCount : default(int); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.StatusPFCount, value))
                {
                    Entity.StatusPFCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.StatusPFCount);
            }
          }
        }
      
        
        public int OpenAccrualCount
        {
          get { return Entity != null ? Entity.OpenAccrualCount : default(int); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.OpenAccrualCount, value))
                {
                    Entity.OpenAccrualCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.OpenAccrualCount);
            }
          }
        }
      
        
        public int StatusSWCount
        {
          get { return Entity != null ? Entity.StatusSWCount : default(int); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.StatusSWCount, value))
                {
                    Entity.StatusSWCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.StatusSWCount);
            }
          }
        }
      
        
        public int TotalCount
        {
          // Stored independently: nothing in this class sums the per-status counts into it, so it
          // can differ from them if the entity carries different figures.
          get { return Entity != null ? Entity.TotalCount : default(int); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.TotalCount, value))
                {
                    Entity.TotalCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.TotalCount);
            }
          }
        }
      
        
        public string VesselId
        {
          get { return Entity != null ? Entity.VesselId : default(string); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.VesselId);
            }
          }
        }
      
        
        public string CoyCur
        {
          // Held as a plain string: no check here ties it to any list of currency codes.
          get { return Entity != null ? Entity.CoyCur : default(string); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.CoyCur, value))
                {
                    Entity.CoyCur = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.CoyCur);
            }
          }
        }
      
        
        public int NonPOCount
        {
          get { return Entity != null ? Entity.NonPOCount : default(int); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.NonPOCount, value))
                {
                    Entity.NonPOCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.NonPOCount);
            }
          }
        }
      
        
        public int RentedSparesCount
        {
          get { return Entity != null ? Entity.RentedSparesCount : default(int); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.RentedSparesCount, value))
                {
                    Entity.RentedSparesCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.RentedSparesCount);
            }
          }
        }
      
        
        public int OpenContractCount
        {
          get { return Entity != null ? Entity.OpenContractCount : default(int); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.OpenContractCount, value))
                {
                    Entity.OpenContractCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.OpenContractCount);
            }
          }
        }
      
        /// <summary>
        /// Grades the management end date against the current local time: 2 if the date has passed,
        /// 1 if it falls within the next month, and 0 otherwise, including when no date is set. It
        /// has no setter, and nothing in this class raises notification for it.
        /// </summary>
        public int ActualDateLevel
        {
           get
            {
                // ManagementEndDate is nullable, so the lifted comparison is false when it is null
                // (or when there is no Entity), and a missing date falls through both tests to 0.
                if (this.ManagementEndDate <  DateTime.Now)
                {
                    // Any moment before now counts, so a date earlier today already returns 2.
                    return 2;
                }
                else if (this.ManagementEndDate <= DateTime.Now.AddMonths(1))
                {
                    // The window runs from now to one calendar month ahead, inclusive. An end date
                    // 20 days ahead gives 1. One 40 days ahead fails this test and gives 0. The
                    // two reads of DateTime.Now are taken separately, so the boundary can move
                    // slightly between them.
                    return 1;
                }
                // Reached for a date more than a month away, or when there is no date at all.
                return 0;
            }
        }
      
    }
}
