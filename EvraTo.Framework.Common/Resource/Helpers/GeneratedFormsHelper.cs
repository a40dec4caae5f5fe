using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.Forms;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Resource.Helpers
{
    /// <summary>
    /// Loads and saves the user-defined forms: forms, their templates and template arrangements, their
    /// assignments to parent records, groupings and vessel allocations. Each call goes to the web API
    /// with the signed-in user's current token.
    /// </summary>
    public static class GeneratedFormsHelper
    {
        private static readonly object _clientLock = new object();
        private static GeneratedFormsClient _client;
        private static AccessToken _clientToken;

        #region Forms

        /// <summary>
        /// Gets every form.
        /// </summary>
        public static Task<List<FormLight>> GetAllForms()
        {
            return Client.GetAllForms(CancellationToken.None);
        }

        /// <summary>
        /// Gets the forms allocated to the vessel <paramref name="vesselId"/>.
        /// </summary>
        public static Task<List<FormLight>> GetAllocatedFormsForVessel(string vesselId)
        {
            return Client.GetAllocatedFormsForVessel(vesselId, CancellationToken.None);
        }

        /// <summary>
        /// Gets every form category.
        /// </summary>
        public static Task<List<FormCategoryLight>> GetAllFormCategories()
        {
            return Client.GetAllFormCategories(CancellationToken.None);
        }

        /// <summary>
        /// Adds or updates <paramref name="form"/>; a new form takes the identifier the service gives it.
        /// </summary>
        public static async Task<UpdateResponse<FormLight>> SaveForm(FormLight form)
        {
            var response = await Client.SaveForm(form, CancellationToken.None);
            if (form != null && string.IsNullOrEmpty(form.FormId) && response?.Result != null)
            {
                form.FormId = response.Result.FormId;
            }

            return response;
        }

        /// <summary>
        /// Allocates a form to a vessel; the allocation takes the identifier the service gives it.
        /// </summary>
        public static async Task<UpdateResponse<FormVesselAllocation>> SaveFormVesselAllocation(FormVesselAllocation allocation)
        {
            var response = await Client.SaveFormVesselAllocation(allocation, CancellationToken.None);
            if (allocation != null && string.IsNullOrEmpty(allocation.FormVesselAllocationId) && response?.Result != null)
            {
                allocation.FormVesselAllocationId = response.Result.FormVesselAllocationId;
            }

            return response;
        }

        #endregion

        #region Templates

        /// <summary>
        /// Gets every form template.
        /// </summary>
        public static Task<List<FormTemplateLight>> GetAllFormTemplates()
        {
            return Client.GetAllFormTemplates(CancellationToken.None);
        }

        /// <summary>
        /// Gets the form templates whose name contains <paramref name="name"/>.
        /// </summary>
        public static Task<List<FormTemplateLight>> GetFormTemplatesByName(string name)
        {
            return Client.GetFormTemplatesByName(name, CancellationToken.None);
        }

        /// <summary>
        /// Gets the template <paramref name="formTemplateId"/> with its controls.
        /// </summary>
        public static Task<FormTemplate> GetFormTemplate(string formTemplateId)
        {
            return Client.GetFormTemplate(formTemplateId, CancellationToken.None);
        }

        /// <summary>
        /// Adds or updates <paramref name="template"/> with its controls.
        /// </summary>
        public static Task<UpdateResponse<FormTemplate>> SaveFormTemplate(FormTemplate template)
        {
            return Client.SaveFormTemplate(template, CancellationToken.None);
        }

        /// <summary>
        /// Deletes the template control <paramref name="formTemplateControlId"/>.
        /// </summary>
        public static Task<UpdateResponse<bool>> DeleteFormTemplateControl(string formTemplateControlId)
        {
            return Client.DeleteFormTemplateControl(formTemplateControlId, CancellationToken.None);
        }

        #endregion

        #region Template arrangements

        /// <summary>
        /// Gets the templates arranged on the form <paramref name="formId"/>.
        /// </summary>
        public static Task<List<FormTemplateArrangementLight>> GetFormTemplateArrangementByFormId(string formId)
        {
            return Client.GetFormTemplateArrangementByFormId(formId, CancellationToken.None);
        }

        /// <summary>
        /// Adds or updates the place of a template on a form.
        /// </summary>
        public static Task<UpdateResponse<FormTemplateArrangementLight>> SaveFormTemplateArrangement(FormTemplateArrangementLight arrangement)
        {
            return Client.SaveFormTemplateArrangement(arrangement, CancellationToken.None);
        }

        /// <summary>
        /// Takes the template arrangement <paramref name="templateArrangementId"/> off its form.
        /// </summary>
        public static Task<UpdateResponse<bool>> DeleteFormArrangement(string templateArrangementId)
        {
            return Client.DeleteFormArrangement(templateArrangementId, CancellationToken.None);
        }

        #endregion

        #region Assignments

        /// <summary>
        /// Gets the forms assigned to the record <paramref name="parentId"/> of <paramref name="parentTable"/>.
        /// </summary>
        public static Task<List<FormAssignmentLight>> GetFormAssignmentsByParent(string parentId, FormParentTable parentTable)
        {
            return Client.GetFormAssignmentsByParent(parentId, EnumsHelper.GetKeyValue(parentTable), CancellationToken.None);
        }

        /// <summary>
        /// Gets the assignment <paramref name="formAssignmentId"/> with its form, data and grid layouts.
        /// </summary>
        public static Task<FormAssignmentResponse> GetFormAssignmentById(string formAssignmentId)
        {
            return Client.GetFormAssignmentById(formAssignmentId, CancellationToken.None);
        }

        /// <summary>
        /// Adds or updates an assignment with the values entered on its form.
        /// </summary>
        public static Task<UpdateResponse<FormAssignmentResponse>> SaveFormAssignment(FormAssignmentResponse assignment)
        {
            return Client.SaveFormAssignment(assignment, CancellationToken.None);
        }

        /// <summary>
        /// Deletes an assignment with its data.
        /// </summary>
        public static Task<UpdateResponse<bool>> DeleteFormAssignment(FormAssignmentResponse assignment)
        {
            return Client.DeleteFormAssignment(assignment, CancellationToken.None);
        }

        #endregion

        #region Groups

        /// <summary>
        /// Gets the forms grouped under <paramref name="groupingId"/> of <paramref name="groupTable"/>.
        /// </summary>
        public static Task<List<FormGroupLight>> GetFormGroupByGroupingId(string groupingId, FormGroupTable groupTable)
        {
            return Client.GetFormGroupByGroupingId(groupingId, EnumsHelper.GetKeyValue(groupTable), CancellationToken.None);
        }

        /// <summary>
        /// Gets the form group <paramref name="formGroupId"/> with its form.
        /// </summary>
        public static Task<FormGroup> GetFormGroupById(string formGroupId)
        {
            return Client.GetFormGroupById(formGroupId, CancellationToken.None);
        }

        /// <summary>
        /// Adds or updates a form group.
        /// </summary>
        public static Task<UpdateResponse<FormGroupLight>> SaveFormGroup(FormGroupLight group)
        {
            return Client.SaveFormGroup(group, CancellationToken.None);
        }

        #endregion

        /// <summary>
        /// Gets the client for the current token; a new one is made when the signed-in user's token changes.
        /// </summary>
        private static GeneratedFormsClient Client
        {
            get
            {
                var locator = ServiceLocator.Current;
                var token = locator.GetInstance<ISecurityService>().GetCurrentJWTToken();
                lock (_clientLock)
                {
                    if (_client == null || !ReferenceEquals(token, _clientToken))
                    {
                        _client = new GeneratedFormsClient(locator.GetInstance<LogMonitoring>(), token);
                        _clientToken = token;
                    }

                    return _client;
                }
            }
        }
    }
}
