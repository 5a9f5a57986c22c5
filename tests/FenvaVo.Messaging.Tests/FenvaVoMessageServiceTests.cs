/*
 * Tests FenvaVoMessageService against an HttpListener on a loopback port inside the test process.
 * Each test starts Answer before calling SendAsync, so the listener is already waiting when the
 * service posts. Answer stores the path, Authorization header and JSON body in fields, and answers
 * with the JSON the test chose. The test then awaits it and checks those fields and the parsed
 * response. xUnit builds a new instance per test, so the constructor gives each test its own
 * listener, port and SMSTO_API_URL, and Dispose clears them.
 */
using FenvaVo.Messaging.Models.Campaigns;
using FenvaVo.Messaging.Models.Flash;
using FenvaVo.Messaging.Models.Personalised;
using FenvaVo.Messaging.Models.Scheduled;
using FenvaVo.Messaging.Models.Single;
using FenvaVo.Messaging.Services;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace FenvaVo.Messaging.Tests
{
    // All tests set the process-wide SMSTO_API_URL, so they stay in this one class and never run in parallel.
    public class FenvaVoMessageServiceTests : IDisposable
    {
        /// <summary>
        /// Every test passes this key, and AssertPosted expects it back in the header as "Token
        /// test-key".
        /// </summary>
        const String ApiKey = "test-key";

        readonly HttpListener listener = new HttpListener();
        readonly FenvaVoMessageService service = new FenvaVoMessageService();
        /// <summary>
        /// Answer writes these three fields and the tests read them only after awaiting it; until a
        /// request arrives they are null.
        /// </summary>
        String path;
        String authorization;
        JObject body;

        public FenvaVoMessageServiceTests()
        {
            // Binding port 0 lets the system pick a free loopback port, because HttpListener
            // cannot choose one itself. The port is read and released so the listener can take it.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            // HttpListener prefixes must end with a slash. Every path the tests expect, such as
            // /sms/campaigns, falls under this prefix.
            var prefix = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/sms/";
            port.Stop();
            listener.Prefixes.Add(prefix);
            listener.Start();
            // The variable is set only after Start, so anything that reads it finds a listener
            // already running.
            Environment.SetEnvironmentVariable("SMSTO_API_URL", prefix);
        }

        public void Dispose()
        {
            // Clearing the variable keeps later code in the process from seeing the prefix of a
            // listener that is about to close.
            Environment.SetEnvironmentVariable("SMSTO_API_URL", null);
            listener.Close();
        }

        // Answers the next request with the given JSON, after recording its path, Authorization header and body.
        async Task Answer(String json)
        {
            // Serves exactly one request. A test that starts Answer but never causes a post would
            // wait here forever.
            var context = await listener.GetContextAsync();
            Assert.Equal("POST", context.Request.HttpMethod);
            path = context.Request.Url.AbsolutePath;
            authorization = context.Request.Headers["Authorization"];
            // JObject.Parse throws if the body is not a JSON object. That fault surfaces when the
            // test awaits the task.
            body = JObject.Parse(await new StreamReader(context.Request.InputStream).ReadToEndAsync());
            var answer = Encoding.UTF8.GetBytes(json);
            context.Response.ContentType = "application/json";
            await context.Response.OutputStream.WriteAsync(answer);
            // Closing the response completes it, so the awaiting SendAsync receives the JSON
            // answer.
            context.Response.Close();
        }

        void AssertPosted(String expectedPath, String senderId, String callbackUrl)
        {
            Assert.Equal(expectedPath, path);
            Assert.Equal("Token " + ApiKey, authorization);
            // Casting a missing property to String gives null, so passing null here asserts that
            // the field is absent or null.
            Assert.Equal(senderId, (String)body["sender_id"]);
            Assert.Equal(callbackUrl, (String)body["callback_url"]);
        }

        [Fact]
        public async Task SingleMessageIsPostedToSms()
        {
            // The task is not awaited yet, so the listener is waiting before SendAsync posts.
            // Awaiting it after SendAsync surfaces any failure inside Answer.
            var answered = Answer("{\"success\":true,\"message\":\"Message queued\",\"message_id\":\"m-1\"}");
            var response = await service.SendAsync(ApiKey, new SingleMessageRequest { Message = "Hello", To = "+15550000000", SenderId = "SMS.to", CallbackUrl = "http://example.test/cb" });
            await answered;

            // Expects only the path /sms/sms. The route segment is what tells each message kind
            // apart.
            AssertPosted("/sms/sms", "SMS.to", "http://example.test/cb");
            Assert.Equal("Hello", (String)body["message"]);
            Assert.Equal("+15550000000", (String)body["to"]);
            Assert.True(response.Success);
            Assert.Equal("Message queued", response.Message);
            Assert.Equal("m-1", response.MessageId);
        }

        [Fact]
        public async Task FlashMessageIsPostedToFlash()
        {
            var answered = Answer("{\"success\":true,\"message\":\"Flash queued\",\"message_id\":\"f-1\"}");
            var response = await service.SendAsync(ApiKey, new FlashMessageRequest { Message = "Flash", To = "+15550000002", SenderId = "FenvaVo", CallbackUrl = "http://example.test/flash" });
            await answered;

            AssertPosted("/sms/flash", "FenvaVo", "http://example.test/flash");
            Assert.Equal("Flash", (String)body["message"]);
            Assert.Equal("+15550000002", (String)body["to"]);
            Assert.True(response.Success);
            Assert.Equal("Flash queued", response.Message);
            Assert.Equal("f-1", response.MessageId);
        }

        [Fact]
        public async Task CampaignIsPostedToCampaignsWithEveryNumber()
        {
            var numbers = new[] { "+15550000001", "+15550000003", "+15550000004" };
            var answered = Answer("{\"success\":true,\"message\":\"3 messages queued\",\"campaign_id\":\"c-1\"}");
            var response = await service.SendAsync(ApiKey, new CampaignMessageRequest { Message = "Campaign", To = numbers, SenderId = "SMS.to", CallbackUrl = "http://example.test/c" });
            await answered;

            AssertPosted("/sms/campaigns", "SMS.to", "http://example.test/c");
            Assert.Equal("Campaign", (String)body["message"]);
            // Array equality checks order as well as content, so the numbers must be posted in the
            // order given.
            Assert.Equal(numbers, body["to"].ToObject<String[]>());
            Assert.True(response.Success);
            Assert.Equal("3 messages queued", response.Message);
            Assert.Equal("c-1", response.CampaignId);
        }

        [Fact]
        public async Task PersonalisedMessageIsPostedToPersonalised()
        {
            var answered = Answer("{\"success\":true,\"message\":\"Personalised queued\"}");
            var response = await service.SendAsync(ApiKey, new PersonalisedMessageRequest { Messages = new[] { new PersonalisedMessage { Message = "Hi Ann", To = "+15550000005" }, new PersonalisedMessage { Message = "Hi Bob", To = "+15550000007" } }, SenderId = "SMS.to", CallbackUrl = "http://example.test/p" });
            await answered;

            AssertPosted("/sms/personalised", "SMS.to", "http://example.test/p");
            Assert.Equal("Hi Ann", (String)body["messages"][0]["message"]);
            Assert.Equal("+15550000005", (String)body["messages"][0]["to"]);
            Assert.Equal("Hi Bob", (String)body["messages"][1]["message"]);
            Assert.Equal("+15550000007", (String)body["messages"][1]["to"]);
            Assert.True(response.Success);
            Assert.Equal("Personalised queued", response.Message);
        }

        [Fact]
        public async Task ScheduledMessageIsPostedToSchedule()
        {
            // This DateTime has Unspecified kind. The assertion on scheduled_for expects Json.NET
            // to read back the same value.
            var when = new DateTime(2026, 12, 24, 9, 30, 0);
            var answered = Answer("{\"success\":true,\"message\":\"Message scheduled\"}");
            var response = await service.SendAsync(ApiKey, new ScheduledMessageRequest { Messages = new[] { new ScheduledMessage { Message = "Later", To = "+15550000006" }, new ScheduledMessage { Message = "Later too", To = "+15550000008" } }, ScheduledFor = when, Timezone = TimeZoneInfo.Utc, SenderId = "SMS.to", CallbackUrl = "http://example.test/s" });
            await answered;

            AssertPosted("/sms/schedule", "SMS.to", "http://example.test/s");
            Assert.Equal("Later", (String)body["messages"][0]["message"]);
            Assert.Equal("+15550000006", (String)body["messages"][0]["to"]);
            Assert.Equal("Later too", (String)body["messages"][1]["message"]);
            Assert.Equal("+15550000008", (String)body["messages"][1]["to"]);
            Assert.Equal(when, (DateTime)body["scheduled_for"]);
            // Expects the time zone's Id string, which for TimeZoneInfo.Utc is "UTC".
            Assert.Equal(TimeZoneInfo.Utc.Id, (String)body["timezone"]);
            Assert.True(response.Success);
            Assert.Equal("Message scheduled", response.Message);
        }

        [Fact]
        public async Task NullRequestPostsNoneAndAFailedAnswerComesBack()
        {
            var answered = Answer("{\"success\":false,\"message\":\"message is required\"}");
            // The cast picks which SendAsync overload receives the null request.
            var response = await service.SendAsync(ApiKey, (SingleMessageRequest)null);
            await answered;

            // Formatting.None gives compact JSON, so the exact string comparison does not depend
            // on whitespace.
            Assert.Equal("{\"request\":\"none\"}", body.ToString(Newtonsoft.Json.Formatting.None));
            // The failed answer comes back as a response object with Success false, not as an
            // exception.
            Assert.False(response.Success);
            Assert.Equal("message is required", response.Message);
        }
    }
}
