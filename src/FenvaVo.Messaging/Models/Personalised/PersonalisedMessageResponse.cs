/*
 * Parsed reply to a personalised send, carrying only a success flag and an info message.
 */
using Newtonsoft.Json;

namespace FenvaVo.Messaging.Models.Personalised
{
    public class PersonalisedMessageResponse
    {
        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }
    }
}
