/*
 * Exception with a fixed sign-in-required paragraph, which GetAnswer.Handle sends back as the
 * whole answer.
 */
using System;

namespace GarnoRen.src.Exceptions {

    public class NotSignedInException : Exception {
        public NotSignedInException() { }


        public string GetHtmlAnswer() {
            return
                "<p>This questions requires you to be signed in!</p>" +
                "";
        }
    }
}
