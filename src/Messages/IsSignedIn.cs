/*
 * Flag handler that passes through the host app's IsSignedIn value, so Setup must have set
 * LocalApp first.
 */
using Newtonsoft.Json.Linq;

namespace GarnoRen.src.Messages {
    public class IsSignedIn : AbstractFlagMessageHandler {
        public override string Name {
            get { return "IsSignedIn"; }
        }

        public IsSignedIn() { }

        protected override bool GetFlagValue() {
            return ErixLocalBridge.LocalApp.IsSignedIn;
        }
    }
}
