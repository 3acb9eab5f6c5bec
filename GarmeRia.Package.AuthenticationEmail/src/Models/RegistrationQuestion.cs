/*
 * Pairs one registration question with its answer as plain strings.
 */
namespace GarmeRia.Package.AuthenticationEmail.Models
{
    public class RegistrationQuestion
    {
        public string Question { get; set; }
        public string Answer { get; set; }
    }
}
