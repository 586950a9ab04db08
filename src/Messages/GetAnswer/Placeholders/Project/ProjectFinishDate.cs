/*
 * Resolves ###PROJECT_FINISH_DATE### from the ProjectHeader's FinishDate, not from ProjectTask as
 * the cost, duration and work placeholders do.
 */
using Velvario.MPPPCL;
using Velvario.MPPPCL.Mpp;


namespace GarnoRen.src.Messages.GetAnswer.Placeholders.Project
{
    public class ProjectFinishDate : AbstractDatePlaceholder
    {
        public override string PlaceholderName
        {
            get
            {
                return "###PROJECT_FINISH_DATE###";
            }
        }

        protected override MPPDate GetMppDate()
        {
            MPPFile mppFile = ErixLocalBridge.LocalApp.CurrentMppFile;
            // The raw header value is wrapped in an MPPDate bound to the same file before
            // AbstractDatePlaceholder receives it.
            return new MPPDate(mppFile, mppFile.ProjectHeader.FinishDate);
        }
    }
}
