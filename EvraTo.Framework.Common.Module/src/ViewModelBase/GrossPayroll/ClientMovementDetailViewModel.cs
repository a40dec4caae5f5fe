/*
 * Wraps a client movement detail entity, exposing the nullable PayRatio and LeaveRatio as bindable
 * properties over Entity. Both setters follow the same order. The changing hook may alter the
 * value by ref, then the values are compared. On a difference the setter writes the value, marks
 * the wrapper dirty and calls the changed hook, and it finally raises PropertyChanged.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll
{
    public partial class ClientMovementDetailViewModel : BaseEntityWrapper<ClientMovementDetail>
    {
        /// <summary>
        /// Get and set PayRatio.
        /// </summary>
        public decimal? PayRatio
        {
            get
            {
                // Null-conditional access yields null both when Entity is missing and when the
                // ratio itself is unset.
                return this.Entity?.PayRatio;
            }

            set
            {
                if (this.Entity != null)
                {
                    OnPayRatioChanging(ref value);
                    // For example, setting 0.5 when 0.5 is already stored leaves the dirty state
                    // alone and skips OnPayRatioChanged.
                    if (!object.Equals(this.Entity.PayRatio, value))
                    {
                        this.Entity.PayRatio = value;
                        AddConditionalIsDirty();
                        OnPayRatioChanged();
                    }
                    RaisePropertyChanged(() => this.PayRatio);
                }
            }

        }

        /// <summary>
        /// Get and set LeaveRatio.
        /// </summary>
        public decimal? LeaveRatio
        {
            get
            {
                return this.Entity?.LeaveRatio;
            }

            set
            {
                // Without an Entity the assignment is dropped and no notification is raised.
                if (this.Entity != null)
                {
                    OnLeaveRatioChanging(ref value);
                    if (!object.Equals(this.Entity.LeaveRatio, value))
                    {
                        this.Entity.LeaveRatio = value;
                        AddConditionalIsDirty();
                        OnLeaveRatioChanged();
                    }
                    RaisePropertyChanged(() => this.LeaveRatio);
                }
            }

        }

    }
}
