/*
 * Lists tasks of the open project that have a resource assignment whose resource email matches the
 * signed-in user's email, ignoring case. It throws NotSignedInException without sign-in or email,
 * and NoTasksFoundForEmailException when nothing matches, so it never returns an empty array.
 */
using Velvario.MPPPCL.Mpp;
using GarnoRen.src.Exceptions;
using System.Linq;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    public class MyTasks : AbstractTaskList
    {
        public override string PlaceholderName
        {
            get { return "###MY_TASKS_LIST###"; }
        }

        protected override Velvario.MPPPCL.Mpp.Task[] GetTasks()
        {
            if (!ErixLocalBridge.LocalApp.IsSignedIn || string.IsNullOrEmpty(ErixLocalBridge.LocalApp.UpsEmail))
            {
                throw new NotSignedInException();
            }

            MPPFile mppFile = ErixLocalBridge.LocalApp.CurrentMppFile;

            // UpsEmail is read again for each assignment checked.
            Velvario.MPPPCL.Mpp.Task[] myTasks = mppFile.GetAllTasks().Cast<Velvario.MPPPCL.Mpp.Task>()
                .Where(task => task.UniqueID != 0 &&
                               !task.IsNull &&
                               task.ResourceAssignments.Cast<ResourceAssignment>().Any(ra => HasEmail(ra.Resource, ErixLocalBridge.LocalApp.UpsEmail))).ToArray();
            if (myTasks.Count() == 0)
            {
                throw new NoTasksFoundForEmailException(ErixLocalBridge.LocalApp.UpsEmail);
            }

            return myTasks;
        }

        /// <summary>
        /// Null resources and empty emails never match; the comparison uses the current culture and
        /// ignores case, so emails differing only in letter case still match.
        /// </summary>
        private static bool HasEmail(Resource resource, string email)
        {
            if (string.IsNullOrEmpty(resource?.EmailAddress))
            {
                return false;
            }

            return resource.EmailAddress.Equals(email, System.StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
