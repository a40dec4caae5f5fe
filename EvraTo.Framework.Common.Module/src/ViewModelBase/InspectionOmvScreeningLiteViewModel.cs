/*
 * Binds the action date, screening date and tri-state status of a light screening record to the
 * wrapped entity. It also declares a blank-check validation rule for the company identifier. The
 * screening date setter triggers a change hook after marking dirty and before notifying, so the
 * hook sees the new value already stored on the entity.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.Framework.Common.ViewModel;
    using System;
    using System.Windows;

    public partial class InspectionOmvScreeningLiteViewModel : BaseEntityWrapper<InspectionOmvScreeningLite>
    {
        public DateTime? ActionDate
        {
            get { return Entity == null ? new DateTime?() : Entity.ActionDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionDate, value))
                    {
                        Entity.ActionDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionDate);
                }
            }
        }
        public DateTime ScreeningDate
        {
            // With no entity, the non-nullable screening date reads as DateTime.MinValue.
            get { return Entity == null ? new DateTime() : Entity.ScreeningDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ScreeningDate, value))
                    {
                        Entity.ScreeningDate = value;
                        AddConditionalIsDirty();
                        // The hook runs only on a real change, so reassigning the same date does
                        // not repeat whatever it does.
                        OnScreeningDateChanged();
                    }
                    RaisePropertyChanged(() => ScreeningDate);
                }
            }
        }
        public bool? StatusId
        {
            get { return Entity == null ? new bool?() : Entity.StatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        private void CreatValidations()
        {
            // The rule yields an error message for a null, empty or whitespace-only CompanyId, and
            // null, meaning valid, for anything else.
            AddPropertyValidation(() => CompanyId,
  () =>
  {
      if (string.IsNullOrWhiteSpace(CompanyId))
      {
          return "Oil major cannot be blank.";
      }
      else

          return null;
  });

        }
    }
}
