using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace QuaviVio.Tests
{
    public class ServerTests
    {
        static StringContent Json(string json) => new StringContent(json, Encoding.UTF8, "application/json");

        static string Register(string code) =>
            "{\"ConfirmationCode\":\"" + code + "\",\"User\":{\"MobileNumber\":\"254722334455\",\"Password\":\"secret99\",\"Country\":\"Kenya\"}}";

        [Fact]
        public async Task RegisterIsRefusedWithAWrongConfirmationCode()
        {
            await using var server = await Server.BackendServer.StartAsync(new[] { "--rest-port", "0", "--grpc-port", "0" });
            using var client = new HttpClient();
            await client.PostAsync(server.RestUrl + "/api/users/confirm/send", Json("{\"MobileNumber\":\"254722334455\",\"Mode\":1}"));
            var code = server.Store.Codes["254722334455"].Code;

            var refused = await client.PostAsync(server.RestUrl + "/api/users/register", Json(Register(code == "123456" ? "654321" : "123456")));
            var accepted = await client.PostAsync(server.RestUrl + "/api/users/register", Json(Register(code)));

            Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
            Assert.Equal(HttpStatusCode.OK, accepted.StatusCode);
        }
    }
}
