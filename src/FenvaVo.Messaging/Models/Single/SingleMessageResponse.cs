/*
 * Parsed reply to a single send: success flag, info message and the id given to the sent message.
 */
using System;
using Newtonsoft.Json;

namespace FenvaVo.Messaging.Models.Single
{
    public class SingleMessageResponse
    {
        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("message_id")]
        public string MessageId { get; set; }
    }
}
