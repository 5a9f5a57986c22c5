/*
 * Scheduled batch request with a send time. Timezone itself stays out of the JSON, and its Id is
 * written under "timezone" instead, or null when no zone is set. ScheduledFor uses Newtonsoft's
 * default date format.
 */
using System;
using Newtonsoft.Json;

namespace FenvaVo.Messaging.Models.Scheduled
{
    public class ScheduledMessageRequest
    {
        [JsonProperty("messages")]
        public ScheduledMessage[] Messages { get; set; }

        [JsonProperty("scheduled_for")]
        public DateTime ScheduledFor { get; set; }

        [JsonIgnore]
        public TimeZoneInfo Timezone { get; set; }

        [JsonProperty("timezone")]
        public string TimezoneId => Timezone?.Id;

        [JsonProperty("sender_id")]
        public string SenderId { get; set; }

        [JsonProperty("callback_url")]
        public string CallbackUrl { get; set; }
    }
}
