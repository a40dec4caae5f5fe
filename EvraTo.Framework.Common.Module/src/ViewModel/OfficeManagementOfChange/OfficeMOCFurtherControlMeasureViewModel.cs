/*
 * Wraps an OfficeMOCFurtherControlMeasure entity so its fields can be bound, and each property
 * reads from and writes through to Entity. Setters share one sequence: a ref Changing hook may
 * rewrite the value, and only a value that differs from the stored one is written, followed by
 * AddConditionalIsDirty and the Changed hook. A notification is raised after every set made while
 * Entity exists. Two properties are DateTime, which changes what a missing Entity reads as and how
 * equality is judged.
 */
using EvraTo.Framework.Common.Model.Marine.OfficeMoc;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeManagementOfChange 
{
    public partial class OfficeMOCFurtherControlMeasureViewModel : BaseEntityWrapper<OfficeMOCFurtherControlMeasure>
    {
    

        /// <summary>
        /// Without an Entity the getter returns null and the setter discards the value, running
        /// neither hook nor notification.
        /// </summary>
        public string MfmId
        {
            get { return Entity?.MfmId; }
            
            set
            {
                if (Entity != null)
                {
                    // By-ref hook: whatever value it leaves is the one compared and stored.
                    OnMfmIdChanging(ref value);
                    if (!object.Equals(Entity.MfmId, value))
                    {
                        Entity.MfmId = value;
                        // Reached only for a real change, so repeated identical sets leave dirty
                        // state alone.
                        AddConditionalIsDirty();
                        OnMfmIdChanged();

                    }
                    // Raised even when nothing changed, so bindings re-read the value after a hook
                    // has coerced it back to the stored one.
                    RaisePropertyChanged(() => this.MfmId);
                }
            }
        }
        
        public string MohId
        {
            get { return Entity?.MohId; }
            
            set
            {
                if (Entity != null)
                {
                    OnMohIdChanging(ref value);
                    if (!object.Equals(Entity.MohId, value))
                    {
                        Entity.MohId = value;
                        AddConditionalIsDirty();
                        OnMohIdChanged();

                    }
                    RaisePropertyChanged(() => this.MohId);
                }
            }
        }
        
        public string RahId
        {
            get { return Entity?.RahId; }
            
            set
            {
                if (Entity != null)
                {
                    OnRahIdChanging(ref value);
                    if (!object.Equals(Entity.RahId, value))
                    {
                        Entity.RahId = value;
                        AddConditionalIsDirty();
                        OnRahIdChanged();

                    }
                    RaisePropertyChanged(() => this.RahId);
                }
            }
        }
        
        /// <summary>
        /// Same sequence as MfmId. The text is stored as given, with no format check on the number.
        /// </summary>
        public string AdditionalControlRARNumber
        {
            get { return Entity?.AdditionalControlRARNumber; }
            
            set
            {
                if (Entity != null)
                {
                    OnAdditionalControlRARNumberChanging(ref value);
                    if (!object.Equals(Entity.AdditionalControlRARNumber, value))
                    {
                        Entity.AdditionalControlRARNumber = value;
                        AddConditionalIsDirty();
                        OnAdditionalControlRARNumberChanged();

                    }
                    RaisePropertyChanged(() => this.AdditionalControlRARNumber);
                }
            }
        }
        
        public string FurtherRisk
        {
            get { return Entity?.FurtherRisk; }
            
            set
            {
                if (Entity != null)
                {
                    OnFurtherRiskChanging(ref value);
                    if (!object.Equals(Entity.FurtherRisk, value))
                    {
                        Entity.FurtherRisk = value;
                        AddConditionalIsDirty();
                        OnFurtherRiskChanged();

                    }
                    RaisePropertyChanged(() => this.FurtherRisk);
                }
            }
        }
        
        /// <summary>
        /// With no Entity this reads as default(DateTime), which is DateTime.MinValue, so callers
        /// get that minimum rather than null. The setter still ignores writes in that case.
        /// </summary>
        public DateTime ActionDate
        {
            get { return Entity?.ActionDate ?? default(DateTime); }
            
            set
            {
                if (Entity != null)
                {
                    OnActionDateChanging(ref value);
                    // DateTime equality compares ticks only and ignores Kind. A UTC and a local
                    // value with identical ticks therefore count as equal and are not written,
                    // while a value differing by a single tick is written and reaches
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.ActionDate, value))
                    {
                        Entity.ActionDate = value;
                        AddConditionalIsDirty();
                        OnActionDateChanged();

                    }
                    RaisePropertyChanged(() => this.ActionDate);
                }
            }
        }
        
        /// <summary>
        /// Same handling as ActionDate, and no ordering between the two dates is enforced here.
        /// </summary>
        public DateTime ReviewDate
        {
            get { return Entity?.ReviewDate ?? default(DateTime); }
            
            set
            {
                if (Entity != null)
                {
                    OnReviewDateChanging(ref value);
                    if (!object.Equals(Entity.ReviewDate, value))
                    {
                        Entity.ReviewDate = value;
                        AddConditionalIsDirty();
                        OnReviewDateChanged();

                    }
                    RaisePropertyChanged(() => this.ReviewDate);
                }
            }
        }
        
        public string UpdatedSite
        {
            get { return Entity?.UpdatedSite; }
            
            set
            {
                if (Entity != null)
                {
                    OnUpdatedSiteChanging(ref value);
                    if (!object.Equals(Entity.UpdatedSite, value))
                    {
                        Entity.UpdatedSite = value;
                        AddConditionalIsDirty();
                        OnUpdatedSiteChanged();

                    }
                    RaisePropertyChanged(() => this.UpdatedSite);
                }
            }
        }
        
        /// <summary>
        /// UpdatedBy is an ordinary settable property, so an assignment goes through the same dirty
        /// tracking as every other field.
        /// </summary>
        public string UpdatedBy
        {
            get { return Entity?.UpdatedBy; }
            
            set
            {
                if (Entity != null)
                {
                    OnUpdatedByChanging(ref value);
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                        OnUpdatedByChanged();

                    }
                    RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }
        
        /// <summary>
        /// Always starts from a new OfficeMOCFurtherControlMeasure. isStartMarkingDirty is
        /// forwarded to the base, and the remaining base flags are fixed at true.
        /// </summary>
        public OfficeMOCFurtherControlMeasureViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OfficeMOCFurtherControlMeasure(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated precedes OnInitialised, and both run once the base constructor has
            // finished with the new entity.
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// One Changing and Changed pair per property, and unimplemented ones are removed by the
        /// language along with their calls. The DateTime hooks take ref DateTime, so an
        /// implementation can replace the value, for example truncating its time portion, before
        /// the comparison.
        /// </summary>
        partial void OnMfmIdChanging(ref string value);
        partial void OnMfmIdChanged();
        partial void OnMohIdChanging(ref string value);
        partial void OnMohIdChanged();
        partial void OnRahIdChanging(ref string value);
        partial void OnRahIdChanged();
        partial void OnAdditionalControlRARNumberChanging(ref string value);
        partial void OnAdditionalControlRARNumberChanged();
        partial void OnFurtherRiskChanging(ref string value);
        partial void OnFurtherRiskChanged();
        partial void OnActionDateChanging(ref DateTime value);
        partial void OnActionDateChanged();
        partial void OnReviewDateChanging(ref DateTime value);
        partial void OnReviewDateChanged();
        partial void OnUpdatedSiteChanging(ref string value);
        partial void OnUpdatedSiteChanged();
        partial void OnUpdatedByChanging(ref string value);
        partial void OnUpdatedByChanged();
    }
}
