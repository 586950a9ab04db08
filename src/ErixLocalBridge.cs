/*
 * Routes messages carried in URLs to handlers registered by name. Setup stores the host app in
 * LocalApp, which the handlers read later, and registers five handlers. HandleMessageFromErix
 * takes the text after the /Erix/Local/ marker and percent-decodes it into a JSON object. It then
 * looks up the object's Name and returns that handler's result, or null when anything fails.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json.Linq;

using GarnoRen.src.Messages;

using Velvario.MPPPCL.src.support.Tracking;

namespace GarnoRen.src {

    public static class ErixLocalBridge {
        /// <summary>
        /// Stays null until Setup runs, and the handlers dereference it when they answer.
        /// </summary>
        public static ILocalApp LocalApp { get; private set; } = null;

        public const string LocalBridgeUrlPrefix = "/Erix/Local/";
        /// <summary>
        /// Keyed by each handler's Name and filled only through RegisterMessageHandler.
        /// </summary>
        public static readonly Dictionary<string, ErixMessageHandler> m_MessageHandlers = new Dictionary<string, ErixMessageHandler>();

        /// <summary>
        /// Errors are logged and tracked but not rethrown, so a failure keeps LocalApp and any
        /// handlers registered before it.
        /// </summary>
        public static void Setup(ILocalApp localApp) {
            try {
                LocalApp = localApp;

                RegisterMessageHandler(new HasProjectInfoSupport());
                RegisterMessageHandler(new IsProjectOpened());
                RegisterMessageHandler(new IsRiskManagementEnabled());
                RegisterMessageHandler(new IsSignedIn());
                RegisterMessageHandler(new Messages.GetAnswer.GetAnswer());
            } catch (Exception e) {
                Debug.WriteLine("[ErixLocalBridge] Failed to setup: " + e.ToString());
                Tracking.TrackError(e);
            }
        }

        /// <summary>
        /// Only checks that the marker appears somewhere, and null or empty gives false.
        /// </summary>
        public static bool IsLocalBridgeUrl(string url) {
            if (string.IsNullOrEmpty(url)) return false;

            return url.Contains(LocalBridgeUrlPrefix);
        }

        private static JObject ExtractMessageFromUrl(string url) {
            var startIndex = url.IndexOf(LocalBridgeUrlPrefix);

            // If the marker is missing or sits at index 0, this throws, and HandleMessageFromErix
            // catches it and returns null.
            if (startIndex <= 0)
                throw new Exception();

            startIndex += LocalBridgeUrlPrefix.Length;
            var rawJson = url.Substring(startIndex);

            // .Net does not convert '+' to whitespace so we need to do it, before unescaping so
            // that an encoded plus (%2B) stays a plus
            // https://stackoverflow.com/a/2678602
            var unescapedJson = Uri.UnescapeDataString(rawJson.Replace('+', ' '));
            return JObject.Parse(unescapedJson);
        }

        public static ErixMessageHandler.MessageResult HandleMessageFromErix(string url) {
            try {
                var message = ExtractMessageFromUrl(url);
                // Example: the decoded body {"Name":"IsSignedIn","Id":"3"} goes to the IsSignedIn
                // handler.
                var messageType = message["Name"].Value<string>();

                if (string.IsNullOrEmpty(messageType)) {
                    Debug.WriteLine("[ErixLocalBridge] No message name received");
                    return null;
                }

                ErixMessageHandler messageHandler = null;

                if (!m_MessageHandlers.TryGetValue(messageType, out messageHandler)) {
                    Debug.WriteLine(string.Format("[ErixLocalBridge] No handler for message: '{0}'", messageType));
                    return null;
                }

                return messageHandler.Handle(message);
            } catch (Exception e) {
                // Any parse, lookup or handler exception is tracked and ends as null, the same
                // result as an unknown name.
                Tracking.TrackError(e);
                return null;
            }
        }

        /// <summary>
        /// For a duplicate name the first handler is kept, and the later one is dropped with a
        /// debug message.
        /// </summary>
        private static void RegisterMessageHandler(ErixMessageHandler messageHandler) {
            if (m_MessageHandlers.ContainsKey(messageHandler.Name)) {
                Debug.WriteLine(string.Format("[ErixLocalBridge] A message handler with the same name is already registered: '{0}'", messageHandler.Name));
                return;
            }

            m_MessageHandlers.Add(messageHandler.Name, messageHandler);
        }
    }
}
