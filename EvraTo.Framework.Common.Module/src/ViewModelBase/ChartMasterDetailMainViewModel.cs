/*
 * Wraps one account detail entity for data binding: each property reads from and writes to Entity,
 * and the wrapper is marked dirty only when a value actually changes. A callback supplied by the
 * owner fires when AccountDescription changes and whenever command state is refreshed, so the
 * owner can react to detail edits. Validation rules for AccId and AccountDescription are
 * registered once in the constructor and read the current entity values each time they run.
 */
using GalaSoft.MvvmLight.CommandWpf;
using Newtonsoft.Json;
using System;
using System.Windows.Controls;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.UserIdentity;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Properties;
using SD.LLBLGen.Pro.ORMSupportClasses;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using EvraTo.Framework.Resource.Module;
using GalaSoft.MvvmLight.Command;
using System.Windows;



namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Represents a Detail which is grouped by a master element
    /// </summary>
    public partial class ChartMasterDetailMainViewModel : BaseEntityWrapper<ChartMasterDetailMain>
    {
        /// <summary>
        /// Owner-supplied callback; it may be null, and every call site checks for that before
        /// invoking it.
        /// </summary>
        private System.Action _onDetailPropertyChanged;

        public string AccId
        {
            get { return Entity != null ? Entity.AccId : default; }
            // With no Entity the setter does nothing at all, not even raise a notification. With
            // an Entity, the value is stored and the wrapper marked dirty only if it differs from
            // the current one, but PropertyChanged is raised either way, so assigning the same
            // value still refreshes bindings. The other properties follow this same pattern.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                        // OnAccIdChanged is a partial hook; if no part of the class implements it,
                        // this call has no effect.
                        OnAccIdChanged();
                    }

                    RaisePropertyChanged(() => AccId);
                }
            }
        }
        public string AccountDescription
        {
            get { return Entity != null ? Entity.AccountDescription : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountDescription, value))
                    {
                        Entity.AccountDescription = value;
                        AddConditionalIsDirty();
                        // Only a real change to the description notifies the owner; reassigning
                        // the same text does not.
                        OnAccountDescriptionChanged();
                    }

                    RaisePropertyChanged(() => AccountDescription);
                }
            }
        }
        public string CmdId
        {
            get { return Entity != null ? Entity.CmdId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmdId, value))
                    {
                        Entity.CmdId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CmdId);
                }
            }
        }
        public string CmhId
        {
            get { return Entity != null ? Entity.CmhId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmhId, value))
                    {
                        Entity.CmhId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CmhId);
                }
            }
        }
        public byte Inactive
        {
            get { return Entity != null ? Entity.Inactive : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Inactive, value))
                    {
                        Entity.Inactive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Inactive);
                }
            }
        }
        public int? Level
        {
            // With no Entity this returns null rather than 0.
            get { return Entity == null ? default(int?) : Entity.Level; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Level, value))
                    {
                        Entity.Level = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Level);
                }
            }
        }
        public string ParentAccId
        {
            get { return Entity != null ? Entity.ParentAccId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentAccId, value))
                    {
                        Entity.ParentAccId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParentAccId);
                }
            }
        }
        public string Posting
        {
            get { return Entity != null ? Entity.Posting : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Posting, value))
                    {
                        Entity.Posting = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Posting);
                }
            }
        }

        private void OnAccountDescriptionChanged()
        {
            if (_onDetailPropertyChanged != null)
            {
                _onDetailPropertyChanged();
            }
        }

        /// <summary>
        /// Identity is CmdId alone: two wrappers with the same CmdId match regardless of their
        /// other fields, and two null CmdIds also match. vm must not be null, since its CmdId is
        /// read directly.
        /// </summary>
        public bool Equals(ChartMasterDetailMainViewModel vm)
        {
            return Equals(vm.CmdId, CmdId);
        }

        public ChartMasterDetailMainViewModel(ChartMasterDetailMain entity, INavigationContext context, System.Action onDetailPropertyChanged) : base(entity, context, false)
        {
            _onDetailPropertyChanged = onDetailPropertyChanged;
            AddValidationRules();
        }

        private void AddValidationRules()
        {
            // The ContainsKey guards keep each rule from being registered a second time. Each rule
            // returns an error text, or null when the value is present; whitespace-only text
            // counts as missing, so an AccId of "  " fails its rule.
            if (!ValidationRules.ContainsKey("AccId"))
            {
                ValidationRules.Add("AccId", () => string.IsNullOrWhiteSpace(AccId) ? "Account code is missing." : null);
            }

            if (!ValidationRules.ContainsKey("AccountDescription"))
            {
                ValidationRules.Add("AccountDescription", () => string.IsNullOrWhiteSpace(AccountDescription) ? "Description is missing." : null);
            }
        }

        protected override void RaiseCommandChanges()
        {            
            // The owner is notified before the base class refreshes commands, so each command
            // refresh also reaches the owner as a possible detail change.
            if (_onDetailPropertyChanged != null)
            {
                _onDetailPropertyChanged();
            }

            base.RaiseCommandChanges();
        }
        partial void OnAccIdChanged();
    }
}
