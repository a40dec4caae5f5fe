/*
 * Wraps a CatalogueDurationDetail entity for data binding. Each property reads straight from the
 * entity, and its setter writes through to it. The setter calls AddConditionalIsDirty only when
 * the value actually changes, then raises change notification. A read-only CatalogueStatus turns
 * the raw Status code into a display label.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CatalogueDurationDetailViewModel : BaseEntityWrapper<CatalogueDurationDetail>
    {
        public string CatId
        {
            get => Entity?.CatId;
            set
            {
                // With no entity the assignment is dropped silently and no notification is raised;
                // the same guard opens every setter in this class.
                if (Entity == null) return;
                // Equals boxes both sides, so two nulls compare equal and re-assigning an
                // unchanged value leaves the dirty state alone.
                if (!Equals(Entity?.CatId, value))
                {
                    Entity.CatId = value;
                    AddConditionalIsDirty();
                }
                // Notification is raised even when the value was unchanged, so bound controls
                // refresh after every assignment.
                RaisePropertyChanged(() => CatId);
            }
        }


        public string CduId
        {
            get => Entity?.CduId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity?.CduId, value))
                {
                    Entity.CduId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CduId);
            }
        }


        public string CurId
        {
            get => Entity?.CurId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity?.CurId, value))
                {
                    Entity.CurId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CurId);
            }
        }


        public DateTime? ExpiryDate
        {
            get => Entity?.ExpiryDate;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity?.ExpiryDate, value))
                {
                    Entity.ExpiryDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ExpiryDate);
            }
        }


        public bool IsDeleted
        {
            // Unlike the string and date properties, a missing entity reads as false rather than
            // null.
            get => Entity?.IsDeleted ?? false;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity?.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsDeleted);
            }
        }


        public DateTime? StartDate
        {
            get => Entity?.StartDate;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity?.StartDate, value))
                {
                    Entity.StartDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => StartDate);
            }
        }


        public string Status
        {
            get => Entity?.Status;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity?.Status, value))
                {
                    Entity.Status = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Status);
            }
        }

         /// <summary>
         /// Computed on every read from Status and never stored.
         /// </summary>
         public string CatalogueStatus
         {
             get
             {
                 // A null or whitespace Status gives an empty string. A Status equal to the key
                 // registered for CatalogueStatusEnum.Submitted gives "Submitted". Any other
                 // non-blank value, including an unknown code, gives "Pending".
                 if (!string.IsNullOrWhiteSpace(Status))
                     return Status == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Common.CatalogueStatusEnum>(EvraTo.DataServices.Shared.Enumerations.Common.CatalogueStatusEnum.Submitted) ? "Submitted" : "Pending";
                 else
                     return string.Empty;
             }
         }
    }
}
