/*
 * Flag handler that reports the current file's risk management setting. With no open file, the
 * null-conditional chain yields false.
 */
using Newtonsoft.Json.Linq;

namespace GarnoRen.src.Messages {
    public class IsRiskManagementEnabled : AbstractFlagMessageHandler {
        public override string Name {
            get { return "IsRiskManagementEnabled"; }
        }

        public IsRiskManagementEnabled() { }

        protected override bool GetFlagValue() {
            return ErixLocalBridge.LocalApp.CurrentMppFile?.RiskManagement.Enabled ?? false;
        }
    }
}
