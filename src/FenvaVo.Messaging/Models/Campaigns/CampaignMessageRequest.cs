using Newtonsoft.Json;

namespace FenvaVo.Messaging.Models.Campaigns
{
    /// <summary>
    /// Represents a Campaign message request
    /// </summary>
    public class CampaignMessageRequest
    {
        /// <summary>
        /// Content of your sms message
        /// </summary>
        [JsonProperty("message")]
        public string Message { get; set; }


        /// <summary>
        /// Your recipient numbers
        /// </summary>
        [JsonProperty("to")]
        public string[] To { get; set; }


        /// <summary>
        /// Defined Sender Id or Phone number
        /// Find additional info on our 
        /// <see href="https://sms.to/docs/sender-id/">Sender ID section</see>
        /// </summary>
        [JsonProperty("sender_id")]
        public string SenderId { get; set; }


        /// <summary>
        /// Callback url, archive delivery report inside your application
        /// </summary>
        [JsonProperty("callback_url")]
        public string CallbackUrl { get; set; }
    }
}
