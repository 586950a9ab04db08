/*
 * Lists, by ascending ID, the assigned resources of the current file that are work resources and
 * whose Peak percent exceeds their MaxUnits percent.
 */
using System.Linq;
using System.Resources;
using Velvario.MPPPCL;
using Velvario.MPPPCL.Mpp;


namespace GarnoRen.src.Messages.GetAnswer.Placeholders.ResourceList
{
    public class OverallocatedResources : AbstractResourceList
    {
        public override string PlaceholderName
        {
            get
            {
                return "###OVERALLOCATED_RESOURCES_LIST###";
            }
        }

        // Get the resource list
        protected override Resource[] GetResources()
        {
            // get the current project
            MPPFile MppFile = ErixLocalBridge.LocalApp.CurrentMppFile;

            // Because the query starts from assignments, an unassigned resource is never listed.
            // The comparison is strict, so a peak of 100 against MaxUnits of 100 is left out.
            return MppFile
                        .GetAllAssignments()
                        .Where(ra => ra.Resource != null)
                        .Select(ra => ra.Resource)
                        .Distinct()
                        .Where(resource => resource.IsWork() && resource.Peak.Percent > resource.MaxUnits.Percent)
                        .OrderBy(resource => resource.ID)
                        .ToArray();
        }

    }
}
