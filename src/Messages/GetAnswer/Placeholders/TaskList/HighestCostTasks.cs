using System.Linq;
using Velvario.MPPPCL.Mpp;
using Velvario.MPPPCL;
using System.Net;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    /// <summary>
    /// Placeholder that lists leaf tasks from highest to lowest cost.
    /// </summary>
    public class HighestCostTasks : AbstractTaskList
    {
        public override string PlaceholderName
        {
            get
            {
                return "###HIGHESTCOST_TASKS_LIST###";
            }
        }

        // Get the list of tasks
        protected override Velvario.MPPPCL.Mpp.Task[] GetTasks()
        {
            // get a reference to the MPPFile
            MPPFile MppFile = ErixLocalBridge.LocalApp.CurrentMppFile;

            // Tasks with a null cost are filtered out first, so the ordering can read Cost.Cost
            // without failing.
            return MppFile
                        .GetAllTasks() // get all tasks
                        .Cast<Task>() // cast to the Project library's Task class
                        .Where(task => task.UniqueID != 0 // lastly select only the ones with a cost
                                    && !task.IsNull
                                    && !task.Summary.Bool
                                    && task.Cost != null
                               )
                        .OrderByDescending(task => task.Cost.Cost)
            .ToArray();
        }

        /// <summary>
        /// Unlike the resource list, the whole string is encoded here, cost text included.
        /// </summary>
        protected override string GetFormattedTask(Task task)
        {
            return WebUtility.HtmlEncode(string.Format("{0} - {1}", task.Cost, task.Name));
        }
    }
}
