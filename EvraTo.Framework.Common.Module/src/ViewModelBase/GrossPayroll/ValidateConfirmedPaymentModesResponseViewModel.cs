/*
 * Wraps a confirmed payment mode validation response, exposing FinalBalance for binding. It builds
 * CrewFullName from CrwLastName and CrwForeName when initialised.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll
{
    public partial class ValidateConfirmedPaymentModesResponseViewModel : BaseEntityWrapper<ValidateConfirmedPaymentModesResponse>
    {
        private string _crewFullName;

        /// <summary>
        /// Get and set FinalBalance.
        /// </summary>
        public decimal FinalBalance
        {
            get
            {
                // Reads 0 when no Entity is wrapped.
                return this.Entity?.FinalBalance ?? decimal.Zero;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FinalBalance, value))
                    {
                        this.Entity.FinalBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FinalBalance);
                }
            }

        }

        private void OnInitialised()
        {
            // Joins CrwLastName and CrwForeName with one space, so for example "A" and "B" give "A
            // B". Set raises the change notification only when the text differs from the current
            // value.
            Set(() => CrewFullName, ref _crewFullName, this.CrwLastName + " " + this.CrwForeName);
        }
    }
}
