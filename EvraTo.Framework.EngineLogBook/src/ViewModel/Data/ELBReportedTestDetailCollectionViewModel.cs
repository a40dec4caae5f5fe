/*
 * Lists the reported tests linked to one engine logbook entry of a vessel. Refresh loads them from
 * the vessel service when both the vessel id and the logbook id are set. Add and edit open dialogs
 * through the navigation service and pass this instance's ID as ParentId. The constructor
 * registers Messenger handlers on tokens built from that same ID, and those handlers add a new
 * test or update the selected one. Delete flags saved tests and removes unsaved ones, and
 * MappedTestCount tracks the tests that are not flagged. Cleanup unregisters both handlers.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EngineLogbook;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
    public class ELBReportedTestDetailCollectionViewModel : BaseEntityCollection<ELBReportedTestDetailResponseViewModel>
    {
        /// <summary>
        /// Supplied by the owner. It is invoked on every RaiseCommandChanges and handed to both
        /// dialogs as "ActionToBePerformed".
        /// </summary>
        private Action _raiseExternalCommandChanges;
        private string _vesselId;
        private string _vesselName;
        private string _elbId;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        /// <summary>
        /// Number of items not flagged IsDeleted; recalculated only by UpdateTestCount.
        /// </summary>
        private int _mappedTestCount;
        RelayCommand _deleteTestCommand;
        public int MappedTestCount
        {
            get
            {
                return _mappedTestCount;
            }
            set
            {
                Set(()=> MappedTestCount, ref _mappedTestCount, value);
            }
        }
        #region Properties

        #region Commands

        public RelayCommand DeleteTestCommand
        {
            get
            {
                // The command is created on first access. Cleanup sets the field to null, so any
                // later access creates a new command.
                return _deleteTestCommand ??
                     (_deleteTestCommand = new RelayCommand(DeleteTest, CanDeleteTest));
            }
        }
        #endregion



        #endregion
        public ELBReportedTestDetailCollectionViewModel(INavigationContext context , string vesselId, string vesselName, string elbId, DateTime? fromDate, DateTime? toDate, Action raiseExternalChanges) : base(context)
        {
            _vesselId = vesselId;
            _vesselName = vesselName;
            _elbId = elbId;
            _fromDate = fromDate;
            _toDate = toDate;
            _raiseExternalCommandChanges = raiseExternalChanges;
            // MvvmLight delivers a message only to recipients registered with the same token.
            // Prefixing the token with ID means only messages addressed to this instance reach
            // AddTest and EditTest.
            Messenger.Default.Register<ELBReportedTestDetailResponse>(this, ID + "AddTest", AddTest);
            Messenger.Default.Register<ELBReportedTestDetailResponse>(this, ID + "EditTest", EditTest);
        }

        /// <summary>
        /// Design-time constructor: it adds one sample test, and only when running in design mode.
        /// </summary>
        public ELBReportedTestDetailCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Add(new ELBReportedTestDetailResponseViewModel(new ELBReportedTestDetailResponse()
                {
                    EctTitle="Fire Alarm Test",
                    EctConductedOn=DateTime.MinValue,
                    ResultDescription= "Test Completed", 
                    EctRemark="Completed Satisfactorily"
                }, NavigationContext.DesignContext()));

                
            }
        }

        protected override async Task Refresh(CancellationToken token)
        {
            List<ELBReportedTestDetailResponse> result = null;
            // If either id is blank, nothing is loaded and MappedTestCount is not recalculated.
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_elbId))
            {
                
                // The busy marker is paired with RemoveIsBusy in the finally block, so it is
                // cleared even when the call throws or is cancelled.
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetEngineLogbookLinkedReportedTest(new ELBReportedTestDetailRequest()
                    {
                        VesselId = _vesselId,
                        ElbId = _elbId
                    }, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
                if(result != null)
                {
                    // Each response is wrapped in its own view model that shares this collection's
                    // navigation context.
                    AddRange(result.Select(x => new ELBReportedTestDetailResponseViewModel(x,base.NavigationContext)));
                }
                UpdateTestCount();
            }

        }

        protected override bool CanAdd()
        {
            // Adding depends only on the permission returned for this security key.
            return VMService.ModuleService.GetSecurityKey("EngineLogBook", "17D33B36-D80E-4CC1-8C5C-CC2936344A5E").Permission; ;
        }

        protected override void ExecuteAdd()
        {
            // These keys are passed to the reported-test dialog. ParentId is this instance's ID,
            // the same ID that prefixes the Messenger tokens.
            Dictionary<String, Object> parameters = new Dictionary<String, Object>()
            {
                {"FromDate",_fromDate },
                {"ToDate",_toDate },
                {"VesselId",_vesselId},
                {"LogbookTypeId",_elbId},
                {"VesselName", _vesselName },
                 {"ActionToBePerformed", _raiseExternalCommandChanges },
                {"ParentId", base.ID }
            };
            VMService.ModuleNavigationService.EngineLogBook.NavigateToReportedTestDialog(NavigationContext, parameters);
        }

        protected override bool CanEdit()
        {
            // Editing needs both the permission for this key and the base class's own CanEdit
            // condition.
            return VMService.ModuleService.GetSecurityKey("EngineLogBook", "0CE12F1F-F998-4D03-AAA1-EB7CD0952FE7").Permission && base.CanEdit();
        }

        protected override void ExecuteEdit(ELBReportedTestDetailResponseViewModel item)
        {
            if (item != null)
            {
                // Copies the selected item's fields into a new response and a new view model. The
                // dialog therefore receives an Entity built from this copy, not from the listed
                // item, and the listed item changes only when an EditTest message arrives.
                ELBReportedTestDetailResponseViewModel testResponse = new ELBReportedTestDetailResponseViewModel(new ELBReportedTestDetailResponse()
                {
                    EctId = item.EctId,
                    ElbId = item.ElbId,
                    VesId = item.VesId,
                    EctTitle = item.EctTitle,
                    EctConductedOn = item.EctConductedOn,
                    PtrId = item.PtrId,
                    PtrName = item.PtrName,
                    ResultId = item.ResultId,
                    ResultDescription = item.ResultDescription,
                    ResponsibilityId = item.ResponsibilityId,
                    ResponsibilityShortCode = item.ResponsibilityShortCode,
                    ResponsibilityDescription = item.ResponsibilityDescription,
                    EctRemark = item.EctRemark,
                }, this.NavigationContext);

                Dictionary<String, Object> parameters = new Dictionary<String, Object>()
                    {
                        { "FromDate", _fromDate },
                        { "ToDate", _toDate },
                        { "VesselId", _vesselId },
                        { "VesselName", _vesselName },
                        { "LogbookTypeId", _elbId },
                        { "IsEditMode", true },
                        { "IsViewMode", false},
                        { "ActionToBePerformed", _raiseExternalCommandChanges },
                        { "Entity", testResponse.Entity },
                        {"ParentId", base.ID }
                    };
                VMService.ModuleNavigationService.EngineLogBook.NavigateToAddEditTestDialog(NavigationContext, parameters);
            }
        }

        protected override void RaiseCommandChanges()
        {
            // Delete enablement depends on SelectedItem and permission, so its CanExecute is
            // re-evaluated first. The owner's callback and the base refresh run afterwards.
            if (DeleteTestCommand != null)
            {
                DeleteTestCommand.RaiseCanExecuteChanged();
            }
            if (_raiseExternalCommandChanges != null)
            {
                _raiseExternalCommandChanges();
            }
            base.RaiseCommandChanges();

        }
        void DeleteTest()
        {
            // With no selection, no confirmation is shown.
            if (SelectedItem != null)
            {
                DialogParameters param = new DialogParameters()
                {
                    Content = "Are you sure you want to delete this test?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = (value) =>
                    {
                        // The dialog result arrives as an object, so only an exact true confirms.
                        // False or null leaves the list unchanged.
                        if (Equals(value, true))
                        {
                            // A test that has an EctId stays in the list flagged IsDeleted, and
                            // UpdateTestCount leaves it out. A test without an EctId is removed
                            // outright.
                            if (!string.IsNullOrWhiteSpace(SelectedItem.EctId))
                            {
                                SelectedItem.IsDeleted = true;
                            }
                            else
                            {
                                this.Remove(SelectedItem);
                            }
                            // The count is updated first. The selection is then cleared before
                            // commands are refreshed, so the delete command becomes disabled.
                            UpdateTestCount();
                            SelectedItem = null;
                            RaiseCommandChanges();
                        }
                    }
                };
                VMService.DialogService.Confirm(param);
            }

        }

        bool CanDeleteTest()
        {
            // Deleting needs both this permission and a selected item.
            return VMService.ModuleService.GetSecurityKey("EngineLogBook", "6B63F2D6-2CB8-477C-A99C-B9B8EF3146FE").Permission && SelectedItem != null;
        }

        public void UpdateTestCount()
        {
            if(Items != null  &&  Items.Any())
            {
                // For example, three items with one flagged IsDeleted give a count of 2. An empty
                // or null list gives 0.
                MappedTestCount = Items.Count(x => !x.IsDeleted);
            }
            else
            {
                MappedTestCount = 0;
            }
        }
        /// <summary>
        /// Handler for messages on the ID+"AddTest" token; a null message is ignored.
        /// </summary>
        void AddTest(ELBReportedTestDetailResponse test)
        {
            if (test != null)
            {
           
                ELBReportedTestDetailResponseViewModel testResponse= new ELBReportedTestDetailResponseViewModel(test, this.NavigationContext);

                // The new test always takes this collection's logbook id and vessel id, whatever
                // values the message carried.
                testResponse.ElbId = _elbId;
                testResponse.VesId = _vesselId;
                this.Add(testResponse);
                UpdateTestCount();
                RaiseCommandChanges();
            }
        }

        void EditTest(ELBReportedTestDetailResponse item)
        {
            // The fields are copied onto whichever item is selected when the message arrives. If
            // nothing is selected, the message is ignored.
            if(item != null  &&   SelectedItem != null)
            {
                SelectedItem.EctId = item.EctId;
                SelectedItem.ElbId = item.ElbId;
                SelectedItem.VesId = item.VesId;
                SelectedItem.EctTitle = item.EctTitle;
                SelectedItem.EctConductedOn = item.EctConductedOn;
                SelectedItem.PtrId = item.PtrId;
                SelectedItem.PtrName = item.PtrName;
                SelectedItem.ResultId = item.ResultId;
                SelectedItem.ResultDescription = item.ResultDescription;
                SelectedItem.ResponsibilityId = item.ResponsibilityId;
                SelectedItem.ResponsibilityShortCode = item.ResponsibilityShortCode;
                SelectedItem.ResponsibilityDescription = item.ResponsibilityDescription;
                SelectedItem.EctRemark = item.EctRemark;
            }
            // Runs even when the message was ignored.
            RaiseCommandChanges();

        }

        public override void Cleanup()
        {
            // The handlers are unregistered with the same tokens and methods used in the
            // constructor, so no further messages reach this instance.
            _deleteTestCommand = null;
            Messenger.Default.Unregister<ELBReportedTestDetailResponse>(this , ID+"AddTest" , AddTest);
            Messenger.Default.Unregister<ELBReportedTestDetailResponse>(this, ID + "EditTest", EditTest);
            base.Cleanup();
        }
    }
}
