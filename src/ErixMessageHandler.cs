/*
 * Contract for bridge handlers: Name is the registry key, and Handle turns a parsed message into a
 * result that ToJson serializes.
 */
using Newtonsoft.Json.Linq;

namespace GarnoRen.src {
    public abstract class ErixMessageHandler {
         public abstract class MessageResult {
             public abstract string Id { get; }

             public abstract string ToJson();
        }

        public abstract string Name { get; }

        public abstract MessageResult Handle(JObject message);
    }
}
