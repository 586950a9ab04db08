/*
 * Builds the ###WORK_RESOURCES_LIST### from every resource in the current file whose type is Work,
 * leaving the rendering of the list to AbstractResourceList.
 */
using System;
using System.Linq;
using System.Resources;
using Velvario.MPPPCL;
using Velvario.MPPPCL.Mpp;


namespace GarnoRen.src.Messages.GetAnswer.Placeholders.ResourceList
{
    public class WorkResources : AbstractResourceList
    {
        public override string PlaceholderName
        {
            get
            {
                return "###WORK_RESOURCES_LIST###";
            }
        }

        // Get the resource list
        protected override Resource[] GetResources()
        {
            // get the current project
            MPPFile MppFile = ErixLocalBridge.LocalApp.CurrentMppFile;

            // Entries flagged IsNull or with a null or empty name are dropped before the type test
            // runs. The survivors are sorted by ascending ID, so the output order does not depend
            // on how GetAllResources enumerates them.
            return MppFile
                        .GetAllResources() // get the resources
                        .Cast<Resource>()   // cast to de Project Resource Type
                        .Where(resource => !resource.IsNull // select the resources
                                    && !string.IsNullOrEmpty(resource.Name)
                                    && resource.Type.ResourceType == MPPResourceTypeEnum.Work)
                        .OrderBy(resource => resource.ID)
                        .ToArray();
        }

    }
}
