/*
 * Surfaces the nullable InspectionDate and UpdatedOn of a wrapped SireUploadLog entity for data
 * binding. Reads give null while no entity is attached, and writes are dropped. With an entity, a
 * setter stores the value, marks the wrapper dirty only on a real change, and always raises
 * PropertyChanged.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SireUploadLogViewModel : BaseEntityWrapper<SireUploadLog>
    {
        #region Property 

        public Nullable<System.DateTime> InspectionDate
        {
            get
            {
                return Entity != null ? Entity.InspectionDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed nullable comparison treats null against null as equal. Clearing an
                    // already-empty date therefore does not mark the wrapper dirty.
                    if (!object.Equals(Entity.InspectionDate, value))
                    {
                        Entity.InspectionDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InspectionDate);				
                }
            }
        }        
                        

        public Nullable<System.DateTime> UpdatedOn
        {
            get
            {
                return Entity != null ? Entity.UpdatedOn : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The same change test as InspectionDate. Assigning the current UpdatedOn only
                    // re-notifies bindings.
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedOn);				
                }
            }
        }        
                        
        #endregion
    }
}
