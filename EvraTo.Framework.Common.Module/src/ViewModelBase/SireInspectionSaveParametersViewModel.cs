/*
 * Exposes the FromDate and ToDate bounds of a wrapped SireInspectionSaveParameters entity as
 * bindable, change-tracked properties. Both are non-nullable, so without an entity the getters
 * fall back to default(DateTime) and the setters discard the value.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SireInspectionSaveParametersViewModel : BaseEntityWrapper<SireInspectionSaveParameters>
    {
        #region Property 

        public System.DateTime FromDate
        {
            get
            {
                // default(DateTime) is DateTime.MinValue, so a bound control shows that value
                // rather than an empty field when no entity is attached.
                return Entity != null ? Entity.FromDate : default(System.DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind. A value that differs only
                    // in being UTC rather than Local is therefore treated as unchanged and is not
                    // written.
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FromDate);				
                }
            }
        }        
                        

        /// <summary>
        /// Nothing here checks ToDate against FromDate. Each bound is stored on its own.
        /// </summary>
        public System.DateTime ToDate
        {
            get
            {
                return Entity != null ? Entity.ToDate : default(System.DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ToDate);				
                }
            }
        }        
                        
        #endregion
    }
}
