using System.Threading.Tasks;
using Xunit;
using static QuaviVio.Tests.AppDriver;

namespace QuaviVio.Tests
{
    [Collection("App")]
    public class SignInJobTests
    {
        [Fact]
        public async Task StartWithANewNumberLeadsToRegistration()
        {
            await using var server = await StartServerAsync();
            var screen = await RunAsync(server, NewDataDirectory(),
                When(@"\[(\d+)\] picker", "pick $1 1"),
                Type("(Phone Number)", "722334455"),
                Tap("button \"Start\""),
                When("I was referred by a friend"));
            Assert.Contains("Register now!", screen);
        }
    }
}
