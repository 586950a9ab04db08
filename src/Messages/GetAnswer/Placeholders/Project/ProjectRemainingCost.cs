/*
 * Resolves ###PROJECT_REMAINING_COST### to the RemainingCost of the current file's ProjectTask,
 * which is returned as an MPPCost to AbstractCostPlaceholder.
 */
using Velvario.MPPPCL;
using Velvario.MPPPCL.Mpp;


namespace GarnoRen.src.Messages.GetAnswer.Placeholders.Project
{
    public class ProjectRemainingCost : AbstractCostPlaceholder
    {
        public override string PlaceholderName
        {
            get
            {
                return "###PROJECT_REMAINING_COST###";
            }
        }

        protected override MPPCost GetMppCost()
        {
            // The file is fetched on every call, so the value follows whichever file is current.
            MPPFile mppFile = ErixLocalBridge.LocalApp.CurrentMppFile;
            return mppFile.ProjectTask.RemainingCost;
        }
    }
}
