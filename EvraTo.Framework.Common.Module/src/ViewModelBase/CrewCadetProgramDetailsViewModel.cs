/*
 * Wraps a CrewCadetProgramDetails entity for binding through nine pass-through properties: string
 * identifiers plus batch and study-stage fields, and four nullable dates. Getters use an explicit
 * null check on Entity and yield null when it is absent. Setters do nothing then; otherwise they
 * store the value, call AddConditionalIsDirty only on a real change, and raise the change
 * notification regardless. Dates are kept as given, with no trimming of time or kind. Nothing here
 * relates the start, end, ready-for-sea and certificate dates to one another.
 */
using System;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewCadetProgramDetailsViewModel : BaseEntityWrapper<CrewCadetProgramDetails>
    {
        public string CcpId
        {
            get
            {
                // Equivalent to Entity?.CcpId: the result is null when there is no entity.
                return Entity != null ? Entity.CcpId : null;
            }
            set
            {
                // An assignment made while Entity is null is discarded without notification, so
                // such values are lost rather than held for later.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CcpId, value))
                    {
                        Entity.CcpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CcpId);
                }
            }
        }
        public string CdtBatchNumber
        {
            get
            {
                return Entity != null ? Entity.CdtBatchNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CdtBatchNumber, value))
                    {
                        Entity.CdtBatchNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CdtBatchNumber);
                }
            }
        }
        public DateTime? CdtEndDate
        {
            get
            {
                return Entity != null ? Entity.CdtEndDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on two DateTime values compares ticks and ignores Kind. So
                    // assigning the same instant with a different Kind counts as unchanged, and
                    // the stored value keeps its original Kind.
                    if (!object.Equals(Entity.CdtEndDate, value))
                    {
                        Entity.CdtEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CdtEndDate);
                }
            }
        }
        public string CdtId
        {
            get
            {
                return Entity != null ? Entity.CdtId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CdtId, value))
                    {
                        Entity.CdtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CdtId);
                }
            }
        }
        public DateTime? CdtReadyForSea
        {
            get
            {
                return Entity != null ? Entity.CdtReadyForSea : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CdtReadyForSea, value))
                    {
                        Entity.CdtReadyForSea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CdtReadyForSea);
                }
            }
        }
        public DateTime? CdtStartDate
        {
            get
            {
                return Entity != null ? Entity.CdtStartDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CdtStartDate, value))
                    {
                        Entity.CdtStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CdtStartDate);
                }
            }
        }
        public string CdtStudyStageId
        {
            get
            {
                return Entity != null ? Entity.CdtStudyStageId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CdtStudyStageId, value))
                    {
                        Entity.CdtStudyStageId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CdtStudyStageId);
                }
            }
        }
        public string CrwId
        {
            get
            {
                return Entity != null ? Entity.CrwId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwId);
                }
            }
        }
        public DateTime? EstimatedCocReceipt
        {
            get
            {
                return Entity != null ? Entity.EstimatedCocReceipt : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Clearing a set date to null counts as a change and reaches
                    // AddConditionalIsDirty, while assigning null over null does not.
                    if (!object.Equals(Entity.EstimatedCocReceipt, value))
                    {
                        Entity.EstimatedCocReceipt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstimatedCocReceipt);
                }
            }
        }
    }
}
