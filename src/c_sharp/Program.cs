/*
 * Sample console program that sends one single message and then one campaign, awaiting each in
 * turn. Each step builds its own service, sends with a key, and reads the fields of the parsed
 * response. An exception from either send stops Main.
 */
using FenvaVo.Messaging.Models.Campaigns;
using FenvaVo.Messaging.Models.Single;
using FenvaVo.Messaging.Services;
using System;
using System.Threading.Tasks;

namespace c_sharp
{
    class Program
    {
        static async Task Main(string[] args)
        {
            //For Single messages
            await SendSingleMessage();

            //For Campaigns
            await SendCampaignMessage();
        }

        //For Single messages
        static async Task SendSingleMessage()
        {
            var service = new FenvaVoMessageService();

            var apiKey = "YOUR API KEY HERE";

            // CallbackUrl is left unset, so it is written as null in the JSON.
            var message = new SingleMessageRequest
            {
                Message = "Hello from SMS.to",
                SenderId = "SMS.to",
                To = "+15550000000"
            };

            // The static type SingleMessageRequest picks the overload that posts to the "sms"
            // endpoint.
            var response = await service.SendAsync(apiKey, message);

            //Single Messages responses contain these properties
            var responseMessage = response.Message;
            var responseId = response.MessageId;
            var success = response.Success;
        }

        //For Campaigns
        static async Task SendCampaignMessage()
        {
            var service = new FenvaVoMessageService();

            var apiKey = "YOUR API KEY HERE";

            // To is sent as a JSON array of these strings exactly as listed, repeats included.
            string[] numbers = { "+15550000001", "+15550000001", "+15550000001", "+15550000001" };
            var message = new CampaignMessageRequest
            {
                Message = "Campaign Hello!",
                To = numbers,
                SenderId = "SMS.to"
            };

            // CampaignMessageRequest selects the overload that posts to "campaigns" and parses a
            // CampaignMessageResponse.
            var response = await service.SendAsync(apiKey, message);

            //Campaign messages responses contain these properties
            var responseMessage = response.Message;
            var campaignId = response.CampaignId;
            var success = response.Success;
        }
    }
}
