/*
 * Wraps a MachineryWasteTypeResponse and exposes its EnoId, Description and LongDescription as
 * bindable strings that read from and write to Entity. Each setter drops the write when no entity
 * is wrapped, copies the value and calls AddConditionalIsDirty only when it differs from the
 * stored one, and then raises a change notification either way. Callers choose between wrapping an
 * existing response or having a new one created, optionally overriding isStartMarkingDirty, which
 * otherwise is true.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MachineryWasteTypeResponseViewModel : BaseEntityWrapper<MachineryWasteTypeResponse>
    {
        public string EnoId
        {
            get { return Entity != null ? Entity.EnoId : null; }
            set
            {
                if (Entity != null)
                {
                    // A change from null to an empty string counts as a change, since
                    // object.Equals treats them as different, so it calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.EnoId, value))
                    {
                        Entity.EnoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnoId);
                }
            }
        }
        public string LongDescription
        {
            get { return Entity != null ? Entity.LongDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LongDescription, value))
                    {
                        Entity.LongDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongDescription);
                }
            }
        }
        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        #region Constructors

        /// <summary>
        /// Delegates to the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public MachineryWasteTypeResponseViewModel(MachineryWasteTypeResponse entity, INavigationContext context)
            : this(entity, context, true) { }

        public MachineryWasteTypeResponseViewModel(MachineryWasteTypeResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        public MachineryWasteTypeResponseViewModel(INavigationContext context)
            : this(context, true) { }

        public MachineryWasteTypeResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MachineryWasteTypeResponse(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// Sets up no entity itself; because the getters and setters check Entity for null, reads
        /// return null and writes are ignored while Entity is null.
        /// </summary>
        public MachineryWasteTypeResponseViewModel()
        {

        }

        #endregion
    }
}
