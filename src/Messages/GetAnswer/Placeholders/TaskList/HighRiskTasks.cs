/*
 * Lists the non-null tasks of the open project, other than UniqueID 0, whose risk field holds the
 * third default risk level, and throws RiskManagementRequiredException when risk management is off
 * or no risk field is set.
 */
using Velvario.MPPPCL.Mpp;
using GarnoRen.src.Exceptions;
using System.Linq;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList
{
    public class HighRiskTasks : AbstractTaskList
    {
        /// <summary>
        /// GetTasks sets this before filtering, so IsHighRiskTask compares against the level from
        /// the current file.
        /// </summary>
        private string m_HighRiskLevel = string.Empty;
        public override string PlaceholderName
        {
            get { return "###HIGHRISK_TASKS_LIST###"; }
        }

        protected override Velvario.MPPPCL.Mpp.Task[] GetTasks()
        {
            MPPFile mppFile = ErixLocalBridge.LocalApp.CurrentMppFile;

            if (!mppFile.RiskManagement.Enabled || mppFile.RiskManagement.RiskFieldId == -1)
            {
                throw new RiskManagementRequiredException();
            }

            string[] riskLevels = mppFile.RiskManagement.GetDefaultRiskLevels();
            // Index 2 is taken as the high level; fewer than three levels would throw.
            m_HighRiskLevel = riskLevels[2];

            return mppFile.GetAllTasks().Cast<Velvario.MPPPCL.Mpp.Task>()
                    .Where(task => task.UniqueID != 0 &&
                                   !task.IsNull &&
                                   IsHighRiskTask(task)).ToArray();
        }

        private bool IsHighRiskTask(Velvario.MPPPCL.Mpp.Task task)
        {
            string riskLevel = MPPFields.GetTaskPropertyValue(task.ParentFile.RiskManagement.RiskFieldId, task) as string;
            // A missing or non-string value counts as not high risk.
            if (string.IsNullOrEmpty(riskLevel))
            {
                return false;
            }

            return riskLevel == m_HighRiskLevel;
        }
    }
}
