/*
 * Wraps a copy-parent-component request so a view can bind to it. The last completed date is
 * forwarded to the entity through a changing hook, an equality test, dirty marking, a changed hook
 * and a notification, in that order. A validation rule rejects a blank new component name. Two
 * parameterless callbacks let a listener hear of a name change or of outside changes, and each is
 * raised through a private method that checks for null first.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.DataServiceContracts.Core;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.Model.Marine.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using ids = EvraTo.DataServices.Shared;
using dsEnums = EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance
{
    public partial class CopyParentComponentRequestViewModel : BaseEntityWrapper<CopyParentComponentRequest>
    {

        #region Public Properties

        /// <summary>
        /// Gets or Sets LastCompletedDate
        /// </summary>
        public Nullable<DateTime> LastCompletedDate
        {
            get
            {
				// With no entity wrapped, reads yield null instead of failing.
				return Entity == null ? null : Entity.LastCompletedDate;
			}
            set
            {
                if (Entity != null)
                {
                    // The changing hook can replace the value by reference, so the value compared
                    // and stored may differ from the one assigned.
                    OnLastCompletedDateChanging(ref value);
                    // Equal dates, including both being null, skip the store, the dirty check and
                    // the changed hook.
                    if (!Object.Equals(Entity.LastCompletedDate, value))
                    {
                        Entity.LastCompletedDate = value;
                        AddConditionalIsDirty();
                        OnLastCompletedDateChanged();
                    }
                    // Raised on every assignment while an entity is wrapped, even when nothing
                    // changed; with no entity the write is dropped and nothing is raised.
                    RaisePropertyChanged(() => LastCompletedDate);
                }
            }
        }
        #endregion
        /// <summary>
        /// Unlike the child view model this callback carries no argument, so a listener cannot tell
        /// which request raised it.
        /// </summary>
        public Action OnNameChanged;
        /// <summary>
        /// Parameterless callback raised through RaiseExternalChanges; it stays null until a
        /// listener assigns it.
        /// </summary>
        public Action ExternalChanges;

        #region Validation Methods

        private void CreateValidations()
        {
            // A null, empty or whitespace-only new name fails validation.
            AddPropertyValidation(() => NewComponentName,
                () => string.IsNullOrWhiteSpace(NewComponentName) ? "Component name cannot be blank." : string.Empty);
        }

        #endregion

        #region Event Methods
        #endregion

        private void RaiseOnNameChanged()
        {
            // The null check means raising with no listener attached does nothing.
            if (OnNameChanged != null)
                OnNameChanged();
        }

        #region Methods

        /// <summary>
        /// Bypasses the property setter, so the name change neither marks the record dirty nor runs
        /// its changing hooks.
        /// </summary>
        public void SetComponentName(string componentName)
        {
            // Without an entity the name is dropped and no notification is sent.
            if (Entity != null)
            {
                Entity.NewComponentName = componentName;
                RaisePropertyChanged(() => NewComponentName);
            }
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }
        #endregion

        #region Navigation Methods
        #endregion


    }

}
