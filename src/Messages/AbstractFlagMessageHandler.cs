/*
 * Base for handlers that answer a message with one boolean. Handle copies the message's Id and
 * pairs it with the subclass's GetFlagValue in a FlagMessageResult, whose ToJson builds the reply.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GarnoRen.src.Messages {
    public abstract class AbstractFlagMessageHandler : ErixMessageHandler {
        public AbstractFlagMessageHandler() { }

        protected abstract bool GetFlagValue();

        public override MessageResult Handle(JObject message) {
            var id = message["Id"].Value<string>();

            return new FlagMessageResult(id, GetFlagValue());
        }

        public class FlagMessageResult : MessageResult {
            private readonly string m_Id;
            private bool m_Value;

            public override string Id {
                get {
                    return m_Id;
                }
            }

            public FlagMessageResult(string id, bool value) {
                m_Id = id;
                m_Value = value;
            }

            public override string ToJson() {
                // Value is sent as the string "true" or "false", not as a JSON boolean. For Id "7"
                // and true the output is {"Id":"7","Value":"true"}.
                var messageResult = new {
                    Id = m_Id,
                    Value = m_Value.ToString().ToLowerInvariant()
                };

                return JsonConvert.SerializeObject(messageResult, Formatting.None, new JsonSerializerSettings {
                    StringEscapeHandling = StringEscapeHandling.EscapeHtml
                });
            }
        }
    }
}
