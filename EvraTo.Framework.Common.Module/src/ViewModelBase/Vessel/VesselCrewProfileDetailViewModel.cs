/*
 * Wraps a vessel crew profile detail entity for binding, exposing three nullable fields that write
 * through to the entity. Each setter ignores writes while no entity is attached, marks the wrapper
 * dirty only when the value actually changes, and notifies bindings. A validation rule keeps
 * HOBDayOfMonth within 1 to 31. Cleanup releases the company lookup view model before the base
 * cleanup runs.
 */
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    /// <summary>
    /// VesselCrewDetail View Model
    /// </summary>
    public partial class VesselCrewProfileDetailViewModel : BaseEntityWrapper<VesselCrewProfileDetail>
    {
        #region Private Members

        /// <summary>
        /// The invoicing company search lookup control view model
        /// </summary>
        private CompanyLookupControlViewModel _invoicingCompanyLookup;
        #endregion
        #region Public Properties

        /// <summary>
        /// HOB
        /// </summary>
        public int? CrewHOB
        {
            // Reads as null when no entity is attached; a write is then ignored entirely, without
            // any notification.
            get => Entity?.CrewHOB;
            set
            {
                if (Entity != null)
                {
                    // Equals on the boxed values treats two nulls or two equal numbers as
                    // unchanged, so re-entering the same value does not mark the wrapper dirty;
                    // the notification is raised either way.
                    if (!Equals(Entity.CrewHOB, value))
                    {
                        Entity.CrewHOB = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewHOB);
                }
            }
        }

       /// <summary>
       /// Is Active
       /// </summary>
        public bool? IsActive
        {
            get => Entity?.IsActive;
            set
            {
                if (Entity != null)
                {
                    // Only a real change from true, false or null to another of these marks the
                    // wrapper dirty.
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        /// <summary>
        /// HOB day of the month
        /// </summary>
        public int? HOBDayOfMonth
        {
            get => Entity?.HOBDayOfMonth;
            set
            {
                if (Entity != null)
                {
                    // The range is not enforced here; any value is stored, and the validation rule
                    // reports values outside 1 to 31.
                    if (!Equals(Entity.HOBDayOfMonth, value))
                    {
                        Entity.HOBDayOfMonth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HOBDayOfMonth);
                }
            }
        }


        #endregion




        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // The lookup is cleaned up and released before the base class cleanup, and only if one
            // was created.
            if (_invoicingCompanyLookup != null)
            {
                _invoicingCompanyLookup.Cleanup();
                _invoicingCompanyLookup = null;
            }

        
            base.Cleanup();
        }

        #region Private Methods

        /// <summary>
        /// Create Validations
        /// </summary>
        private void CreateValidations()
        {
            // Comparisons with null are false, so an empty HOBDayOfMonth passes. 0 and 32 fail
            // while 1 and 31 pass, and an empty string means the value is valid.
            AddPropertyValidation(() => HOBDayOfMonth, () =>
            { return (HOBDayOfMonth < 1 || HOBDayOfMonth > 31) ? "HOB Day of Month should be between 1-31." : string.Empty; });
        }
        #endregion

    }
}
