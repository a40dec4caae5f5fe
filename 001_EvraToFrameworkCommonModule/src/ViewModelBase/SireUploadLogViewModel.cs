using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a SireUploadLog, but every member reads and writes through a SireImportLogLight cast.
    /// </summary>
    public partial class SireUploadLogViewModel : BaseEntityWrapper<SireUploadLog>
    {
        #region Property 

        public Nullable<System.DateTime> InspectionDate
        {
            get
            {
                // The cast throws InvalidCastException if the wrapped entity is not a
                // SireImportLogLight. A cast is used on every get and set.
                return Entity != null ? ((SireImportLogLight)Entity).InspectionDate : (Nullable<System.DateTime>)null;
            }
            set
            {
                if (Entity != null)
                {
                    // The cast is repeated in the comparison, so the dirty flag is set only after
                    // the entity has proven castable.
                    if (!object.Equals(((SireImportLogLight)Entity).InspectionDate, value))
                    {
                        ((SireImportLogLight)Entity).InspectionDate = value;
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
                // Reads through the same cast as InspectionDate. Null is returned only when no
                // entity is wrapped.
                return Entity != null ? ((SireImportLogLight)Entity).UpdatedOn : (Nullable<System.DateTime>)null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(((SireImportLogLight)Entity).UpdatedOn, value))
                    {
                        ((SireImportLogLight)Entity).UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedOn);				
                }
            }
        }        
                        
        #endregion
    }
}
