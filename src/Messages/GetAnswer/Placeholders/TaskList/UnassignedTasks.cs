/*
 * Lists non-summary, non-null tasks of the open project, other than UniqueID 0, that are flagged
 * unassigned and have zero work.
 */
using Velvario.MPPPCL.Mpp;
using System.Linq;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    public class UnassignedTasks : AbstractTaskList
    {
        public override string PlaceholderName
        {
            get { return "###UNASSIGNED_TASKS_LIST###"; }
        }

        protected override Velvario.MPPPCL.Mpp.Task[] GetTasks()
        {
            MPPFile mppFile = ErixLocalBridge.LocalApp.CurrentMppFile;
            
            // Both conditions must hold, so an unassigned task carrying any nonzero work is left
            // out.
            return mppFile.GetAllTasks().Cast<Velvario.MPPPCL.Mpp.Task>()
                    .Where(task => task.UniqueID != 0 &&
                            !task.IsNull &&
                            !task.Summary.Bool &&
                            task.Unassigned &&
                            task.Work.Work == decimal.Zero).ToArray();
        }
    }
}
