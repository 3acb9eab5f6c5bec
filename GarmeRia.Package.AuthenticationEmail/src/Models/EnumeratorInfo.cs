/*
 * Carries an enumerator's profile: identity, roles, billing and location fields and language data,
 * along with role-name constants and two skill enums. FullName is computed from the first and last
 * names, and Clone copies every stored property into a new instance.
 */
using System;
using System.Collections.Generic;

namespace GarmeRia.Package.AuthenticationEmail.Models
{
    public class EnumeratorInfo
    {
        /// <summary>
        /// Two sets of three role strings, the assigned-role text here and the registration-role
        /// text below; nothing in this class maps one set to the other.
        /// </summary>
        public const string ASSIGNED_ROLE_OPERATOR = "Interviewer";
        public const string ASSIGNED_ROLE_SUPERVISOR = "Interview Supervisor";
        public const string ASSIGNED_ROLE_MANAGER = "Interview Manager";

        public const string REGISTRATION_ROLE_OPERATOR = "Operator";
        public const string REGISTRATION_ROLE_SUPERVISOR = "Supervisor";
        public const string REGISTRATION_ROLE_MANAGER = "Manager";

        public long Id { get; set; }
        public string UserId { get; set; }
        public string OperatorId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Joins the two names with one space and then trims, so "Ana" with a null last name gives
        /// "Ana", and two nulls give an empty string.
        /// </summary>
        public string FullName { get { return String.Join(" ", new string[] { this.FirstName, this.LastName }).Trim(); } }
        public string Email { get; set; }
        public string Gender { get; set; }
        public IList<string> Roles { get; set; }
        public IList<string> RegistrationRoles { get; set; }
        public IList<int> AccountIds { get; set; }
        public IList<string> PaymentTypes { get; set; }
        public IDictionary<string, int> DisplayPrecisionPoints { get; set; }
        public string TaxId { get; set; }
        /// <summary>
        /// Defaults to true, so a new instance shows billing unless the value is set otherwise.
        /// </summary>
        public bool CanSeeBilling { get; set; } = true;
        public string Currency { get; set; }
        public string Country { get; set; }
        public string Region { get; set; }
        public bool IsBlacklisted { get; set; }
        public bool IsActive { get; set; }
        public IList<AppLanguage> AppLanguages { get; set; }
        public IList<Language> Languages { get; set; }
        public IList<RegistrationQuestion> RegistrationQuestions { get; set; }

        /// <summary>
        /// A shallow copy: the list and dictionary properties are assigned by reference, so
        /// changing Roles or Languages on the clone also changes them on the original. FullName
        /// needs no copy because it is computed.
        /// </summary>
        public EnumeratorInfo Clone()
        {
            return new EnumeratorInfo()
            {
                Id = this.Id,
                UserId = this.UserId,
                OperatorId = this.OperatorId,
                FirstName = this.FirstName,
                LastName = this.LastName,
                Email = this.Email,
                Gender = this.Gender,
                Roles = this.Roles,
                RegistrationRoles = this.RegistrationRoles,
                AccountIds = this.AccountIds,
                PaymentTypes = this.PaymentTypes,
                DisplayPrecisionPoints = this.DisplayPrecisionPoints,
                TaxId = this.TaxId,
                CanSeeBilling = this.CanSeeBilling,
                Currency = this.Currency,
                Country = this.Country,
                Region = this.Region,
                IsBlacklisted = this.IsBlacklisted,
                IsActive = this.IsActive,
                AppLanguages = this.AppLanguages,
                Languages = this.Languages,
                RegistrationQuestions = this.RegistrationQuestions
            };
        }
    }
    /// <summary>
    /// Values follow declaration order starting at 0, so Reading is 0 and Typing is 4.
    /// </summary>
    public enum LanguageSkill
    {
        Reading,
        Writen,
        Understanding,
        Spoken,
        Typing
    }

    /// <summary>
    /// Beginner is 0, Intermediate is 1 and Advanced is 2.
    /// </summary>
    public enum LanguageSkillProficiencyLevel
    {
        Beginner,
        Intermediate,
        Advanced
    }
}
