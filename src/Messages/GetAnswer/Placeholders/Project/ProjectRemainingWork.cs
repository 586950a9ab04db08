/*
 * Resolves ###PROJECT_REMAINING_WORK### to the RemainingWork of the current file's ProjectTask,
 * which is passed to AbstractWorkPlaceholder as an MPPWork.
 */
using Velvario.MPPPCL;
using Velvario.MPPPCL.Mpp;


namespace GarnoRen.src.Messages.GetAnswer.Placeholders.Project
{
    public class ProjectRemainingWork : AbstractWorkPlaceholder
    {
        public override string PlaceholderName
        {
            get
            {
                return "###PROJECT_REMAINING_WORK###";
            }
        }

        public override MPPWork GetMppWork()
        {
            // The file is looked up on each call, so the value follows the current file.
            MPPFile mppFile = ErixLocalBridge.LocalApp.CurrentMppFile;
            return mppFile.ProjectTask.RemainingWork;
        }
    }
}
