/*
 * Carries one media transfer's identifiers and upload address as plain settable strings, with no
 * logic.
 */
namespace GarmeRia.Package.Survey.Services
{
    class MediaResponse
    {
        public string TransferId { get; set; }

        public string UserReponseId { get; set; }

        public string UserPollStateId { get; set; }

        public string UploadAddress { get; set; }

    }
}
