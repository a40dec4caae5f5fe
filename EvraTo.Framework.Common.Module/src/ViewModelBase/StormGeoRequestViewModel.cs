/*
 * Wraps a StormGeoRequest entity and exposes its StartDate and EndDate as nullable, change-tracked
 * bindable properties. Each setter writes through only while an entity is attached. It calls
 * AddConditionalIsDirty for a real change and raises PropertyChanged in either case.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting.StormGeo;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class StormGeoRequestViewModel : BaseEntityWrapper<StormGeoRequest>
    {
        #region Property 

        public Nullable<System.DateTime> StartDate
        {
            get
            {
                return Entity != null ? Entity.StartDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Setting null over null, or an identical date, is not a change, so dirty
                    // tracking is untouched.
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StartDate);				
                }
            }
        }        
                        

        /// <summary>
        /// No ordering between StartDate and EndDate is enforced in this class. Each date is stored
        /// as given.
        /// </summary>
        public Nullable<System.DateTime> EndDate
        {
            get
            {
                return Entity != null ? Entity.EndDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EndDate);				
                }
            }
        }        
                        
        #endregion
    }
}
