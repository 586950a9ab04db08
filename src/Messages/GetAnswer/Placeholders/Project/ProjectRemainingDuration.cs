/*
 * Resolves ###PROJECT_REMAINING_DURATION### to the RemainingDuration of the current file's
 * ProjectTask, handed to AbstractDurationPlaceholder as an MPPDuration through the public
 * GetMppDuration override.
 */
using Velvario.MPPPCL;
using Velvario.MPPPCL.Mpp;


namespace GarnoRen.src.Messages.GetAnswer.Placeholders.Project
{
    public class ProjectRemainingDuration : AbstractDurationPlaceholder
    {
        public override string PlaceholderName
        {
            get
            {
                return "###PROJECT_REMAINING_DURATION###";
            }
        }

        public override MPPDuration GetMppDuration()
        {
            // This is read fresh on each call rather than cached.
            MPPFile mppFile = ErixLocalBridge.LocalApp.CurrentMppFile;
            return mppFile.ProjectTask.RemainingDuration;
        }
    }
}
