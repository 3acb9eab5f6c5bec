/*
 * Parses the password update reply itself. The body is deserialized into the nested Data shape,
 * and only the fields that suit the HTTP status are copied onto this response.
 */
using GarmeRia.Network.Common.Models;
using GarmeRia.NewtonSoft;

namespace GarmeRia.Package.AuthenticationEmail.Network
{
    public class ResponseUpdatePassword : ResponseSelfParse
    {
        public string SessionToken { get; set; }
        public string UserId { get; set; }
        public string Message { get; set; }
        public int mCarrierId { get; set; }

        public class Data
        {
            public string SessionToken { get; set; }
            public string UserId { get; set; }
            public string Message { get; set; }
            public int mCarrierId { get; set; }
        }

        /// <summary>
        /// A 400 copies only Message. Any other code copies SessionToken, UserId and mCarrierId and
        /// leaves Message unset; for example, a 200 with a token in the body fills SessionToken.
        /// The method returns true in both cases, so callers get no parse-failure signal from its
        /// return value.
        /// </summary>
        public override bool ParseResponse(int httpCode, string body)
        {
            this.HttpCode = httpCode;

            Data response = JsonSerializer.Deserialize<Data>(body);
            if (httpCode == 400)
            {
                this.Message = response.Message;
            }
            else
            {
                this.SessionToken = response.SessionToken;
                this.UserId = response.UserId;
                this.mCarrierId = response.mCarrierId;
            }

            return true;
        }
    }
}
