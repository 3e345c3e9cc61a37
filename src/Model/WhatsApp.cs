using System.Collections.Generic;
using Newtonsoft.Json;

namespace Restaurant.Model
{
    /// <summary>
    /// The WhatsApp Cloud API message body that the senders serialize.
    /// </summary>
    public class whatsappmsg
    {
        public string messaging_product { get; set; }
        public string to { get; set; }
        public string type { get; set; }
        public Template template { get; set; }
    }

    public class Template
    {
        public string name { get; set; }
        public Language language { get; set; }
        public List<Component> components { get; set; }
    }

    public class Language
    {
        public string code { get; set; }
    }

    public class Component
    {
        public string type { get; set; }
        public List<Parameter> parameters { get; set; }
    }

    public class Parameter
    {
        public string type { get; set; }
        public string text { get; set; }
        // Named templates only: a positional template must not receive the key at all.
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string parameter_name { get; set; }
    }

    /// <summary>
    /// The API's reply to a sent message.
    /// </summary>
    public class response
    {
        public List<Message> messages { get; set; }
    }

    public class Message
    {
        public string id { get; set; }
        public string message_status { get; set; }
    }
}
