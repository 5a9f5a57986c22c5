/*
 * One text-and-number pair inside the messages array of a scheduled request.
 */
using Newtonsoft.Json;

namespace FenvaVo.Messaging.Models.Scheduled
{
    public class ScheduledMessage
    {
        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("to")]
        public string To { get; set; }
    }
}
