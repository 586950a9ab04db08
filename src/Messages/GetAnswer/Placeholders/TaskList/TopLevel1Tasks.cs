using Velvario.MPPPCL;
using Velvario.MPPPCL.Mpp;
using System.Linq;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    /// <summary>
    /// Placeholder that lists the tasks at outline level 1.
    /// </summary>
    public class TopLevel1Tasks : AbstractTaskList
    {
        public override string PlaceholderName
        {
            get
            {
                return "###TOP_LEVEL1_TASKS_LIST###";
            }
        }

        // Get the list of tasks
        protected override Task[] GetTasks()
        {
            
            // get a reference to the MPPFile
            MPPFile MppFile = ErixLocalBridge.LocalApp.CurrentMppFile;

            
            // Summary tasks are kept on purpose, because level 1 tasks are usually the summary
            // rows. UniqueID 0 is left out.
            return MppFile
                        .GetAllTasks() // get all tasks
                        .Cast<Task>() // cast to the Project library's Task class
                        .Where(task => task.UniqueID != 0
                                    && !task.IsNull
                                    && task.OutlineLevel == 1
                               )
            .ToArray();

        }
    }
}
