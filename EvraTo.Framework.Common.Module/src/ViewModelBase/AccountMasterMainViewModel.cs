/*
 * Exposes the fields of an AccountMasterMain entity as bindable properties, each reading from and
 * writing to the wrapped Entity held by the BaseEntityWrapper base. Every setter follows the same
 * order: it does nothing when Entity is null, it stores the value and calls AddConditionalIsDirty
 * only when the value differs, and then it calls RaisePropertyChanged. Seven string setters and
 * the two reportable flags also call a partial On...Changed hook after storing a changed value;
 * AccAttribute, AccCoyType and IsNew do not. Equals(AccountMasterMainViewModel) identifies two
 * wrappers by AccId alone, so two wrappers with a null AccId compare equal, and vm must not be
 * null because its AccId is read directly.
 */
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AccountMasterMainViewModel : BaseEntityWrapper<AccountMasterMain>
    {
        /// <summary>
        /// The getter yields null both for a stored null and when there is no entity. Equals on the
        /// boxed values treats null and null as equal and 5 and 5 as equal, so assigning the value
        /// already held is not a change.
        /// </summary>
        public int? AccAttribute
        {
            get => Entity?.AccAttribute;
            set
            {
                // With no entity the assignment is dropped: nothing is dirtied, no change is
                // raised, and the getter keeps returning null.
                if (Entity == null) return;
                if (!Equals(Entity.AccAttribute, value))
                {
                    Entity.AccAttribute = value;
                    AddConditionalIsDirty();
                }
                // This runs for every assignment that gets past the null check, whether or not the
                // value is equal. Only the dirty mark and any hook depend on a real change.
                RaisePropertyChanged(() => AccAttribute);
            }
        }

        public string AccCoyType
        {
            get => Entity?.AccCoyType;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AccCoyType, value))
                {
                    Entity.AccCoyType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AccCoyType);
            }
        }

        public string AccCoyTypeVship
        {
            get => Entity?.AccCoyTypeVship;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AccCoyTypeVship, value))
                {
                    Entity.AccCoyTypeVship = value;
                    AddConditionalIsDirty();
                    // The hook runs after the new value is stored and the dirty mark is made, but
                    // before RaisePropertyChanged, so it sees the updated entity.
                    OnAccCoyTypeVshipChanged();
                }
                RaisePropertyChanged(() => AccCoyTypeVship);
            }
        }

        public string AccCurrType
        {
            get => Entity?.AccCurrType;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AccCurrType, value))
                {
                    Entity.AccCurrType = value;
                    AddConditionalIsDirty();
                    OnAccCurrTypeChanged();
                }
                RaisePropertyChanged(() => AccCurrType);
            }
        }

        public string AccDesc
        {
            get => Entity?.AccDesc;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AccDesc, value))
                {
                    Entity.AccDesc = value;
                    AddConditionalIsDirty();
                    OnAccDescChanged();
                }
                RaisePropertyChanged(() => AccDesc);
            }
        }

        public string AccId
        {
            get => Entity?.AccId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AccId, value))
                {
                    Entity.AccId = value;
                    AddConditionalIsDirty();
                    OnAccIdChanged();
                }
                RaisePropertyChanged(() => AccId);
            }
        }

        public string AccPosting
        {
            get => Entity?.AccPosting;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AccPosting, value))
                {
                    Entity.AccPosting = value;
                    AddConditionalIsDirty();
                    OnAccPostingChanged();
                }
                RaisePropertyChanged(() => AccPosting);
            }
        }

        public string AccType
        {
            get => Entity?.AccType;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AccType, value))
                {
                    Entity.AccType = value;
                    AddConditionalIsDirty();
                    OnAccTypeChanged();
                }
                RaisePropertyChanged(() => AccType);
            }
        }

        public string CurId
        {
            get => Entity?.CurId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CurId, value))
                {
                    Entity.CurId = value;
                    AddConditionalIsDirty();
                    OnCurIdChanged();
                }
                RaisePropertyChanged(() => CurId);
            }
        }

        public bool IsReportableForEntity
        {
            // The getter returns false both when the entity holds false and when there is no
            // entity, so a false here does not show that an entity is loaded.
            get => Entity?.IsReportableForEntity ?? false;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsReportableForEntity, value))
                {
                    Entity.IsReportableForEntity = value;
                    AddConditionalIsDirty();
                    OnIsReportableForEntityChanged();
                }
                RaisePropertyChanged(() => IsReportableForEntity);
            }
        }

        public bool IsReportableForVessel
        {
            get => Entity?.IsReportableForVessel ?? false;
            set
            {
                if (Entity == null) return;
                // Assigning false to an entity that already holds false is not a change: nothing
                // is dirtied and the hook is skipped, but the change is still raised.
                if (!Equals(Entity.IsReportableForVessel, value))
                {
                    Entity.IsReportableForVessel = value;
                    AddConditionalIsDirty();
                    OnIsReportableForVesselChanged();
                }
                RaisePropertyChanged(() => IsReportableForVessel);
            }
        }

        public bool IsNew
        {
            get => Entity?.IsNew ?? false;
            set
            {
                if (Entity == null) return;
                // IsNew goes through the same dirty path as the data fields, so flipping it on a
                // loaded entity counts as an edit. It has no hook.
                if (!Equals(Entity.IsNew, value))
                {
                    Entity.IsNew = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsNew);
            }
        }

        /// <summary>
        /// Compares accounts by account id.
        /// </summary>
        /// <param name="vm"></param>
        /// <returns></returns>
        public bool Equals(AccountMasterMainViewModel vm) => Equals(vm.AccId, AccId);
        /// <summary>
        /// These hooks are called only from the setters above, and only after a real change. A
        /// partial void method with no implementing declaration does nothing when called, so
        /// supplying each hook is optional.
        /// </summary>
        partial void OnAccCoyTypeVshipChanged();
        partial void OnAccCurrTypeChanged();
        partial void OnAccDescChanged();
        partial void OnAccIdChanged();
        partial void OnAccPostingChanged();
        partial void OnAccTypeChanged();
        partial void OnCurIdChanged();
        partial void OnIsReportableForEntityChanged();
        partial void OnIsReportableForVesselChanged();
    }
}
