/*
 * Wraps a MonthlyOvertimeDetails record for WPF binding and adds a month label that is shown but
 * not saved. The constructor wraps a new entity and then calls OnInitialised, which turns
 * TransactionMonth into the current culture's abbreviated month name. Each entity-backed setter
 * writes the value through and marks the wrapper dirty only when the value differs. It still
 * raises PropertyChanged whenever an entity exists.
 */
using System;
using System.Windows;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.CommandWpf;
using TelerikInput = Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Announcement;
using EvraTo.Contracts;
using System.Globalization;
using EvraTo.Contracts.Custom.WorkAndRest;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MonthlyOvertimeDetailsViewModel : BaseEntityWrapper<MonthlyOvertimeDetails>
    {
        /// <summary>
        /// Holds the label set in OnInitialised. It is not stored on the entity, so changing it
        /// never marks the wrapper dirty.
        /// </summary>
        private string _currentMonth;
        #region Properties

        public decimal? OvertimeHoursCount
        {
            get { return Entity?.OvertimeHoursCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OvertimeHoursCount, value))
                    {
                        Entity.OvertimeHoursCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OvertimeHoursCount);
                }
            }
        }

        public int TransactionMonth
        {
            // Returns 0 when there is no entity. GetAbbreviatedMonthName in OnInitialised rejects
            // 0.
            get { return Entity != null ? Entity.TransactionMonth : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionMonth, value))
                    {
                        Entity.TransactionMonth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionMonth);
                }
            }
        }

        public int TransactionYear
        {
            get { return Entity != null ? Entity.TransactionYear : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionYear, value))
                    {
                        Entity.TransactionYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionYear);
                }
            }
        }
        #endregion

        /// <summary>
        /// OnInitialised runs after the base constructor, so the label reflects whatever
        /// TransactionMonth the new entity holds at that moment.
        /// </summary>
        public MonthlyOvertimeDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MonthlyOvertimeDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            // GetAbbreviatedMonthName accepts 1 to 13 and throws ArgumentOutOfRangeException for
            // anything else; a TransactionMonth of 3 gives the culture's short name for March. The
            // TransactionMonth setter does not recompute this label, so later changes leave it as
            // it was.
            CurrentMonth = DateTimeFormatInfo.CurrentInfo.GetAbbreviatedMonthName(TransactionMonth);
        }

        public string CurrentMonth
        {
            get { return _currentMonth; }
            set
            {
                _currentMonth = value;
                RaisePropertyChanged(() => CurrentMonth);
            }
        }
    }
}
