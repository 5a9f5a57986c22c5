/*
 * Parsed reply to a flash send: a success flag, an info message and the id of the sent message.
 */
using Newtonsoft.Json;

namespace FenvaVo.Messaging.Models.Flash
{
    public class FlashMessageResponse
    {
        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("message_id")]
        public string MessageId { get; set; }
    }
}
