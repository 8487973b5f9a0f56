// Stand-in for Firebase Cloud Messaging (a push service): the client's two events and Subscribe,
// which records the topics. Only the host or a test raises a token or a message, playing the service.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase.Messaging
{
    public static class FirebaseMessaging
    {
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>Topics subscribed so far (the stand-in's own API).</summary>
        public static readonly List<string> Topics = new List<string>();

        public static Task Subscribe(string topic)
        {
            Topics.Add(topic);
            return Task.CompletedTask;
        }

        /// <summary>Plays the push service handing the app its token (the stand-in's own API).</summary>
        public static void RaiseToken(string token) { TokenReceived?.Invoke(null, new TokenReceivedEventArgs(token)); }

        /// <summary>Plays the push service delivering a notification (the stand-in's own API).</summary>
        public static void RaiseMessage(string from, string body)
        {
            var message = new FirebaseMessage { From = from, Notification = new FirebaseNotification { Body = body } };
            MessageReceived?.Invoke(null, new MessageReceivedEventArgs(message));
        }
    }

    public sealed class TokenReceivedEventArgs : EventArgs
    {
        public TokenReceivedEventArgs(string token) { Token = token; }
        public string Token { get; }
    }

    public sealed class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(FirebaseMessage message) { Message = message; }
        public FirebaseMessage Message { get; }
    }

    public sealed class FirebaseMessage
    {
        public string From { get; set; }
        public FirebaseNotification Notification { get; set; }
    }

    public sealed class FirebaseNotification
    {
        public string Body { get; set; }
    }
}
