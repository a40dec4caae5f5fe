/*
 * Wraps the record of who signed a portage and when, adding a default date and a required-date
 * rule. Both entity-taking and context-only constructors call OnInitialised after the base has
 * stored the entity. That method notifies VesselMasterNameExists, fills a missing signed date with
 * today, and only then registers validation. The parameterless constructor does none of this.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PortageSignedStampDetailsViewModel : BaseEntityWrapper<PortageSignedStampDetails>
    {
        #region Properties
        public string VesselMasterName
        {
            get { return this.Entity != null ? this.Entity.VesselMasterName : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselMasterName, value))
                    {
                        this.Entity.VesselMasterName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselMasterName);
                }
            }
        }

        public DateTime? PortageSignedDate
        {
            get { return this.Entity != null ? this.Entity.PortageSignedDate : default(DateTime?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PortageSignedDate, value))
                    {
                        this.Entity.PortageSignedDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortageSignedDate);
                }
            }
        }
        #endregion

        #region Constructor
        public PortageSignedStampDetailsViewModel(PortageSignedStampDetails entity, INavigationContext context)
            : this(entity, context, true)
        { }
        public PortageSignedStampDetailsViewModel(PortageSignedStampDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public PortageSignedStampDetailsViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        public PortageSignedStampDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PortageSignedStampDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Skips OnInitialised, so no default date is applied and no validation rule is registered.
        /// </summary>
        public PortageSignedStampDetailsViewModel()
        {

        }
        #endregion

        /// <summary>
        /// The date is assigned through the property, so a missing date is a real change: it goes
        /// through AddConditionalIsDirty and raises PropertyChanged. An existing date is written
        /// back unchanged, which only raises the notification.
        /// </summary>
        private void OnInitialised()
        {
            this.RaisePropertyChanged(() => this.VesselMasterNameExists);
            // The three-part constructor yields today at midnight, the same value as
            // DateTime.Today; for example, a null date becomes today at 00:00, while a stored date
            // is kept as is.
            this.PortageSignedDate = (this.PortageSignedDate.HasValue ? this.PortageSignedDate : new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day));
            // Rules are added after the default is applied, so a freshly built wrapper already
            // passes the date check.
            AddValidationRules();
        }

        /// <summary>
        /// Derived on each read; it is only notified from OnInitialised, not when VesselMasterName
        /// is set later.
        /// </summary>
        public bool VesselMasterNameExists
        {
            get
            {
                return !string.IsNullOrWhiteSpace(this.VesselMasterName);
            }
        }

        #region Validation Methods
        private void AddValidationRules()
        {
            AddPropertyValidation(() => this.PortageSignedDate, () => {
                // Returning null signals no error. Because a default date is applied first, this
                // message only appears if the date is cleared afterwards.
                return !this.PortageSignedDate.HasValue ? "Signed date is missing." : null;
            });
        }
        #endregion
    }
}
