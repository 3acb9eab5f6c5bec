// Stands in for the app's backend: the REST calls the app's jobs make (see ../shared/server.md), answered from the Store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Server
{
    public static class RestApi
    {
        static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { PropertyNamingPolicy = null, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        static IResult Json(object value, int status = 200) => Results.Json(value, JsonOptions, "application/json", status);

        static IResult Generic(int code, string message, params (string Name, string Value)[] metaData) =>
            Json(new { Code = code, Message = message, MetaData = metaData.Select(m => new { m.Name, m.Value }).ToList() });

        static async Task<JsonNode> Body(HttpContext ctx)
        {
            using var reader = new StreamReader(ctx.Request.Body, Encoding.UTF8);
            var text = await reader.ReadToEndAsync();
            return string.IsNullOrWhiteSpace(text) ? new JsonObject() : JsonNode.Parse(text);
        }

        /// <summary>A property of a JSON object by name, whatever its case (the app sends PascalCase, a few lower-case).</summary>
        static JsonNode Prop(JsonNode node, string name) =>
            (node as JsonObject)?.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value;

        static string Str(JsonNode node, string name) => Prop(node, name)?.ToString();

        static int Int(HttpContext ctx, string key, int fallback) => int.TryParse(ctx.Request.Query[key], out var v) && v > 0 ? v : fallback;

        /// <summary>The page of the list the query asks for ("page", 1-based, and its size key).</summary>
        static IEnumerable<T> Page<T>(HttpContext ctx, IEnumerable<T> list, string sizeKey = "pagesize")
        {
            var size = Int(ctx, sizeKey, 100);
            return list.Skip((Int(ctx, "page", 1) - 1) * size).Take(size);
        }

        static object Paged<T>(HttpContext ctx, IEnumerable<T> all, string sizeKey = "pagesize")
        {
            var list = all.ToList();
            var page = Int(ctx, "page", 1);
            var size = Int(ctx, sizeKey, 100);
            return new
            {
                CurrentPage = page,
                TotalPages = (list.Count + size - 1) / size,
                TotalItems = list.Count,
                ItemsPerPage = size,
                Items = Page(ctx, list, sizeKey).ToList()
            };
        }

        public static void Map(WebApplication app, Store store)
        {
            User Caller(HttpContext ctx) => store.UserByToken(ctx.Request.Headers.Authorization.ToString());

            // Calls that need a signed-in user: the session token the server issued, in the Authorization header.
            void Authed(string method, string path, Func<HttpContext, User, Task<IResult>> handler) =>
                app.MapMethods(path, new[] { method }, async (HttpContext ctx) =>
                {
                    var user = store.Locked(() => Caller(ctx));
                    return user == null ? Results.StatusCode(401) : await handler(ctx, user);
                });

            // The same for calls answered from the store alone, under its lock.
            void AuthedLocked(string method, string path, Func<HttpContext, User, IResult> handler) =>
                app.MapMethods(path, new[] { method }, (HttpContext ctx) => store.Locked(() =>
                {
                    var user = Caller(ctx);
                    return user == null ? Results.StatusCode(401) : handler(ctx, user);
                }));

            // ---------- users, sign-in (GarmeRia.Package.Authentication, GarmeRia.Package.AuthenticationPhone, QuaviVio.Core) ----------

            app.MapGet("/api/carrier/lookup", (HttpContext ctx) => store.Locked(() =>
            {
                var number = Store.Digits(ctx.Request.Query["mobilenumber"]);
                var (country, carrier, national) = store.LookupNumber(number);
                var valid = carrier != null;
                return Json(new
                {
                    internal_carrierid = carrier?.Id ?? 0,
                    country_code = country?.ShortName,
                    phone_number = "+" + number,
                    national_format = national,
                    carrier = new
                    {
                        mobile_country_code = carrier?.MobileCountryCode,
                        mobile_network_code = valid ? carrier.MobileNetworkCode : "0",
                        name = carrier?.Name,
                        type = valid ? carrier.Type : "unknown",
                        error_code = valid ? null : "60600"
                    },
                    IsCashoutSupported = carrier?.IsCashoutSupported ?? false
                });
            }));

            app.MapGet("/api/users/getbymobilenumber", (HttpContext ctx) => store.Locked(() =>
            {
                var user = store.UserByNumber(ctx.Request.Query["mobileNumber"]);
                if (user == null) return Results.Text("null", "application/json");
                var info = store.UserInfo(user);
                info.Remove("Demographics");
                info["CountryCode"] = user.Country?.DialCode;
                info["CountryShortCode"] = user.Country?.ShortName;
                return Json(info);
            }));

            app.MapPost("/api/users/confirm/send", async (HttpContext ctx) =>
            {
                var body = await Body(ctx);
                var number = Str(body, "MobileNumber");
                if (string.IsNullOrEmpty(Store.Digits(number))) return Generic(1, "A mobile number is required");
                return store.Locked(() => store.SendCode(number, Str(body, "Mode"))
                    ? Generic(0, "Sent")
                    : Generic(Store.CodeRetryMax, "Too many confirmation codes were sent to this number, try again later"));
            });

            app.MapPost("/api/users/register", async (HttpContext ctx) =>
            {
                var body = await Body(ctx);
                var userData = Prop(body, "User");
                var number = Str(userData, "MobileNumber");
                var password = Str(userData, "Password");
                return store.Locked(() =>
                {
                    if (store.UserByNumber(number) != null) return Json(new { Message = "This number is already registered" }, 409);
                    if (!store.TakeCode(number, Str(body, "ConfirmationCode"))) return Json(new { Message = "Wrong confirmation code" }, 400);
                    if ((password ?? "").Length < 6) return Json(new { Message = "Password too short" }, 400);
                    var demographics = (Prop(userData, "Demographics") as JsonObject)?.ToDictionary(p => p.Key, p => p.Value?.ToString());
                    var user = store.CreateUser(number, password, store.FindCountry(Str(userData, "Country")), Str(body, "ReferralCode"), demographics);
                    Console.WriteLine($"registered user {user.UserId} +{user.MobileNumber}");
                    return Json(new { SessionToken = store.NewSession(user), UserId = user.UserId });
                });
            });

            app.MapPost("/api/users/login", async (HttpContext ctx) =>
            {
                var body = await Body(ctx);
                return store.Locked(() =>
                {
                    var user = store.UserByNumber(Str(body, "MobileNumber"));
                    if (user == null || user.Password != Str(body, "Password")) return Results.StatusCode(404);
                    return Json(new { SessionToken = store.NewSession(user), UserId = user.UserId });
                });
            });

            app.MapPost("/api/users/resetpassword", async (HttpContext ctx) =>
            {
                var body = await Body(ctx);
                var userData = Prop(body, "User");
                var password = Str(userData, "Password");
                return store.Locked(() =>
                {
                    var user = store.UserByNumber(Str(userData, "MobileNumber"));
                    if (user == null) return Results.StatusCode(404);
                    if (!store.TakeCode(user.MobileNumber, Str(body, "ConfirmationCode")) || (password ?? "").Length < 6) return Json(new { Message = "Wrong confirmation code" });
                    user.Password = password;
                    return Json(new { SessionToken = store.NewSession(user), UserId = user.UserId });
                });
            });

            Authed("POST", "/api/users/updatemobilenumber", async (ctx, user) =>
            {
                var body = await Body(ctx);
                var number = Str(Prop(body, "User"), "MobileNumber");
                return store.Locked(() =>
                {
                    if (!store.CanChangeNumber(user)) return Json(new { Message = "Number changes are locked" }, 403);
                    if (store.UserByNumber(number) != null) return Json(new { Message = "This number is already registered" }, 409);
                    if (!store.TakeCode(number, Str(body, "ConfirmationCode"))) return Json(new { Message = "Wrong confirmation code" }, 400);
                    var lookup = store.LookupNumber(number);
                    user.MobileNumber = Store.Digits(number);
                    user.Carrier = lookup.Carrier ?? user.Carrier;
                    user.NumberChanges.Add(DateTime.UtcNow);
                    return Json(new { SessionToken = store.NewSession(user), UserId = user.UserId });
                });
            });

            AuthedLocked("GET", "/api/users/updatemobilenumberinfo", (ctx, user) => Json(new
            {
                CountOfUpdates = user.NumberChanges.Count,
                CanUpdate = store.CanChangeNumber(user),
                LastUpdate = user.NumberChanges.Count == 0 ? (DateTime?)null : user.NumberChanges.Last()
            }));

            AuthedLocked("GET", "/api/users/isquavivioappuser", (ctx, user) =>
                Json(new { IsRegistered = store.UserByNumber(ctx.Request.Query["mobileNumber"]) != null }));

            AuthedLocked("GET", "/api/users", (ctx, user) =>
            {
                var info = store.UserInfo(user);
                if (ctx.Request.Query["includeDemographics"] == "false") info.Remove("Demographics");
                return Json(info);
            });

            Authed("POST", "/api/users/save", async (ctx, user) =>
            {
                var body = await Body(ctx);
                var data = Prop(body, "Data");
                if (data is JsonValue) data = JsonNode.Parse(data.ToString());
                var demographics = Prop(data, "Demographics") as JsonObject;
                if (demographics == null) return Generic(1, "No user data");
                return store.Locked(() =>
                {
                    foreach (var pair in demographics) user.Demographics[pair.Key] = pair.Value?.ToString();
                    return Generic(0, "Success");
                });
            });

            app.MapPost("/api/users/contactus", async (HttpContext ctx) =>
            {
                var body = await Body(ctx);
                var form = Prop(body, "formData");
                if (form == null) return Generic(1, "No form data");
                return store.Locked(() =>
                {
                    form = form.DeepClone();
                    form["ReceivedFrom"] = Caller(ctx)?.UserId;
                    form["ReceivedAt"] = DateTime.UtcNow;
                    store.ContactMessages.Add(form);
                    Console.WriteLine($"contact message {store.ContactMessages.Count} from {Str(form, "MobileNumber")}: {Str(form, "Additional Comments")}");
                    return Generic(0, "Success");
                });
            });

            AuthedLocked("GET", "/api/users/v2/getMyReferralCode", (ctx, user) => Json(user.ReferralCode));

            AuthedLocked("GET", "/api/friends/referred/{code}", (ctx, user) =>
            {
                var code = (string)ctx.Request.RouteValues["code"];
                if (!string.Equals(code, user.ReferralCode, StringComparison.OrdinalIgnoreCase)) return Results.StatusCode(404);
                return Json(store.Users.Where(u => u.ReferredBy == user.ReferralCode).Select(u => new
                {
                    u.MobileNumber,
                    CreateDate = u.CreatedDate,
                    CompletedSurveyCount = store.Tasks.Count(t => t.UserId == u.UserId && t.State == "Completed").ToString()
                }).ToList());
            });

            // ---------- tasks and uploads (QuaviVio.Core) ----------

            AuthedLocked("GET", "/api/quavivio/surveys", (ctx, user) =>
            {
                string state = ctx.Request.Query["state"];
                var tasks = store.Tasks.Where(t => t.UserId == user.UserId && (string.IsNullOrEmpty(state) || t.State == state));
                return Json(Paged(ctx, tasks.Select(store.PollUserPoll), "pageSize"));
            });

            AuthedLocked("GET", "/api/quavivio/surveystates", (ctx, user) =>
            {
                var ids = ctx.Request.Query["surveyIds"].ToArray();
                return Json(store.Tasks.Where(t => t.UserId == user.UserId && ids.Contains(t.Id)).Select(t => new
                {
                    UserPollStateId = t.Id,
                    PollId = t.Survey.PollId.ToString(),
                    PollState = t.State,
                    t.IsCreditProcessed
                }).ToList());
            });

            AuthedLocked("GET", "/api/quavivio/lastsurveys", (ctx, user) =>
                Json(Paged(ctx, store.Tasks.Where(t => t.UserId == user.UserId).OrderByDescending(t => t.CreatedDate).Select(store.PollUserPoll))));

            foreach (var kind in new[] { "app-userpollstate", "app-userpollstate-bk", "app-userresponse" })
            {
                Authed("POST", "/api/couchdb/" + kind, (ctx, user) => StoreDocument(ctx, user, kind));
                Authed("PUT", "/api/couchdb/" + kind, (ctx, user) => StoreDocument(ctx, user, kind));
            }

            async Task<IResult> StoreDocument(HttpContext ctx, User user, string kind)
            {
                var doc = await Body(ctx);
                var id = Str(doc, "_id") ?? Str(doc, "Id");
                if (string.IsNullOrEmpty(id)) return Json(new { error = "bad_request", reason = "document has no _id" }, 400);
                return store.Locked(() =>
                {
                    var key = kind + "/" + id;
                    var revision = store.Documents.TryGetValue(key, out var old) ? int.Parse(((string)old["_rev"]).Split('-')[0]) + 1 : 1;
                    doc["_rev"] = $"{revision}-{Guid.NewGuid():N}";
                    store.Documents[key] = doc;
                    if (kind == "app-userpollstate") store.ApplyUserPollState(user, doc);
                    return Json(new { ok = true, id, rev = (string)doc["_rev"] });
                });
            }

            Authed("POST", "/api/quavivio/upload", async (ctx, user) =>
            {
                var (fileName, contentType, bytes) = await Multipart.ReadFile(ctx.Request);
                if (bytes == null) return Json(new { Message = "No file part" }, 400);
                var id = Guid.NewGuid().ToString("N");
                store.Locked(() => store.Media[id] = (contentType, bytes));
                Console.WriteLine($"media {id}: {fileName} ({contentType}, {bytes.Length} bytes) from user {user.UserId}");
                var request = ctx.Request;
                return Json(new { UploadAddress = $"{request.Scheme}://{request.Host}/media/{id}/{Uri.EscapeDataString(fileName ?? "file")}" });
            });

            app.MapGet("/media/{id}/{name}", (string id, string name) => store.Locked(() =>
                store.Media.TryGetValue(id, out var media) ? Results.Bytes(media.Bytes, media.ContentType ?? "application/octet-stream") : Results.NotFound()));

            AuthedLocked("GET", "/api/quota/findopen", (ctx, user) =>
                Json(string.Join(",", store.Tasks.Where(t => t.UserId == user.UserId && t.State == "Running" && !store.IsQuotaReached(t.Survey)).Select(t => t.Survey.PollId))));

            foreach (var method in new[] { "PUT", "POST" })
            {
                Authed(method, "/api/quota/check", async (ctx, user) =>
                {
                    var body = await Body(ctx);
                    var survey = long.TryParse(Str(body, "PollId"), out var pollId) ? store.SurveyById(pollId) : null;
                    if (survey == null) return Results.StatusCode(404);
                    return store.Locked(() => Json(new { IsQuotaReached = store.IsQuotaReached(survey) }));
                });
            }

            // ---------- money (QuaviVio.Core) ----------

            AuthedLocked("GET", "/api/billing/balance", (ctx, user) =>
                Json(new[] { new { Sum = store.Balance(user), Currency = user.Country?.Currency } }));

            AuthedLocked("GET", "/api/billing/v2/earnings", (ctx, user) =>
                Json(store.Ledger.Where(l => l.UserId == user.UserId).OrderByDescending(l => l.Date).Select(l => new
                {
                    l.TransactionId, l.Amount, l.Currency, l.Description, l.Date, l.Type,
                    TransactionState = "Completed", l.UserPollStateId, IsPending = false, IsFail = false
                }).ToList()));

            AuthedLocked("GET", "/api/billing/pricepointswithgcodes", (ctx, user) =>
                Json(Page(ctx, store.PricePoints(user)).Select(p => new
                {
                    p.Id, p.Amount, p.CostPassedToUser, p.CarrierBillingProviderId, Currency = user.Country?.Currency, p.Description,
                    IsValid = !p.Description.Equals("airtime", StringComparison.OrdinalIgnoreCase) || user.Carrier?.IsCashoutSupported == true
                }).ToList()));

            Authed("POST", "/api/billing/topup/send", async (ctx, user) =>
            {
                var body = await Body(ctx);
                var pricePointId = long.TryParse(Str(body, "Id"), out var id) ? id : 0;
                return store.Locked(() =>
                {
                    var (entry, code, message) = store.CashOut(user, pricePointId, Str(body, "RecipientId"));
                    if (entry == null) return Json(new { Code = code, Message = message }, 400);
                    var redeemUrl = entry.Description.Equals("global reward", StringComparison.OrdinalIgnoreCase)
                        ? $"{ctx.Request.Scheme}://{ctx.Request.Host}/redeem/{entry.TransactionId}" : null;
                    return Json(new { transactionId = entry.TransactionId, redeemUrl });
                });
            });

            AuthedLocked("GET", "/api/users/checkpaypalid", (ctx, user) =>
            {
                string paypalId = ctx.Request.Query["paypalId"];
                string error = null;
                if (!Store.IsEmail(paypalId)) error = "This is not a valid PayPal email address";
                else if (store.Users.Any(u => u != user && string.Equals(u.Demographics.GetValueOrDefault("PayPalId"), paypalId, StringComparison.OrdinalIgnoreCase)))
                    error = "This PayPal account is already linked to another user";
                return Json(new { paypalId, error });
            });

            // ---------- community polls (GarmeRia.Package.CommunityPolls) ----------

            AuthedLocked("GET", "/api/communitysurvey/surveys", (ctx, user) =>
            {
                var open = store.CommunityPolls.Where(p => p.State == "Approved" && !store.HasEnded(p)
                    && !store.HasAnswered(p.Id, user.UserId) && Store.IsFor(p.Country, user));
                int Responses(CommunityPollData p) => store.ResponseCount(p.Id);
                switch ((string)ctx.Request.Query["order"])
                {
                    case "NewDesc": open = open.OrderBy(p => p.CreatedDate); break;
                    case "Popular": open = open.OrderByDescending(Responses); break;
                    case "PopularDesc": open = open.OrderBy(Responses); break;
                    case "Asc": open = open.OrderBy(p => p.QuestionText); break;
                    case "Desc": open = open.OrderByDescending(p => p.QuestionText); break;
                    default: open = open.OrderByDescending(p => p.CreatedDate); break;
                }
                return Json(Collection(ctx, open, user));
            });

            AuthedLocked("GET", "/api/communitysurvey/usersurveys", (ctx, user) =>
                Json(Collection(ctx, store.CommunityPolls.Where(p => p.CreatedBy == user.UserId).OrderByDescending(p => p.CreatedDate), user)));

            AuthedLocked("GET", "/api/communitysurvey/pastsurveys", (ctx, user) =>
                Json(Collection(ctx, store.CommunityPolls.Where(p => p.State != "ReadyForApproval"
                    && (store.HasEnded(p) || store.HasAnswered(p.Id, user.UserId))).OrderByDescending(p => p.EndDate), user)));

            object Collection(HttpContext ctx, IEnumerable<CommunityPollData> polls, User user)
            {
                var list = polls.ToList();
                return new
                {
                    TotalItems = list.Count,
                    Surveys = Page(ctx, list).Select(p => store.CommunitySurvey(p, user.UserId)).ToList(),
                    AccessDemographic = new Dictionary<string, string> { ["ACCEPTED_COMMUNITY_TC_KEY"] = user.Demographics.GetValueOrDefault("ACCEPTED_COMMUNITY_TC_KEY") }
                };
            }

            AuthedLocked("GET", "/api/communitysurvey/surveyanswers", (ctx, user) =>
            {
                var mine = store.CommunityAnswers.Where(a => a.UserId == user.UserId).Select(a => new { a.SurveyId, a.Answer }).ToList();
                return mine.Count == 0 ? Results.StatusCode(404) : Json(mine);
            });

            Authed("POST", "/api/communitysurvey/submitanswer", async (ctx, user) =>
            {
                var body = await Body(ctx);
                var surveyId = Str(body, "SurveyId");
                var answer = Str(body, "Answer");
                return store.Locked(() =>
                {
                    var poll = store.CommunityPolls.FirstOrDefault(p => p.Id == surveyId);
                    if (poll == null || poll.State != "Approved" || store.HasEnded(poll)) return Json(new { Code = 1, Message = "This poll is not open" }, 400);
                    if (!poll.Answers.Contains(answer)) return Json(new { Code = 2, Message = "Not one of the poll's answers" }, 400);
                    if (store.HasAnswered(surveyId, user.UserId)) return Json(new { Code = 3, Message = "Already answered" }, 409);
                    store.CommunityAnswers.Add((surveyId, user.UserId, answer));
                    return Generic(0, "Success");
                });
            });

            Authed("POST", "/api/communitysurvey/flagsurvey", async (ctx, user) =>
            {
                var body = await Body(ctx);
                var surveyId = Str(body, "SurveyId");
                return store.Locked(() =>
                {
                    if (!store.CommunityPolls.Any(p => p.Id == surveyId)) return Results.StatusCode(404);
                    store.Flags.Add((surveyId, user.UserId, Str(body, "Reason")));
                    Console.WriteLine($"poll {surveyId} flagged by user {user.UserId}: {Str(body, "Reason")}");
                    return Generic(0, "Success");
                });
            });

            AuthedLocked("GET", "/api/communitysurvey/surveyresult/{id}", (ctx, user) =>
            {
                var poll = store.CommunityPolls.FirstOrDefault(p => p.Id == (string)ctx.Request.RouteValues["id"]);
                return poll == null ? Results.StatusCode(404) : Json(store.Results(poll));
            });

            AuthedLocked("GET", "/api/communitysurvey/comments", (ctx, user) =>
            {
                string surveyId = ctx.Request.Query["surveyid"];
                var list = store.Comments.Where(c => c.SurveyId == surveyId && c.Status == "Approved").OrderByDescending(c => c.DateCreated).ToList();
                var question = store.CommunityPolls.FirstOrDefault(p => p.Id == surveyId);
                return Json(new
                {
                    Comments = Page(ctx, list).Select(c => new
                    {
                        _id = c.Id, _rev = "1", c.Comment,
                        UserResponse = store.CommunityAnswers.FirstOrDefault(a => a.SurveyId == surveyId && a.UserId == c.UserId).Answer,
                        c.UserId, UserName = (string)null, c.UserNumber, c.DateCreated, c.Status,
                        BadWords = new object[0], Votes = new Dictionary<string, int>(), QuestionText = question?.QuestionText,
                        Country = question?.Country, ThumbsUp = 0
                    }).ToList(),
                    TotalItems = list.Count
                });
            });

            Authed("POST", "/api/communitysurvey/savecomment", async (ctx, user) =>
            {
                var body = await Body(ctx);
                var surveyId = Str(body, "surveyid");
                var text = Str(body, "comment");
                return store.Locked(() =>
                {
                    if (!store.CommunityPolls.Any(p => p.Id == surveyId)) return Results.StatusCode(404);
                    if (string.IsNullOrWhiteSpace(text)) return Generic(1, "Empty comment");
                    var comment = new CommentRecord
                    {
                        Id = "comment-" + Guid.NewGuid().ToString("N"), SurveyId = surveyId, UserId = user.UserId, UserNumber = user.MobileNumber,
                        Comment = text, DateCreated = DateTime.UtcNow, BadWords = store.RejectedWordsIn(text)
                    };
                    comment.Status = comment.BadWords.Count == 0 ? "Approved" : "Rejected";
                    store.Comments.Add(comment);
                    return comment.Status == "Approved"
                        ? Generic(0, "Success", ("commentid", comment.Id))
                        : Generic(0, "Rejected", ("badwords", string.Join(",", comment.BadWords)), ("commentid", comment.Id));
                });
            });

            Authed("POST", "/api/communitysurvey/savesurvey", async (ctx, user) =>
            {
                var body = await Body(ctx);
                var poll = Prop(body, "Poll");
                var languageQuestion = Prop(Prop(body, "Questions")?.AsArray().FirstOrDefault(), "LanguageQuestions")?.AsArray().FirstOrDefault();
                var answers = (Prop(languageQuestion, "Answers") as JsonArray)?.Select(a => Str(a, "Category")).Where(a => !string.IsNullOrWhiteSpace(a)).ToList();
                if (string.IsNullOrWhiteSpace(Str(languageQuestion, "QuestionText")) || answers == null || answers.Count < 2)
                    return Generic(1, "A poll needs a question and at least two answers");
                return store.Locked(() =>
                {
                    var created = DateTime.UtcNow;
                    store.CommunityPolls.Add(new CommunityPollData
                    {
                        Id = Str(body, "_id") ?? "communitysurvey-" + Guid.NewGuid(),
                        Country = Str(poll, "Country") ?? user.Country?.ShortName,
                        State = "ReadyForApproval",
                        CreatedDate = created,
                        EndDate = DateTime.TryParse(Str(poll, "ExpirationDate"), out var end) ? end.ToUniversalTime() : created.AddDays(10),
                        QuestionText = Str(languageQuestion, "QuestionText"),
                        Answers = answers,
                        CreatedBy = user.UserId
                    });
                    Console.WriteLine($"community poll from user {user.UserId} waits for approval: {Str(languageQuestion, "QuestionText")}");
                    return Generic(0, "Success");
                });
            });

            // ---------- configuration, version (GarmeRia.Package.Authentication, GarmeRia.Network.Common) ----------

            app.MapGet("/api/config/appservices/{country}", (string country) => store.Locked(() =>
            {
                var known = store.FindCountry(country);
                if (known == null) return Results.StatusCode(404);
                return Json(store.Data.Services.Where(s => s.countries.Count == 0 || s.countries.Contains(known.ShortName, StringComparer.OrdinalIgnoreCase)).ToList());
            }));

            app.MapGet("/api/config/utcdate", () => Json(new { Date = DateTime.UtcNow }));

            app.MapGet("/api/application/{app}/version", (HttpContext ctx) => store.Locked(() =>
            {
                var current = store.Data.Version;
                var asked = int.TryParse(ctx.Request.Query["version"], out var v) ? v : 0;
                return Json(new { Version = current.Version, UpdateType = asked >= current.Version ? 0 : current.UpdateType, Message = asked >= current.Version ? null : current.Message });
            }));

            // ---------- the IP lookup (GarmeRia.Network.Common RequestIpData, a service of its own) ----------

            // The caller's address, and where the seeded address ranges place it.
            app.MapGet("/ip", (HttpContext ctx) =>
            {
                var address = ctx.Connection.RemoteIpAddress.IsIPv4MappedToIPv6 ? ctx.Connection.RemoteIpAddress.MapToIPv4() : ctx.Connection.RemoteIpAddress;
                var range = store.Data.IpRanges.FirstOrDefault(r => System.Net.IPNetwork.Parse(r.Network).Contains(address));
                var country = store.FindCountry(range?.CountryCode);
                return Json(new { IPAddress = address.ToString(), CountryCode = country?.ShortName, Country = country?.Name, range?.ISP });
            });
        }
    }
}
