using Newtonsoft.Json;

namespace FenvaVo.Messaging.Models.Campaigns
{
    /// <summary>
    /// Represents a Campaign message response
    /// </summary>
    public class CampaignMessageResponse
    {
        /// <summary>
        /// Contains additional messages or info about the request
        /// </summary>
        [JsonProperty("message")]
        public string Message { get; set; }


        /// <summary>
        /// Indicates whether the request was succesful
        /// </summary>
        [JsonProperty("success")]
        public bool Success { get; set; }


        /// <summary>
        /// The campaign id
        /// </summary>
        [JsonProperty("campaign_id")]
        public string CampaignId { get; set; }
    }
}
