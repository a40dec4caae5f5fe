/*
 * Exposes an AppraisalFormType's id, name and default flag for binding. Reads go through to the
 * wrapped entity, and writes go back only when an entity is present.
 */
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class AppraisalFormTypeViewModel : BaseEntityWrapper<AppraisalFormType>
    {
      

        #region Properties
        /// <summary>
        /// AfmId is the only property here marked with TrackThisProperty.
        /// </summary>
        [TrackThisProperty]
        public string AfmId
        {
            get => Entity?.AfmId;
            // An assignment is ignored when there is no entity. A changed value is stored and
            // marks the wrapper dirty, and notification is raised on every assignment, even an
            // equal one. AfmName and IsDefault behave the same way.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AfmId, value))
                    {
                        Entity.AfmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AfmId);
                }
            }
        }
        public string AfmName
        {
            get => Entity?.AfmName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AfmName, value))
                    {
                        Entity.AfmName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AfmName);
                }
            }
        }
        public bool? IsDefault
        {
            get => Entity?.IsDefault;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDefault, value))
                    {
                        Entity.IsDefault = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDefault);
                }
            }
        }
        #endregion

    }
}
