/*
 * Wraps a PayrollContractDetails entity so that its five fields can be bound and edited. Each
 * getter reads straight through to the wrapped entity. With no entity, it returns null, or
 * default(DateTime) for DateIssued. Each setter returns at once when there is no entity. Otherwise
 * it writes the field and calls AddConditionalIsDirty only when the new value differs under
 * Equals, and it raises change notification whether or not the value changed.
 */
using CefSharp;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using Unity;
using System;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no state of its own: the Entity inherited from BaseEntityWrapper is the only storage,
    /// so these properties are views over it.
    /// </summary>
    public class PayrollContractDetailsViewModel : BaseEntityWrapper<PayrollContractDetails>
    {
        public string ContractId
        {
            get => Entity?.ContractId;
            set
            {
                if (Entity is null) return;
                // Equals here is the static object.Equals, so two nulls count as equal and writing
                // null over null leaves the dirty state alone.
                if (!Equals(Entity.ContractId, value))
                {
                    Entity.ContractId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ContractId);
            }
        }
        public string ContractType
        {
            get => Entity?.ContractType;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.ContractType, value))
                {
                    Entity.ContractType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ContractType);
            }
        }
        public DateTime DateIssued
        {
            // DateTime cannot be null, so with no entity this reports DateTime.MinValue rather
            // than an empty value.
            get => Entity?.DateIssued ?? default(DateTime);
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.DateIssued, value))
                {
                    Entity.DateIssued = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DateIssued);
            }
        }
        public string ContractItemName
        {
            get => Entity?.ContractItemName;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.ContractItemName, value))
                {
                    Entity.ContractItemName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ContractItemName);
            }
        }
        public string ContractLineValue
        {
            get => Entity?.ContractLineValue;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.ContractLineValue, value))
                {
                    Entity.ContractLineValue = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ContractLineValue);
            }
        }
    }
}
