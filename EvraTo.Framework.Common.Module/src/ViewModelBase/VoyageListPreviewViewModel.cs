/*
 * Wraps a voyage list preview record for a grid, exposing its start date, end date and voyage
 * status as properties that read from the wrapped entity and write through to it, marking the
 * wrapper dirty when a value changes.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VoyageListPreviewViewModel : BaseEntityWrapper<VoyageListPreview>
    {
        #region Grid Properties

        public DateTime? StartDate
        {
            get => Entity?.StartDate;
            set
            {
                // Without an entity the write is dropped and no change is raised. With one, dirty
                // is flagged only on a real change, but PropertyChanged is raised on every write.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get => Entity?.EndDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }


        public EvraTo.DataServices.Shared.Enumerations.VoyageReporting.VoyageStatus Status
        {
            // Falls back to the enum's default member when no entity is wrapped, because Status is
            // not nullable.
            get => Entity?.Status ?? default(EvraTo.DataServices.Shared.Enumerations.VoyageReporting.VoyageStatus);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }

        #endregion Grid Properties
    }
}
