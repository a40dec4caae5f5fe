/*
 * Wraps a CopyLibraryChildComponent entity for binding and adds a rule that ComponentName must not
 * be blank. A parent can push its name into the child through SetParentComponentName. Two hooks
 * let outside code react: OnNameChanged passes this instance to its handler, and ExternalChanges
 * is a plain notification. The private raise helpers invoke each hook only when a handler is set,
 * and Cleanup clears both hooks before the base cleanup runs.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.DataServiceContracts.Core;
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

    public partial class CopyLibraryChildComponentViewModel : BaseEntityWrapper<CopyLibraryChildComponent>
    {

        #region Public Properties
        #endregion

        /// <summary>
        /// The handler receives this instance, so one handler can serve many child rows.
        /// </summary>
        public Action<CopyLibraryChildComponentViewModel> OnNameChanged;
        public Action ExternalChanges;

        #region Validation Methods

        private void CreateValidations()
        {
            // The rule returns an empty string when the name is valid; a name of only spaces, such
            // as "  ", counts as blank.
            AddPropertyValidation(() => ComponentName,
                () => string.IsNullOrWhiteSpace(ComponentName) ? "Component name cannot be blank." : string.Empty);
        }

        #endregion

        #region Event Methods
        #endregion

        private void RaiseOnNameChanged()
        {
            if (OnNameChanged != null)
                OnNameChanged(this);
        }

        #region Methods

        public void SetParentComponentName(string componentName)
        {
            // With no entity the call does nothing and raises no notification.
            if (Entity != null)
            {
                Entity.ParentComponentName = componentName;
                // The notification is raised by hand because the entity field is written directly
                // rather than through a property setter.
                RaisePropertyChanged(() => ParentComponentName);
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

        public override void Cleanup()
        {
            if (OnNameChanged != null)
                OnNameChanged = null;
            // Both delegates are dropped so this view model no longer holds references to its
            // subscribers.
            ExternalChanges = null;
            base.Cleanup();
        }
    }

}
