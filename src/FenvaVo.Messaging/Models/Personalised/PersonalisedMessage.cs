/*
 * One text and the number it goes to, as one entry of a personalised batch.
 */
using Newtonsoft.Json;

namespace FenvaVo.Messaging.Models.Personalised
{
    public class PersonalisedMessage
    {
        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("to")]
        public string To { get; set; }
    }
}
