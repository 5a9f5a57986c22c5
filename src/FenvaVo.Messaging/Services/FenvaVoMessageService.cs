/*
 * Posts each kind of message request as JSON to an HTTP API and parses the reply into the matching
 * response model. Each SendAsync overload pairs its request type with an endpoint name, passes
 * both to MakeRequestAsync and deserializes the body it returns. No state is kept between calls,
 * since every request builds and disposes its own HttpClient.
 */
using Newtonsoft.Json;
using FenvaVo.Messaging.Models.Campaigns;
using FenvaVo.Messaging.Models.Flash;
using FenvaVo.Messaging.Models.Personalised;
using FenvaVo.Messaging.Models.Scheduled;
using FenvaVo.Messaging.Models.Single;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace FenvaVo.Messaging.Services
{
    public class FenvaVoMessageService : ISMStoMessageService
    {
        public async Task<CampaignMessageResponse> SendAsync(String apiKey, CampaignMessageRequest request)
        {
            var response = await MakeRequestAsync(apiKey, "campaigns", request);
            return JsonConvert.DeserializeObject<CampaignMessageResponse>(response);
        }

        public async Task<FlashMessageResponse> SendAsync(String apiKey, FlashMessageRequest request)
        {
            var response = await MakeRequestAsync(apiKey, "flash", request);
            return JsonConvert.DeserializeObject<FlashMessageResponse>(response);
        }

        public async Task<PersonalisedMessageResponse> SendAsync(String apiKey, PersonalisedMessageRequest request)
        {
            var response = await MakeRequestAsync(apiKey, "personalised", request);
            return JsonConvert.DeserializeObject<PersonalisedMessageResponse>(response);
        }

        public async Task<ScheduledMessageResponse> SendAsync(String apiKey, ScheduledMessageRequest request)
        {
            var response = await MakeRequestAsync(apiKey, "schedule", request);
            return JsonConvert.DeserializeObject<ScheduledMessageResponse>(response);
        }

        public async Task<SingleMessageResponse> SendAsync(String apiKey, SingleMessageRequest request)
        {
            var response = await MakeRequestAsync(apiKey, "sms", request);
            return JsonConvert.DeserializeObject<SingleMessageResponse>(response);
        }

        async Task<String> MakeRequestAsync(String apiKey, String url, Object request)
        {
            // The using declaration disposes this client when the method returns.
            using var client = new HttpClient();

            // A null request is sent as {"request":"none"}, so there is always a JSON body.
            request = request ?? new { request = "none" };

            var requestJson = JsonConvert.SerializeObject(request);
            // This turns any escaped slash in the serialized JSON back into a plain slash.
            requestJson = requestJson.Replace(@"\/", "/");

            var content = new StringContent(requestJson, Encoding.UTF8, "application/json");
            // This sets the scheme "Token" with the key as its parameter. Parse throws a
            // FormatException if the text isn't a valid header value.
            var authHeader = System.Net.Http.Headers.AuthenticationHeaderValue.Parse($"Token {apiKey}");
            client.DefaultRequestHeaders.Authorization = authHeader;

            // The SMSTO_API_URL variable, read on every call, overrides the default base. The
            // endpoint name is joined by plain concatenation, so the base must end in a slash: a
            // base ending "/sms/" plus "flash" gives ".../sms/flash".
            url = (Environment.GetEnvironmentVariable("SMSTO_API_URL") ?? "https://api.sms.to/sms/") + url;
            var response = await client.PostAsync(url, content);
            // The status code is not checked, so whatever body comes back is returned for parsing.
            var responseString = await response.Content.ReadAsStringAsync();

            return responseString;
        }
    }
}
