/*
 * Exercises the file-based translator and the location retriever with small in-process fakes.
 * Translator() writes English and Arabic translation files into a fresh temporary directory. It
 * registers them plus a French entry whose file is never written, installs the result as the
 * global translator, and returns it with a messaging fake that records each sent message. The
 * translator tests switch languages and then read texts, direction and the recorded messages; the
 * location test needs no translator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using GarmeRia.Device.Models;
using GarmeRia.Device.Services;
using GarmeRia.FileSystem.NetStandard;
using GarmeRia.Messaging.Common;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Package.Translator;
using GarmeRia.Package.TranslatorFileSystem;
using Xunit;

namespace QuaviVio.Tests
{
    public class DeviceTranslatorTests
    {
        /// <summary>
        /// Keeps each message passed to Send in Sent, in call order; subscriptions are ignored, so
        /// nothing is called back and tests inspect Sent instead.
        /// </summary>
        class Messages : IMessagingService
        {
            public List<MessageBase> Sent { get; } = new List<MessageBase>();
            public void Send<T>(T message, MessagingThread thread = MessagingThread.Current) where T : MessageBase => Sent.Add(message);
            public void Subscribe<T>(object subscriber, Action<IMessagingService, T> callback) where T : MessageBase { }
            public void Unsubscribe<T>(object subscriber) where T : MessageBase { }
        }

        class Files : FileSystemMobileNetStandardBase
        {
            public override string GetAppDirectory() => Path.GetTempPath();
            public override string GetPublicDirectory() => Path.GetTempPath();
            public override string GetBundledResourceUri() => null;
            public override byte[] ReadBundledResource(string file) => null;
        }

        class Device : DeviceInfoBase
        {
            public override string Fingerprint => null;
            public override string InstallSource => null;
            public override string Product => null;
            public override string Serial => null;
            public override string Sdk => null;
            public override string SdkId => null;
            public override string Uuid => null;
            public override string Os => "Linux";
        }

        /// <summary>
        /// Overrides only the enabled flag and the settings opener, so a lookup runs through the
        /// base class with location reported as enabled.
        /// </summary>
        class Locator : LocationRetrieverBase
        {
            public override bool IsLocationEnabled => true;
            public override bool OpenLocationSettings() => false;
        }

        static (TranslatorFileSystem, Messages) Translator()
        {
            // A new subdirectory per call keeps each test's translation files apart from those of
            // any other test.
            var dir = Directory.CreateTempSubdirectory().FullName;
            // Each file holds the language, its flow direction and a Resources map from key to
            // text; dialog.ok is the only key defined.
            File.WriteAllText(Path.Combine(dir, "en.json"), "{\"Language\":\"en\",\"FlowDirection\":\"ltr\",\"Resources\":{\"dialog.ok\":\"OK!\"}}");
            File.WriteAllText(Path.Combine(dir, "ar.json"), "{\"Language\":\"ar\",\"FlowDirection\":\"rtl\",\"Resources\":{\"dialog.ok\":\"حسنا\"}}");
            var messages = new Messages();
            var translator = new TranslatorFileSystem(new Files(), messages, new Device());
            translator.LoadTranslationFile("en", "English", "ltr", dir, "en.json");
            translator.LoadTranslationFile("ar", "Arabic", "rtl", dir, "ar.json");
            // missing.json is never written, so a later switch to fr has no file to read.
            translator.LoadTranslationFile("fr", "Français", "ltr", dir, "missing.json");
            // The static Translate and QuickTranslate members used in the assertions read through
            // the translator installed here.
            Translate.SetTranslator(translator);
            return (translator, messages);
        }

        [Fact]
        public async Task Switching_language_changes_texts_direction_and_announces_it()
        {
            var (translator, messages) = Translator();
            Assert.True(await translator.SetLanguageAsync("en"));
            Assert.Equal("OK!", QuickTranslate.DialogOk);

            Assert.True(await translator.SetLanguageAsync("ar"));
            // QuickTranslate is told of the switch before its properties are read again.
            QuickTranslate.LanguageChanged();

            Assert.Equal("حسنا", QuickTranslate.DialogOk);
            // Neither file defines a cancel text, so the expected value is the default "Cancel".
            Assert.Equal("Cancel", QuickTranslate.DialogCancel);
            Assert.Equal(LanguageDirection.RightToLeft, Translate.GetLanguageDirection());
            // The last recorded message must be the change announcement naming ar.
            Assert.Equal("ar", Assert.IsType<LanguageChangeMessage>(messages.Sent[^1]).Current.Culture);
        }

        [Fact]
        public async Task A_language_whose_file_cannot_be_read_keeps_the_current_one()
        {
            var (translator, messages) = Translator();
            await translator.SetLanguageAsync("en");

            // fr's file does not exist and de was never registered, so both switches must report
            // false.
            Assert.False(await translator.SetLanguageAsync("fr"));
            Assert.False(await translator.SetLanguageAsync("de"));

            Assert.Equal("en", translator.GetLoadedCulture());
            Assert.Equal("OK!", Translate.GetTranslation("dialog.ok", "OK"));
            // Only the successful switch to en sent a message; the two failed switches add none.
            Assert.Single(messages.Sent);
        }

        [Fact]
        public async Task A_location_lookup_that_yields_nothing_is_a_retrieving_error()
        {
            var response = await new Locator().GetLocationAsync(timeout: TimeSpan.FromSeconds(10));

            Assert.Equal(LocationError.RetrievingException, response.Error);
            Assert.Null(response.Location);
        }
    }
}
