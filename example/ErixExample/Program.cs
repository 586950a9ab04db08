using System;

using GarnoRen.src;

using Velvario.MPPPCL.Mpp;

namespace ErixExample {
    /// <summary>
    /// Plays the planner's part: sets the bridge up once, then hands it each URL read from standard
    /// input and prints the reply.
    /// </summary>
    public static class Program {
        private class LocalApp : ILocalApp {
            public bool IsSignedIn { get; set; }
            public string UpsEmail { get; set; }
            public MPPFile CurrentMppFile { get; set; }
        }

        // Arguments: [plan.xml] [email]
        public static void Main(string[] args) {
            ErixLocalBridge.Setup(new LocalApp {
                CurrentMppFile = args.Length > 0 ? new MPPFile(args[0]) : null,
                IsSignedIn = args.Length > 1,
                UpsEmail = args.Length > 1 ? args[1] : null
            });

            string url;
            while ((url = Console.ReadLine()) != null) {
                if (!ErixLocalBridge.IsLocalBridgeUrl(url)) {
                    Console.WriteLine("not a bridge URL");
                    continue;
                }

                var result = ErixLocalBridge.HandleMessageFromErix(url);
                Console.WriteLine(result == null ? "null" : result.ToJson());
            }
        }
    }
}
