/*
 * Exception that carries an email address. Its HTML answer HTML-encodes the address, so "a<b@x"
 * appears as "a&lt;b@x".
 */
using System;
using System.Net;

namespace GarnoRen.src.Exceptions {
    public class NoTasksFoundForEmailException : Exception {
        public readonly string Email;

        public NoTasksFoundForEmailException(string email) {
            Email = email;
        }

        public string GetHtmlAnswer() {
            return $"<p>No tasks found for resource with email '{WebUtility.HtmlEncode(Email)}'!</p>";
        }
    }
}
