/*
 * Personalised batch request. Each entry carries its own text and number, while the sender id and
 * callback apply to the whole batch.
 */
using Newtonsoft.Json;

namespace FenvaVo.Messaging.Models.Personalised
{
    public class PersonalisedMessageRequest
    {
        [JsonProperty("messages")]
        public PersonalisedMessage[] Messages { get; set; }

        [JsonProperty("sender_id")]
        public string SenderId { get; set; }

        [JsonProperty("callback_url")]
        public string CallbackUrl { get; set; }
    }
}
