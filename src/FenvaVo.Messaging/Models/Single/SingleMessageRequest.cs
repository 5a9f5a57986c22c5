/*
 * Request body for one text to one number. The JSON keys come from the attributes, and unset
 * strings are written as null.
 */
using System;
using Newtonsoft.Json;

namespace FenvaVo.Messaging.Models.Single
{
    public class SingleMessageRequest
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
