/*
 * View model for one discharge category with an id, a description and an optional volume. It marks
 * itself dirty whenever a value really changes, and it raises VolumeChanged so other code can
 * react to volume edits. Volume validation is registered only by the two constructors that take a
 * navigation context.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    public class DischargeCategoryViewModel : BaseViewModel
    {
        private string _id;
        private string _description;
        private decimal? _volume;

        public event EventHandler VolumeChanged;

        public string Id
        {
            get { return _id; }
            set
            {
                // AddIsDirty runs only when Set reports an actual change, so assigning the same id
                // again leaves the dirty state alone.
                if (Set(() => Id, ref _id, value)) AddIsDirty();
            }
        }
        public string Description
        {
            get { return _description; }
            set
            {
                if (Set(() => Description, ref _description, value)) AddIsDirty();
            }
        }
        public decimal? Volume
        {
            get { return _volume; }
            set
            {
                if (Set(() => Volume, ref _volume, value))
                {
                    AddIsDirty();
                    // This fires after the dirty mark and only on a real change; the
                    // null-conditional call tolerates having no subscribers.
                    VolumeChanged?.Invoke(this, EventArgs.Empty);
                };
            }
        }

        public DischargeCategoryViewModel(INavigationContext context) : base(context)
        {
            AddValidations();
        }

        public DischargeCategoryViewModel( string id, string description, INavigationContext context) : base(context)
        {
            // These fields are written directly, bypassing Set, so loading initial values raises
            // no change notification and does not mark the model dirty.
            _id = id;
            _description = description;
            AddValidations();
        }

        public DischargeCategoryViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Description = "Food waste";
                Volume = 100;
            }
        }

        private void AddValidations()
        {
            AddPropertyValidation(() => Volume,
                   () =>
                   {
                       // A null volume passes validation. A set value must lie above zero and at
                       // most 999999999999.999: 0 fails, 999999999999.999 passes and 1000000000000
                       // fails. Returning null means no error.
                       if (Volume != null)
                       {
                           if (Volume <= 0)
                               return "Quantity required should be greater than zero.";
                           if (Volume > 999999999999.999M)
                               return "Quantity required cannot be more than 999999999999.999";
                       }
                       return null;
                   });
        }

        public override void Cleanup()
        {
            // Clearing every subscriber before base cleanup drops this object's references to its
            // listeners.
            VolumeChanged = null;
            base.Cleanup();
        }
    }
}
