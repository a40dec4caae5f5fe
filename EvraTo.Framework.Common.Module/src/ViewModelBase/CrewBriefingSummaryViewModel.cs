/*
 * Wraps a CrewBriefingSummary entity for binding through six pass-through properties: two
 * identifiers, the briefing person's name and rank description, the briefing type description and
 * the briefing date. Each getter yields null while Entity is null, and each setter then ignores
 * the assignment. Otherwise a setter writes the value, calls AddConditionalIsDirty only when it
 * differs from the stored one, and raises the change notification either way. Nothing here
 * declares validation, construction or saving.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewBriefingSummaryViewModel : BaseEntityWrapper<CrewBriefingSummary>
    {
        public string CjbId
        {
            get
            {
                return Entity?.CjbId;
            }
            set
            {
                // Assigning the same string again is not counted as a change, since object.Equals
                // compares string contents. The notification is still raised.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CjbId, value))
                    {
                        Entity.CjbId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CjbId);
                }
            }
        }        
        public string SetId
        {
            get
            {
                return Entity?.SetId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }        
        public string BriefingByRankDesc
        {
            get
            {
                return Entity?.BriefingByRankDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BriefingByRankDesc, value))
                    {
                        Entity.BriefingByRankDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BriefingByRankDesc);
                }
            }
        }        
        public string BriefingByName
        {
            get
            {
                return Entity?.BriefingByName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BriefingByName, value))
                    {
                        Entity.BriefingByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BriefingByName);
                }
            }
        }        
        public string BriefingTypeDesc
        {
            get
            {
                return Entity?.BriefingTypeDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BriefingTypeDesc, value))
                    {
                        Entity.BriefingTypeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BriefingTypeDesc);
                }
            }
        }        
        public DateTime? BriefingDate
        {
            get
            {
                return Entity?.BriefingDate;
            }
            set
            {
                // The date is stored exactly as given, including time of day, with no trimming to
                // a bare date. So a different time on the same day counts as a change and reaches
                // AddConditionalIsDirty.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BriefingDate, value))
                    {
                        Entity.BriefingDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BriefingDate);
                }
            }
        }
    }
}
