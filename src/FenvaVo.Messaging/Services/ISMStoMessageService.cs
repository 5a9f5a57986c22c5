using FenvaVo.Messaging.Models.Campaigns;
using FenvaVo.Messaging.Models.Flash;
using FenvaVo.Messaging.Models.Personalised;
using FenvaVo.Messaging.Models.Scheduled;
using FenvaVo.Messaging.Models.Single;
using System;
using System.Threading.Tasks;

namespace FenvaVo.Messaging.Services
{
    /// <summary>
    /// The overload is picked by the request type, and each returns the response for that kind. The
    /// API key is passed on every call rather than held by the service, so one instance can send
    /// for several keys.
    /// </summary>
    public interface ISMStoMessageService
    {
        /// <summary>
        /// Can be used to send messages
        /// </summary>
        Task<CampaignMessageResponse> SendAsync(String apiKey, CampaignMessageRequest request);

        /// <summary>
        /// Can be used for Flash messages
        /// </summary>
        Task<FlashMessageResponse> SendAsync(String apiKey, FlashMessageRequest request);

        /// <summary>
        /// Can be used to send personalised messages
        /// </summary>
        Task<PersonalisedMessageResponse> SendAsync(String apiKey, PersonalisedMessageRequest request);

        /// <summary>
        /// Can be used to send scheduled messages
        /// </summary>
        Task<ScheduledMessageResponse> SendAsync(String apiKey, ScheduledMessageRequest request);

        /// <summary>
        /// Can be used to send single messages
        /// </summary>
        Task<SingleMessageResponse> SendAsync(String apiKey, SingleMessageRequest request);
    }
}
