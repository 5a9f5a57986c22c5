/*
 * Request body for a flash message to one number. Each property is written under the snake_case
 * JSON key named in its attribute.
 */
using Newtonsoft.Json;

namespace FenvaVo.Messaging.Models.Flash
{
    public class FlashMessageRequest
    {
        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("to")]
        public string To { get; set; }

        [JsonProperty("sender_id")]
        public string SenderId { get; set; }

        [JsonProperty("callback_url")]
        public string CallbackUrl { get; set; }
    }
}
