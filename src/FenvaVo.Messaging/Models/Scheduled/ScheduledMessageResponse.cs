/*
 * Parsed reply to a scheduled send, carrying only a success flag and an info message.
 */
using Newtonsoft.Json;

namespace FenvaVo.Messaging.Models.Scheduled
{
    public class ScheduledMessageResponse
    {
        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }
    }
}
