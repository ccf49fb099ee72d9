// Stand-in for the Google.Apis.Gmail.v1 package (not served here): only the members that
// GMailSender calls. Send really posts to gmail/v1/users/{userId}/messages/send through the
// served Google.Apis client; GMAIL_API_BASE_URI, where set, replaces Gmail's base URI.
using System;
using System.Collections.Generic;
using Google.Apis.Discovery;
using Google.Apis.Requests;
using Google.Apis.Services;
using Google.Apis.Util;
using Newtonsoft.Json;

namespace Google.Apis.Gmail.v1
{
    /// <summary>
    /// Users holds one UsersResource whose Messages turns Send(body, userId) into a request that
    /// POSTs the Message as JSON, with userId placed in the path. BaseUri reads GMAIL_API_BASE_URI
    /// every time it is used, while the published client reads no environment variable for its base
    /// URI.
    /// </summary>
    public class GmailService : BaseClientService
    {
        public GmailService(Initializer initializer) : base(initializer)
        {
            Users = new UsersResource(this);
        }

        public override string Name => "gmail";
        public override string BaseUri => Environment.GetEnvironmentVariable("GMAIL_API_BASE_URI") ?? "https://gmail.googleapis.com/";
        public override string BasePath => "";
        public override IList<string> Features => new string[0];

        public virtual UsersResource Users { get; }

        public class Scope
        {
            public static string GmailSend = "https://www.googleapis.com/auth/gmail.send";
        }
    }

    public class UsersResource
    {
        public UsersResource(IClientService service)
        {
            Messages = new MessagesResource(service);
        }

        public virtual MessagesResource Messages { get; }

        public class MessagesResource
        {
            private readonly IClientService service;

            public MessagesResource(IClientService service)
            {
                this.service = service;
            }

            public virtual SendRequest Send(Data.Message body, string userId)
            {
                return new SendRequest(service, body, userId);
            }

            public class SendRequest : ClientServiceRequest<Data.Message>
            {
                private readonly Data.Message body;

                public SendRequest(IClientService service, Data.Message body, string userId) : base(service)
                {
                    this.body = body;
                    UserId = userId;
                    InitParameters();
                }

                [RequestParameter("userId", RequestParameterType.Path)]
                public virtual string UserId { get; private set; }

                public override string MethodName => "send";
                public override string HttpMethod => "POST";
                public override string RestPath => "gmail/v1/users/{userId}/messages/send";

                protected override object GetBody() => body;

                protected override void InitParameters()
                {
                    base.InitParameters();
                    RequestParameters.Add("userId", new Parameter { Name = "userId", IsRequired = true, ParameterType = "path" });
                }
            }
        }
    }
}

namespace Google.Apis.Gmail.v1.Data
{
    public class Message
    {
        /// <summary>The whole MIME message, base64url-encoded.</summary>
        [JsonProperty("raw")]
        public virtual string Raw { get; set; }
    }
}
