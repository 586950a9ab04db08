/*
 * Lists non-summary, non-null tasks of the open project, other than UniqueID 0, that have more
 * than one resource name.
 */
using Velvario.MPPPCL.Mpp;
using System.Linq;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    public class MoreThan1ResourceTasks : AbstractTaskList
    {
        public override string PlaceholderName
        {
            get { return "###MORETHAN1RES_TASKS_LIST###"; }
        }

        protected override Velvario.MPPPCL.Mpp.Task[] GetTasks()
        {
            MPPFile mppFile = ErixLocalBridge.LocalApp.CurrentMppFile;

            // The bound is strict, so a task with exactly one resource name is left out and two or
            // more are kept.
            return mppFile.GetAllTasks().Cast<Velvario.MPPPCL.Mpp.Task>()
                    .Where(task => task.UniqueID != 0 &&
                            !task.IsNull &&
                            !task.Summary.Bool &&
                            task.ResourceNames.Count() > 1).ToArray();
        }
    }
}
