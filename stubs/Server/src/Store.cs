// Stands in for the app's backend: its store, in memory, seeded from data.json; every answer is read from it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Server
{
    public class Store
    {
        public const int CodeRetryMax = 1001;
        const int MaxCodesPerHour = 3;
        const int MaxNumberChanges = 3;

        readonly object _lock = new object();
        readonly Action<string> _console;
        long _nextUserId = 1000;
        long _nextTransactionId = 5000;

        public SeedData Data { get; }
        public List<User> Users { get; } = new List<User>();
        public Dictionary<string, string> Sessions { get; } = new Dictionary<string, string>();
        public Dictionary<string, ConfirmationCode> Codes { get; } = new Dictionary<string, ConfirmationCode>();
        public List<TaskRecord> Tasks { get; } = new List<TaskRecord>();
        public List<LedgerEntry> Ledger { get; } = new List<LedgerEntry>();
        public List<CommunityPollData> CommunityPolls { get; }
        public List<(string SurveyId, string UserId, string Answer)> CommunityAnswers { get; } = new List<(string, string, string)>();
        public List<(string SurveyId, string UserId, string Reason)> Flags { get; } = new List<(string, string, string)>();
        public List<CommentRecord> Comments { get; } = new List<CommentRecord>();
        public List<JsonNode> ContactMessages { get; } = new List<JsonNode>();
        public Dictionary<string, JsonNode> Documents { get; } = new Dictionary<string, JsonNode>();
        public Dictionary<string, (string ContentType, byte[] Bytes)> Media { get; } = new Dictionary<string, (string, byte[])>();

        public Store(string dataFile, Action<string> console)
        {
            _console = line => { };
            Data = JsonSerializer.Deserialize<SeedData>(File.ReadAllText(dataFile), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            CommunityPolls = Data.CommunityPolls;
            foreach (var poll in CommunityPolls)
            {
                foreach (var response in poll.Responses)
                {
                    CommunityAnswers.Add((poll.Id, response.Key, response.Value));
                }
            }
            foreach (var seed in Data.Users)
            {
                var user = CreateUser(seed.MobileNumber, seed.Password, FindCountry(seed.Country), null, seed.Demographics);
                foreach (var task in Tasks.Where(t => t.UserId == user.UserId && seed.CompletedPolls.Contains(t.Survey.PollId)).ToList())
                {
                    ApplyUserPollState(user, new JsonObject { ["Id"] = task.Id, ["State"] = "Completed" });
                }
            }
            _console = console;
        }

        public T Locked<T>(Func<T> action)
        {
            lock (_lock) { return action(); }
        }

        public void Locked(Action action)
        {
            lock (_lock) { action(); }
        }

        // ---- countries, carriers, sessions ----

        public CountryData FindCountry(string nameOrCode)
        {
            if (string.IsNullOrEmpty(nameOrCode)) return null;
            return Data.Countries.FirstOrDefault(c => string.Equals(c.Name, nameOrCode, StringComparison.OrdinalIgnoreCase)
                || string.Equals(c.ShortName, nameOrCode, StringComparison.OrdinalIgnoreCase)
                || c.DialCode == nameOrCode.TrimStart('+'));
        }

        public static string Digits(string number) => new string((number ?? "").Where(char.IsDigit).ToArray());

        public (CountryData Country, CarrierData Carrier, string National) LookupNumber(string mobileNumber)
        {
            var number = Digits(mobileNumber);
            var country = Data.Countries.Where(c => number.StartsWith(c.DialCode)).OrderByDescending(c => c.DialCode.Length).FirstOrDefault();
            if (country == null) return (null, null, null);
            var national = number.Substring(country.DialCode.Length).TrimStart('0');
            if (national.Length != country.NationalLength) return (country, null, national);
            var carrier = country.Carriers.FirstOrDefault(c => c.Prefixes.Any(p => national.StartsWith(p)));
            return (country, carrier, national);
        }

        public User UserByNumber(string mobileNumber)
        {
            var number = Digits(mobileNumber);
            return number.Length == 0 ? null : Users.FirstOrDefault(u => u.MobileNumber == number);
        }

        public User UserByToken(string authorization)
        {
            if (string.IsNullOrEmpty(authorization)) return null;
            var token = authorization.Trim().Split(' ').Last();
            return Sessions.TryGetValue(token, out var userId) ? Users.FirstOrDefault(u => u.UserId == userId) : null;
        }

        public string NewSession(User user)
        {
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
            Sessions[token] = user.UserId;
            return token;
        }

        // ---- confirmation codes (the SMS gateway is this console) ----

        /// <summary>Makes up a code for the number and "sends" it; false when the number had too many codes this hour.</summary>
        public bool SendCode(string mobileNumber, string mode)
        {
            var number = Digits(mobileNumber);
            if (!Codes.TryGetValue(number, out var code))
            {
                code = new ConfirmationCode();
                Codes[number] = code;
            }
            code.SentAt.RemoveAll(t => t < DateTime.UtcNow.AddHours(-1));
            if (code.SentAt.Count >= MaxCodesPerHour) return false;
            code.Code = RandomNumberGenerator.GetInt32(100000, 1000000).ToString();
            code.Mode = mode;
            code.SentAt.Add(DateTime.UtcNow);
            _console($"SMS to +{number}: your QuaviVio confirmation code is {code.Code} ({mode})");
            return true;
        }

        /// <summary>True once for the right code of the number; the code is then used up.</summary>
        public bool TakeCode(string mobileNumber, string given)
        {
            var number = Digits(mobileNumber);
            if (string.IsNullOrEmpty(given) || !Codes.TryGetValue(number, out var code) || code.Code == null) return false;
            if (code.SentAt.Count == 0 || code.SentAt.Last() < DateTime.UtcNow.AddHours(-1)) return false;
            if (code.Code != given.Trim()) return false;
            code.Code = null;
            return true;
        }

        // ---- users ----

        public User CreateUser(string mobileNumber, string password, CountryData country, string referralCode, IDictionary<string, string> demographics)
        {
            var lookup = LookupNumber(mobileNumber);
            var user = new User
            {
                UserId = (++_nextUserId).ToString(),
                MobileNumber = Digits(mobileNumber),
                Password = password,
                Country = country ?? lookup.Country,
                Carrier = lookup.Carrier,
                CreatedDate = DateTime.UtcNow,
                ReferralCode = "QV" + Convert.ToHexString(RandomNumberGenerator.GetBytes(3)),
                ReferredBy = Users.FirstOrDefault(u => string.Equals(u.ReferralCode, referralCode, StringComparison.OrdinalIgnoreCase))?.ReferralCode
            };
            foreach (var pair in demographics ?? new Dictionary<string, string>())
            {
                user.Demographics[pair.Key] = pair.Value;
            }
            Users.Add(user);
            foreach (var survey in Data.Surveys.Where(s => s.AssignToNewUsers && SurveyIsFor(s, user)))
            {
                Tasks.Add(new TaskRecord { Id = Guid.NewGuid().ToString("N"), UserId = user.UserId, Survey = survey, CreatedDate = DateTime.UtcNow });
            }
            return user;
        }

        static bool SurveyIsFor(SurveyData survey, User user)
        {
            return IsFor(Poll(survey).TryGetProperty("Country", out var c) ? c.GetString() : null, user);
        }

        /// <summary>True when the country is the user's, or no country is set.</summary>
        public static bool IsFor(string country, User user) =>
            string.IsNullOrEmpty(country) || string.Equals(country, user.Country?.ShortName, StringComparison.OrdinalIgnoreCase);

        public Dictionary<string, object> UserInfo(User user) => new Dictionary<string, object>
        {
            ["UserId"] = user.UserId,
            ["Country"] = user.Country?.ShortName,
            ["Currency"] = user.Country?.Currency,
            ["Carrier"] = user.Carrier?.Name,
            ["CarrierId"] = user.Carrier?.Id ?? 0,
            ["MobileNumber"] = user.MobileNumber,
            ["AlternateUserId"] = long.Parse(user.UserId),
            ["LocationId"] = user.Country?.LocationId ?? 0,
            ["RegionCode"] = user.Country?.RegionCode,
            ["USDConversionRate"] = user.Country?.USDConversionRate ?? 1,
            ["PrecisionPoints"] = user.Country?.PrecisionPoints ?? 2,
            ["Demographics"] = user.Demographics
        };

        public bool CanChangeNumber(User user) =>
            user.NumberChanges.Count < MaxNumberChanges && (user.NumberChanges.Count == 0 || user.NumberChanges.Last() < DateTime.UtcNow.AddDays(-7));

        // ---- surveys and tasks ----

        public static JsonElement Poll(SurveyData survey) => survey.Definition.GetProperty("Poll");

        public SurveyData SurveyById(long pollId) => Data.Surveys.FirstOrDefault(s => s.PollId == pollId);

        public Dictionary<string, object> PollUserPoll(TaskRecord task)
        {
            var poll = Poll(task.Survey);
            var user = Users.First(u => u.UserId == task.UserId);
            string Str(string name) => poll.TryGetProperty(name, out var v) ? v.ToString() : null;
            return new Dictionary<string, object>
            {
                ["Id"] = task.Id,
                ["PollId"] = task.Survey.PollId,
                ["PollVersion"] = int.Parse(Str("Version") ?? "1"),
                ["QuestionsVersion"] = long.Parse(Str("QuestionsVersion") ?? "1"),
                ["ClientTitle"] = Str("Title"),
                ["PollTitle"] = Str("PublicName") ?? Str("Title"),
                ["TaskType"] = Str("TaskType"),
                ["ExpireTime"] = Str("ExpireDate"),
                ["CreatedDate"] = task.CreatedDate,
                ["UserId"] = long.Parse(task.UserId),
                ["DynamicRecipientListId"] = 0,
                ["Language"] = Str("DefaultLanguage"),
                ["UserGuid"] = task.UserId,
                ["PollState"] = task.State,
                ["QuestionCount"] = task.Survey.Definition.TryGetProperty("Questions", out var q) ? q.GetArrayLength() : 0,
                ["Amount"] = task.Survey.Amount,
                ["Currency"] = user.Country?.Currency,
                ["AppInstallQuestions"] = 0,
                ["TopUpText"] = task.Survey.TopUpText,
                ["TopupState"] = task.IsCreditProcessed ? "Processed" : "Pending",
                ["ProjectCategory"] = Str("TaskType")
            };
        }

        public int Completes(long pollId) => Tasks.Count(t => t.Survey.PollId == pollId && t.State == "Completed");

        public bool IsQuotaReached(SurveyData survey) => survey.TargetCount > 0 && Completes(survey.PollId) >= survey.TargetCount;

        /// <summary>Keeps a user poll state; one that arrives no longer Running closes its task, and Completed credits the amount once.</summary>
        public void ApplyUserPollState(User sender, JsonNode doc)
        {
            var id = (string)doc["Id"] ?? (string)doc["_id"];
            var state = (string)doc["State"];
            var task = Tasks.FirstOrDefault(t => t.Id == id && (sender == null || t.UserId == sender.UserId));
            if (task == null && sender != null && long.TryParse(doc["PollId"]?.ToString(), out var pollId))
            {
                task = Tasks.FirstOrDefault(t => t.UserId == sender.UserId && t.Survey.PollId == pollId && t.State == "Running");
            }
            if (task == null || string.IsNullOrEmpty(state) || state == "Running" || task.State != "Running") return;
            task.State = state;
            if (state == "Completed")
            {
                var user = Users.First(u => u.UserId == task.UserId);
                var rate = (decimal)(user.Country?.USDConversionRate ?? 1);
                Ledger.Add(new LedgerEntry
                {
                    TransactionId = ++_nextTransactionId, UserId = user.UserId, Amount = Math.Round((decimal)task.Survey.Amount * rate, 2),
                    Currency = user.Country?.Currency, Description = (string)Poll(task.Survey).GetProperty("Title").GetString(),
                    Date = DateTime.UtcNow, Type = "SurveyCredit", UserPollStateId = task.Id
                });
                _console($"credited user {user.UserId} for task {task.Id}");
            }
            task.IsCreditProcessed = true;
        }

        // ---- money ----

        public decimal Balance(User user) => Ledger.Where(l => l.UserId == user.UserId).Sum(l => l.Amount);

        public IEnumerable<PricePointData> PricePoints(User user) =>
            Data.PricePoints.Where(p => string.Equals(p.Country, user.Country?.ShortName, StringComparison.OrdinalIgnoreCase));

        /// <summary>Records a cash-out; returns the ledger entry or an error code and message.</summary>
        public (LedgerEntry Entry, int Code, string Message) CashOut(User user, long pricePointId, string recipient)
        {
            var point = PricePoints(user).FirstOrDefault(p => p.Id == pricePointId);
            if (point == null) return (null, 1, "Unknown price point");
            if (point.Description.Equals("airtime", StringComparison.OrdinalIgnoreCase) && user.Carrier?.IsCashoutSupported != true)
                return (null, 2, "Airtime is not available for your carrier");
            if (point.Description.Equals("paypal", StringComparison.OrdinalIgnoreCase) && string.IsNullOrEmpty(recipient ?? user.Demographics.GetValueOrDefault("PayPalId")))
                return (null, 3, "No PayPal account linked");
            var cost = point.Amount + point.CostPassedToUser;
            if (cost > Balance(user)) return (null, 4, "Insufficient balance");
            var entry = new LedgerEntry
            {
                TransactionId = ++_nextTransactionId, UserId = user.UserId, Amount = -cost, Currency = user.Country?.Currency,
                Description = point.Description, Date = DateTime.UtcNow, Type = "Redeem"
            };
            Ledger.Add(entry);
            _console($"cash-out {entry.TransactionId}: {cost} {entry.Currency} by {point.Description} for user {user.UserId}");
            return (entry, 0, null);
        }

        public static bool IsEmail(string text) => !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        // ---- community polls ----

        public bool HasEnded(CommunityPollData poll) => poll.EndDate <= DateTime.UtcNow;

        public bool HasAnswered(string surveyId, string userId) => CommunityAnswers.Any(a => a.SurveyId == surveyId && a.UserId == userId);

        public int ResponseCount(string surveyId) => CommunityAnswers.Count(a => a.SurveyId == surveyId);

        public Dictionary<string, object> CommunitySurvey(CommunityPollData poll, string userId) => new Dictionary<string, object>
        {
            ["Id"] = poll.Id,
            ["Country"] = poll.Country,
            ["State"] = poll.State == "Approved" && HasEnded(poll) ? "Expired" : poll.State,
            ["CreatedDate"] = poll.CreatedDate,
            ["ModifiedDate"] = poll.CreatedDate,
            ["EndDate"] = poll.EndDate,
            ["QuestionText"] = poll.QuestionText,
            ["Answers"] = poll.Answers,
            ["ResponseCount"] = ResponseCount(poll.Id),
            ["CommentCount"] = Comments.Count(c => c.SurveyId == poll.Id && c.Status == "Approved"),
            ["IsFlagged"] = Flags.Any(f => f.SurveyId == poll.Id && f.UserId == userId),
            ["IsFeatured"] = poll.IsFeatured,
            ["CreatedBy"] = poll.CreatedBy
        };

        public List<string> RejectedWordsIn(string comment) =>
            Data.RejectedWords.Where(w => Regex.IsMatch(comment ?? "", @"\b" + Regex.Escape(w) + @"\b", RegexOptions.IgnoreCase)).ToList();

        public Dictionary<string, object> Results(CommunityPollData poll)
        {
            var stats = new Dictionary<string, object>();
            var answers = CommunityAnswers.Where(a => a.SurveyId == poll.Id).ToList();
            foreach (var option in poll.Answers)
            {
                var voters = answers.Where(a => a.Answer == option).Select(a => Users.FirstOrDefault(u => u.UserId == a.UserId)).ToList();
                string Demo(User u, string key) => u?.Demographics.GetValueOrDefault(key);
                stats[option] = new Dictionary<string, object>
                {
                    ["Total"] = voters.Count,
                    ["Male"] = voters.Count(u => string.Equals(Demo(u, "Gender"), "Male", StringComparison.OrdinalIgnoreCase)),
                    ["Female"] = voters.Count(u => string.Equals(Demo(u, "Gender"), "Female", StringComparison.OrdinalIgnoreCase)),
                    ["UnknownGender"] = voters.Count(u => !new[] { "male", "female" }.Contains(Demo(u, "Gender")?.ToLowerInvariant())),
                    ["ADM1"] = voters.GroupBy(u => Demo(u, "ADM1") ?? "Unknown").ToDictionary(g => g.Key, g => g.Count()),
                    ["YearOfBirth"] = voters.GroupBy(u => Demo(u, "YearOfBirth") ?? "Unknown").ToDictionary(g => g.Key, g => g.Count())
                };
            }
            return new Dictionary<string, object>
            {
                ["question"] = poll.QuestionText,
                ["answers"] = poll.Answers,
                ["stats"] = stats,
                ["totalResponses"] = answers.Count
            };
        }
    }
}
