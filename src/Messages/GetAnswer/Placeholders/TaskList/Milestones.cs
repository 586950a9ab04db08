using System.Linq;
using Velvario.MPPPCL.Mpp;
using Velvario.MPPPCL;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    /// <summary>
    /// Placeholder that lists the milestone tasks.
    /// </summary>
    public class Milestones : AbstractTaskList
    {
        public override string PlaceholderName
        {
            get
            {
                return "###MILESTONE_TASKS_LIST###";
            }
        }

        // Get the list of tasks
        protected override Velvario.MPPPCL.Mpp.Task[] GetTasks()
        {
            // get a reference to the MPPFile
            MPPFile MppFile = ErixLocalBridge.LocalApp.CurrentMppFile;

            // UniqueID 0 and summary tasks are left out, so only leaf milestones are listed.
            return MppFile
                        .GetAllTasks() // get all tasks
                        .Cast<Task>() // cast to the Project library's Task class
                        .Where(task => task.UniqueID != 0 // lastly select only the milestones
                                    && !task.IsNull
                                    && !task.Summary.Bool
                                    && task.Milestone.Bool)
            .ToArray();
        }
    }
}
