/*
 * Exposes the string fields of a wrapped Etahistory to bindings, and defines how instances are
 * built and compared. Every setter follows one pattern. It writes the value and requests
 * AddConditionalIsDirty only when object.Equals finds a difference. It raises RaisePropertyChanged
 * on every assignment that reaches an entity. The constructors differ in whether they wrap a
 * supplied entity or create a new one.
 */
using System;
using System.Windows;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one arrival-time history entry. Setters do nothing while Entity is null.
    /// </summary>
    public partial class EtahistoryViewModel : BaseEntityWrapper<Etahistory>
    {

        /// <summary>
        /// Serves as the sole identity that Equals compares.
        /// </summary>
        public string PehId
        {
            get => Entity?.PehId;
            set
            {
                if (Entity != null)
                {
                    // Strings compare ordinally here, so changing only the letter case counts as a
                    // change, while null to null does not.
                    if (!object.Equals(Entity.PehId, value))
                    {
                        Entity.PehId = value;
                        AddConditionalIsDirty();
                    }
                	RaisePropertyChanged(() => this.PehId);

                }
            }
        }

        public string PehUpdatedBy
        {
            get => Entity?.PehUpdatedBy;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PehUpdatedBy, value))
                    {
                        Entity.PehUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                	RaisePropertyChanged(() => this.PehUpdatedBy);

                }
            }
        }

        public string PosId
        {
            get => Entity?.PosId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }
                	RaisePropertyChanged(() => this.PosId);

                }
            }
        }

        /// <summary>
        /// Stored like any other field, so editing it marks the record dirty.
        /// </summary>
        public string UpdatedByDisplayName
        {
            get => Entity?.UpdatedByDisplayName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedByDisplayName, value))
                    {
                        Entity.UpdatedByDisplayName = value;
                        AddConditionalIsDirty();
                    }
                	RaisePropertyChanged(() => this.UpdatedByDisplayName);

                }
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true, as the context-only overload also does.
        /// </summary>
        public EtahistoryViewModel(Etahistory entity, INavigationContext context) : this(entity, context, true) { }

        /// <summary>
        /// Wrapping a supplied entity passes false as the third base flag. The context-only
        /// overload passes true instead, together with a freshly created Etahistory.
        /// </summary>
        public EtahistoryViewModel(Etahistory entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        public EtahistoryViewModel(INavigationContext context) : this(context, true) { }

        public EtahistoryViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new Etahistory(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// No entity is passed to the base here.
        /// </summary>
        public EtahistoryViewModel()
        {
        }

        /// <summary>
        /// Identity is PehId alone, so two entries with null PehId compare equal. vm must not be
        /// null.
        /// </summary>
        public bool Equals(EtahistoryViewModel vm)
        {
            // Ordinal string equality, so IDs that differ only by case are treated as distinct
            // entries.
            return Object.Equals(vm.PehId, this.PehId);
        }

    }
}
