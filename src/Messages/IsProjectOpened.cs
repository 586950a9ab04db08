/*
 * Flag handler that reports true only when a file is open and holds at least one task whose
 * UniqueID is not 0.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src.Messages {
    public class IsProjectOpened : AbstractFlagMessageHandler {
        public override string Name {
            get { return "IsProjectOpened"; }
        }

        public IsProjectOpened() { }
        
        protected override bool GetFlagValue() {
            var mppFile = ErixLocalBridge.LocalApp.CurrentMppFile;
            return mppFile != null && !IsEmptyProject(mppFile);
        }

        private static bool IsEmptyProject(MPPFile mppFile) {
            try {
                if (mppFile == null)
                    return true;
                
                // Tasks with UniqueID 0 are excluded, so a file holding only such a task counts as
                // empty. Any exception also counts as empty.
                var tasks = mppFile.GetAllTasks().Cast<Task>().Where(task => task.UniqueID != 0).ToArray();
                return tasks.Length == 0;
            } catch (Exception) {
                return true;
            }
        }
    }
}
