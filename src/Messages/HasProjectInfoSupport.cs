/*
 * Flag handler named HasProjectInfoSupport whose value is always true, whatever the message or the
 * project state.
 */
using Newtonsoft.Json.Linq;

namespace GarnoRen.src.Messages {
    public class HasProjectInfoSupport : AbstractFlagMessageHandler {
        public override string Name {
            get { return "HasProjectInfoSupport"; }
        }

        public HasProjectInfoSupport() { }

        protected override bool GetFlagValue() {
            return true;
        }
    }
}
