/*
 * Maps a survey question, by its lowercased question type and form type, to a Xamarin.Forms view
 * paired with its view model. Most combinations go through CreateWebViewQuestionBrowser. It stores
 * the HTML template name on the question and has CreateQuestionDom build a full HTML document from
 * embedded resources, optional injected overrides, device size, question data, country codes and
 * translations. Location, phone type and open-URL questions get native views instead. Before the
 * document is built, GetView writes type-specific entries into the moreData dictionary, which is
 * then embedded in the page next to the question. Unsupported combinations are logged as survey
 * programming errors and give null, and config flags can append a debug panel of answers and send
 * the document through a file writer.
 */
using System;
using System.Collections.Generic;
using GarmeRia.InversionOfControl.Common;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Mobile.Web.Dom;
using GarmeRia.Device.Services;
using GarmeRia.Core.Extensions;
using GarmeRia.FileSystem.Common;
using static GarmeRia.Mobile.Web.GarmeRiaWeb;
using GarmeRia.Messaging.Common.Services;
using System.Linq;
using GarmeRia.Mobile.Web.Models;
using GarmeRia.NewtonSoft;
using GarmeRia.Package.Translator;
using System.IO;
using System.Net;
using System.Text;
using GarmeRia.Package.Survey.Extensions;
using GarmeRia.Package.Survey.Services;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using GarmeRia.Core;
using GarmeRia.Package.Survey.Models;
using Xamarin.Forms;

namespace GarmeRia.Package.Survey.Subviews
{
    /// <summary>
    /// Holds only readonly injected services. Each GetView call builds a fresh view, view model and
    /// DOM, so one factory can serve question after question. The question and moreData passed in
    /// are modified along the way.
    /// </summary>
    public class SurveyViewFactory
    {
        /// <summary>
        /// Looks up optional services (device info, the DOM override injector) at call time. It is
        /// also passed on to the view models created here.
        /// </summary>
        private readonly IInversionOfControl _ioc;
        private readonly IDeviceService _deviceService;
        /// <summary>
        /// Supplies the app directory for the debug HTML file and is passed to each web-view
        /// question model.
        /// </summary>
        private readonly IFileSystemMobile _fileSystem;
        /// <summary>
        /// Together with _mediaService and _surveyCacher, this is only passed to the web-view
        /// question view model. This class calls none of their members.
        /// </summary>
        private readonly IMessagingService _messagingService;
        private readonly IMediaService _mediaService;
        
        private readonly SurveyCacher _surveyCacher;

        /// <summary>
        /// Every dependency is required. A null for any argument throws ArgumentNullException here,
        /// so the rest of the class uses the fields without null checks.
        /// </summary>
        public SurveyViewFactory(IInversionOfControl ioc, IDeviceService deviceService, IFileSystemMobile fileSystem, IMessagingService messagingService, IMediaService mediaService, SurveyCacher surveyCacher)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _deviceService = deviceService ?? throw new ArgumentNullException(nameof(deviceService));
            _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _mediaService = mediaService ?? throw new ArgumentNullException(nameof(mediaService));
            _surveyCacher = surveyCacher ?? throw new ArgumentNullException(nameof(surveyCacher));
        }

        /// <summary>
        /// Returns the view and its view model as one pair, or null when no branch matches.
        /// pageWidth and pageHeight default to -1, which CreateQuestionDom treats as unknown.
        /// moreData is written to in place, so a caller's dictionary comes back holding the keys
        /// added here. Keys added with Add must not already be present; with a standard Dictionary,
        /// a duplicate throws.
        /// </summary>
        public Tuple<View, ViewModelBase> GetView(QuavivioSurveyContext surveyContext, OutboundQuaviVioMessage mobileQuestion, double pageWidth = -1, double pageHeight = -1, IDictionary<string, object> moreData = null)
        {           
            // A fresh dictionary when none is given lets every branch add keys without a null
            // check.
            if (moreData == null) { moreData = new Dictionary<string, object>(); }

            // Both types are lowercased so definitions match whatever their casing; for example
            // "MultiChoice" with "RadioList" reaches multichoice/radiolist. A null QuestionType
            // matches no case and ends at the closing error log.
            string questionType = mobileQuestion?.QuestionType?.ToLower();
            string formType = mobileQuestion?.FormType?.ToLower();

            switch (questionType)
            {
                // Audio and video share one template. The form type "none" is accepted alongside
                // the media-specific form type.
                case "audio":
                    if (formType == "audio" || formType == "none")
                    {
                       return CreateWebViewQuestionBrowser(
                            surveyContext,
                            mobileQuestion,
                            $"answer-audioorvideo-either.html", pageWidth,
                            pageHeight, moreData);
                    }                    
                    // This break, like the others below, sends an unsupported form type to the
                    // logging fallback after the switch, not on to another case.
                    break;
                case "chooseallthatapply":
                    if (formType == "checklist")
                    {
                       return CreateWebViewQuestionBrowser(surveyContext, mobileQuestion, $"answer-chooseallthatapply-checklist.html", pageWidth, pageHeight, moreData);
                    }                    
                    break;
                
                // Conjoint ignores the form type. AddConjointInfo gets moreData and the three key
                // names before the page is built, so whatever it stages is embedded with the
                // question.
                case "conjoint":
                    mobileQuestion.AddConjointInfo(moreData, "ConjointSets", "colNum", "colWithPercent");
                    return CreateWebViewQuestionBrowser(surveyContext, mobileQuestion, $"answer-conjoint.html", pageWidth, pageHeight, moreData);                    
                
                // Rendered natively rather than through the HTML template pipeline. The two
                // metadata values are staged in moreData, which the view model receives.
                case "getlocation":
                    mobileQuestion.AddMetaDataFromMetaData(moreData, "MaxAgeInSeconds");
                    mobileQuestion.AddMetaDataFromMetaData(moreData, "MaxDistanceInMeters");
                    // The view binds to the model through BindingContext, and the same model
                    // instance is returned as the second item of the pair.
                    var viewModelValidation = new QuestionGetLocationViewModel(_ioc, surveyContext,mobileQuestion, moreData);
                    return new Tuple<View, ViewModelBase>(new QuestionGetLocation { BindingContext = viewModelValidation }, viewModelValidation);

                case "getphonetype":
                    // Device info is resolved from the container at call time and handed to the
                    // view model as returned, with no DOM built.
                    var phoneInfo = (IDeviceInfo)_ioc.TryGet(typeof(IDeviceInfo));
                    var viewModelGetPhone = new QuestionGetPhoneTypeViewModel(phoneInfo);
                    return new Tuple<View, ViewModelBase>(new QuestionGetPhoneType { BindingContext = viewModelGetPhone }, viewModelGetPhone);

                // Each matrix form stages a different set of metadata. Checklist adds the
                // none-column flags and the per-row minimum. Radiolist adds only columns and
                // responses per column. Textbox adds the per-row minimum but no none-column flags.
                case "matrixtable":
                    switch (formType)
                        {
                            case "checklist":
                                mobileQuestion.AddMetaDataArrayFromQuestionMetaData(moreData, "Columns");
                                mobileQuestion.AddMetaDataArrayFromQuestionMetaData(moreData, "IsNoneColumns");
                                mobileQuestion.AddMetaDataFromMetaData(moreData, "ResponsesPerColumn");
                                mobileQuestion.AddMetaDataFromMetaData(moreData, "MinResponsesPerRow");

                                return CreateWebViewQuestionBrowser(
                                    surveyContext,
                                    mobileQuestion,
                                    $"answer-matrixtable-checklist.html", pageWidth,
                                    pageHeight, moreData);

                            case "radiolist":
                                mobileQuestion.AddMetaDataArrayFromQuestionMetaData(moreData, "Columns");
                                mobileQuestion.AddMetaDataFromMetaData(moreData, "ResponsesPerColumn");
                            
                                return CreateWebViewQuestionBrowser(
                                    surveyContext,
                                    mobileQuestion,
                                    $"answer-matrixtable-radiolist.html", pageWidth,
                                    pageHeight, moreData);

                            case "textbox":
                            
                                mobileQuestion.AddMetaDataArrayFromQuestionMetaData(moreData, "Columns");
                                mobileQuestion.AddMetaDataFromMetaData(moreData, "ResponsesPerColumn");
                                mobileQuestion.AddMetaDataFromMetaData(moreData, "MinResponsesPerRow");

                                return CreateWebViewQuestionBrowser(
                                    surveyContext,
                                    mobileQuestion,
                                    $"answer-matrixtable-textbox.html", pageWidth,
                                    pageHeight, moreData);

                        }                    
                    break;
                // Both spellings of this legacy type are logged as deprecated yet still rendered.
                // They use the same template and metadata as matrixtable with the checklist form.
                case "matrixtable-chooseallthatapply":
                case "matrixtablechooseallthatapply":
                    Log.SurveyProgrammingError($"{questionType} is a deprecated question type, please change to questiontype:matrixtable formtype: checklist", surveyContext.Poll.Id, surveyContext.Poll.Version, mobileQuestion.PollQuestionInstanceId, mobileQuestion.QuestionName);
                    
                    
                    // Only the checklist form renders here. Any other form is logged twice: once
                    // above as deprecated and once at the end as having no view.
                    if (formType == "checklist")
                    {
                        
                        mobileQuestion.AddMetaDataArrayFromQuestionMetaData(moreData, "Columns");
                        mobileQuestion.AddMetaDataArrayFromQuestionMetaData(moreData, "IsNoneColumns");
                        mobileQuestion.AddMetaDataFromMetaData(moreData, "ResponsesPerColumn");
                        mobileQuestion.AddMetaDataFromMetaData(moreData, "MinResponsesPerRow");

                        return CreateWebViewQuestionBrowser(
                                    surveyContext,
                                    mobileQuestion,
                                    $"answer-matrixtable-checklist.html", pageWidth,
                                    pageHeight, moreData);                                                                     

                    }                   
                    break;                    

                // Unlike the legacy checklist type, this legacy type renders the radiolist matrix
                // whatever its form type, after logging the deprecation.
                case "matrixtable-rating":
                case "matrixtablerating":
                    Log.SurveyProgrammingError($"{questionType} is a deprecated question type, please change to questiontype:matrixtable formtype: radiolist", surveyContext.Poll.Id, surveyContext.Poll.Version, mobileQuestion.PollQuestionInstanceId, mobileQuestion.QuestionName);
                    mobileQuestion.AddMetaDataArrayFromQuestionMetaData(moreData, "Columns");
                    mobileQuestion.AddMetaDataFromMetaData(moreData, "ResponsesPerColumn");
                            
                    return CreateWebViewQuestionBrowser(
                                surveyContext,
                                mobileQuestion,
                                $"answer-matrixtable-radiolist.html", pageWidth,
                                pageHeight, moreData);

                // Max-diff ignores the form type. AddMaxDiffInfo gets moreData and the three key
                // names before the page is built.
                case "maxdiff":

                    mobileQuestion.AddMaxDiffInfo(moreData, "Style", "Best", "Worst");

                    return CreateWebViewQuestionBrowser(
                       surveyContext,
                       mobileQuestion,
                       $"answer-maxdiff.html", pageWidth,
                       pageHeight, moreData);

                // Photo collection sets "media" to Photo, and the lowercased option decides which
                // of the "upload" and "take" flags are added as true. A flag that is not chosen is
                // absent rather than false.
                case "mediacollection":
                    if (formType == "file")
                    {
                        // Without this metadata key nothing is rendered. The else branch logs,
                        // then the break leads to the closing log and a null result, so two errors
                        // are recorded.
                        if (mobileQuestion.QuestionMetadata.ContainsKey("MediaCollectionOption"))
                        {
                            moreData.Add("media", "Photo");

                            // Example: "TakePhotoOnly" lowercases to takephotoonly and adds only
                            // take=true; "Both" adds upload and take.
                            var sel = mobileQuestion.QuestionMetadata["MediaCollectionOption"].ToLower();
                            switch (sel)
                            {
                                case "both":
                                    moreData.Add("upload", true);
                                    moreData.Add("take", true);                                   
                                    break;
                                case "takephotoonly":
                                    moreData.Add("take", true);                                    
                                    break;
                                case "uploadimageonly":
                                    moreData.Add("upload", true); 
                                    break;
                                // An unrecognised option is logged but does not stop rendering.
                                // The page is still built with "media" alone, so neither the
                                // upload nor the take flag is present.
                                default:
                                    Log.SurveyProgrammingError($"{questionType} - {formType} Unexpected collection option: {sel}", surveyContext.Poll.Id, surveyContext.Poll.Version, mobileQuestion.PollQuestionInstanceId, mobileQuestion.QuestionName);
                                    break;
                            }

                            if (moreData.Count > 0)
                            {
                                return CreateWebViewQuestionBrowser(
                                surveyContext,
                                mobileQuestion,
                                $"answer-mediacollection-file.html", pageWidth,
                                pageHeight, moreData);
                            }

                        }
                        else
                        {
                            Log.SurveyProgrammingError($"{questionType} - {formType} No matching MediaCollectionOption", surveyContext.Poll.Id, surveyContext.Poll.Version, mobileQuestion.PollQuestionInstanceId, mobileQuestion.QuestionName);
                        }
                        
                    }
                            
                    break;

                // The four multichoice forms each map to their own template and stage nothing
                // extra in moreData.
                case "multichoice":
                    switch (formType)
                    {
                        case "buttons":
                            return CreateWebViewQuestionBrowser(
                                surveyContext,
                                mobileQuestion,
                                $"answer-multichoice-buttons.html", pageWidth,
                                pageHeight, moreData);

                        case "dropdown":
                            return CreateWebViewQuestionBrowser(
                                surveyContext,
                                mobileQuestion,
                                $"answer-multichoice-dropdown.html", pageWidth,
                                pageHeight, moreData);

                        case "radiolist":
                            return CreateWebViewQuestionBrowser(
                                surveyContext,
                                mobileQuestion,
                                $"answer-multichoice-radiolist.html", pageWidth,
                                pageHeight, moreData);

                        case "cascading":
                            return CreateWebViewQuestionBrowser(
                                surveyContext,
                                mobileQuestion,
                                $"answer-multichoice-cascading.html", pageWidth,
                                pageHeight, moreData);
                    }
                    break;

                // Numeric questions use templates named "rating"; any other form type falls to the
                // closing log.
                case "numeric":
                    switch (formType)
                    {
                        case "sliderscale":
                            // Validation runs before the range keys are staged. If it throws, no
                            // view or DOM is produced for this question.
                            mobileQuestion.ValidateRangeInfo();
                            mobileQuestion.AddRangeInfo(moreData, "Min", "Max", "Start");
                            return CreateWebViewQuestionBrowser(
                                surveyContext,
                                mobileQuestion,
                                $"answer-rating-sliderscale.html", pageWidth,
                                pageHeight, moreData);

                        case "textarea":
                            return CreateWebViewQuestionBrowser(
                                surveyContext,
                                mobileQuestion,
                                $"answer-rating-textarea.html", pageWidth,
                                pageHeight, moreData);

                        case "textbox":
                            // The textbox form stages the MinSUM and MaxSUM bounds, while textarea
                            // stages nothing.
                            mobileQuestion.AddMetaDataFromMetaData(moreData, "MinSUM");
                            mobileQuestion.AddMetaDataFromMetaData(moreData, "MaxSUM");

                            return CreateWebViewQuestionBrowser(
                                surveyContext,
                                mobileQuestion,
                                $"answer-rating-textbox.html", pageWidth,
                                pageHeight, moreData);
                    }
                    break;
                case "numericchooseallthatapply":
                    switch (formType)                            
                        {
                            // The textlist form stages the same sum bounds as the numeric textbox.
                            // The ranking form uses the base choose-all-that-apply rating template
                            // with no extra data.
                            case "textlist":
                                mobileQuestion.AddMetaDataFromMetaData(moreData, "MinSUM");
                                mobileQuestion.AddMetaDataFromMetaData(moreData, "MaxSUM");

                                return CreateWebViewQuestionBrowser(
                                    surveyContext,
                                    mobileQuestion,
                                    $"answer-chooseallthatapplyrating-textlist.html", pageWidth,
                                    pageHeight, moreData);
                            case "ranking":                            
                               return CreateWebViewQuestionBrowser(
                                    surveyContext,
                                    mobileQuestion,
                                    $"answer-chooseallthatapplyrating.html", pageWidth,
                                    pageHeight, moreData);
                        }                   
                    break;
                case "openended":
                    // The three open-ended forms map to their own templates with no staged
                    // metadata.
                    switch (formType)
                    {                        
                        case "textarea":
                            return CreateWebViewQuestionBrowser(
                                surveyContext,
                                mobileQuestion,
                                $"answer-openended-textarea.html", pageWidth,
                                pageHeight, moreData);

                        case "textbox":
                            return CreateWebViewQuestionBrowser(
                                surveyContext,
                                mobileQuestion,
                                $"answer-openended-textbox.html", pageWidth,
                                pageHeight, moreData);

                        case "textlist":

                            return CreateWebViewQuestionBrowser(
                                surveyContext,
                                mobileQuestion,
                                $"answer-openended-textlist.html", pageWidth,
                                pageHeight, moreData);
                    }
                    break;
                // Referral and incentive questions share one template, and only for the textbox
                // form.
                case "mobilenumberreferral":
                case "mobilenumberincentive":
                    if (formType == "textbox")
                    {
                        return CreateWebViewQuestionBrowser(
                                surveyContext,
                                mobileQuestion,
                                $"answer-mobilenumber-textbox.html", pageWidth,
                                pageHeight, moreData);
                    }
                    break;
                // Open-ended choose-all-that-apply supports checklist and textbox forms; others
                // fall to the closing log.
                case "openendedchooseallthatapply":
                    switch (formType)
                    {
                        case "checklist":

                            return CreateWebViewQuestionBrowser(
                                surveyContext,
                                mobileQuestion,
                                $"answer-openendedchooseallthatapply-checklist.html", pageWidth,
                                pageHeight, moreData);

                        case "textbox":
                            return CreateWebViewQuestionBrowser(surveyContext, mobileQuestion, $"answer-openendedchooseallthatapply-textbox.html", pageWidth, pageHeight, moreData);
                    }

                    break;
                // The template names here say "multiplechoice" while the question type says
                // "multichoice". The names must match the embedded resource file names exactly.
                case "openendedmultichoice":
                    switch (formType)
                    {
                        case "dropdown":
                            return CreateWebViewQuestionBrowser(surveyContext, mobileQuestion, $"answer-openendedmultiplechoice-dropdown.html", pageWidth, pageHeight, moreData);

                        case "radiolist":
                            return CreateWebViewQuestionBrowser(surveyContext, mobileQuestion, $"answer-openendedmultiplechoice-radiolist.html", pageWidth, pageHeight, moreData);

                        case "textbox":
                            return CreateWebViewQuestionBrowser(surveyContext, mobileQuestion, $"answer-openendedmultiplechoice-textbox.html", pageWidth, pageHeight, moreData); 
                    }
                    break;
                case "openurl":
                    // Takes the URL from the message text. No DOM is built, and moreData and the
                    // page size are not used.
                    var viewModelOpenURl = new QuestionOpenUrlViewModel(mobileQuestion.Message.Text);
                    var questionViewOpenUrl = new QuestionOpenUrl { BindingContext = viewModelOpenURl };
                    // Wired after both objects exist, so the view model can reach the web view
                    // owned by the view it is bound to.
                    viewModelOpenURl.WebViewHybrid = questionViewOpenUrl.WebView;
                    return new Tuple<View, ViewModelBase>(questionViewOpenUrl, viewModelOpenURl);

                case "startrecording":
                    if (formType == "buttons")
                    {
                        return CreateWebViewQuestionBrowser(surveyContext, mobileQuestion, $"answer-startrecording-buttons.html", pageWidth, pageHeight, moreData);
                    }

                    break;
                case "video":
                    // Video accepts the "video" or "none" form and shares the audio template,
                    // adding a width and an optional poster.
                    if (formType == "video" || formType=="none")
                    {
                        // Only a known positive width is passed on. The -1 default leaves the
                        // "Width" key out entirely.
                        if (pageWidth > 0)
                        {
                            moreData.Add("Width", pageWidth);
                        }
                        
                        // When BinaryMetadata is null or lacks supportFiles, the poster lookup is
                        // skipped and the page is built without one.
                        if (mobileQuestion.BinaryMetadata != null && mobileQuestion.BinaryMetadata.ContainsKey( "supportFiles" ))
                        {
                            var bMetaDataSupport = mobileQuestion.BinaryMetadata["supportFiles"];

                            // The supportFiles value is parsed as a JSON array of support-file
                            // entries; the null-conditional checks below tolerate null entries.
                            var supprtFiles = JsonSerializer.Deserialize<List<BinaryMetadataSupportFiles>>(bMetaDataSupport);

                            foreach ( var bMetaDataSupportFiles in supprtFiles )
                            {
                                // The first entry whose IsPoster is exactly "true" (an ordinal,
                                // case-sensitive compare) and whose RequestUri is non-empty
                                // becomes the poster, and later ones are skipped. Example: entries
                                // {false}, {true,"a"}, {true,"b"} give poster "a". A poster the
                                // caller already put in moreData takes precedence over all of
                                // them.
                                if (!moreData.ContainsKey( "poster" ))
                                {
                                    if ("true".Equals(bMetaDataSupportFiles?.IsPoster))
                                    {
                                        if (!string.IsNullOrEmpty(bMetaDataSupportFiles?.RequestUri))
                                        {
                                            moreData.Add("poster", bMetaDataSupportFiles.RequestUri);
                                        }
                                    }

                                }
                            }


                        }

                        return CreateWebViewQuestionBrowser(surveyContext, mobileQuestion, $"answer-audioorvideo-either.html", pageWidth, pageHeight, moreData);
                    }
                    break;
                // Same shape as mediacollection, but "media" is Video and the option values name
                // video. It renders only for the file form.
                case "videocollection":
                    if (formType == "file")
                    {
                       
                        if (mobileQuestion.QuestionMetadata.ContainsKey("VideoCollectionOption"))
                        {
                            moreData.Add("media", "Video");

                            // Example: "UploadVideoOnly" lowercases to uploadvideoonly and adds
                            // only upload=true.
                            var sel = mobileQuestion.QuestionMetadata["VideoCollectionOption"].ToLower();
                            switch (sel)
                            {
                                case "both":
                                    moreData.Add("upload", true);
                                    moreData.Add("take", true);
                                    break;
                                case "takevideoonly":
                                    moreData.Add("take", true);
                                    break;
                                case "uploadvideoonly":
                                    moreData.Add("upload", true);
                                    break;
                                // As with photos, an unknown option is logged and the page is
                                // built with only "media" set.
                                default:
                                    Log.SurveyProgrammingError($"{questionType} - {formType} Unexpected collection option: {sel}", surveyContext.Poll.Id, surveyContext.Poll.Version, mobileQuestion.PollQuestionInstanceId, mobileQuestion.QuestionName);
                                    break;
                            }

                            if (moreData.Count > 0)
                            {
                                return CreateWebViewQuestionBrowser(
                                    surveyContext,
                                    mobileQuestion,
                                    $"answer-mediacollection-file.html", pageWidth,
                                    pageHeight, moreData);
                            }
                        }
                        else
                        {
                            Log.SurveyProgrammingError($"{questionType} - {formType} No matching MediaCollectionOption", surveyContext.Poll.Id, surveyContext.Poll.Version, mobileQuestion.PollQuestionInstanceId, mobileQuestion.QuestionName);

                        }
                    }
                    
                    break;

                // Drag-and-drop, like follow-up rating below, ignores the form type entirely.
                case "draganddrop":
                    return CreateWebViewQuestionBrowser(surveyContext, mobileQuestion, $"answer-draganddrop.html", pageWidth, pageHeight, moreData);                    
                    
                case "date":
                    // The dropdown date form uses the plain date template; the textbox form has
                    // its own.
                    switch (formType)
                    {
                        case "dropdown":
                            return CreateWebViewQuestionBrowser(surveyContext, mobileQuestion, "answer-date.html", pageWidth, pageHeight, moreData);

                        case "textbox":
                            return CreateWebViewQuestionBrowser(surveyContext, mobileQuestion, $"answer-date-textbox.html", pageWidth, pageHeight, moreData);
                    }
                    break;
                case "followuprating":
                    return CreateWebViewQuestionBrowser(surveyContext, mobileQuestion, $"answer-followup-rating.html", pageWidth, pageHeight, moreData);
            }
            // Reached by every break above and by any unknown question type. The null return tells
            // the caller that no view exists for this combination.
            Log.SurveyProgrammingError($"{questionType} - {formType} does not have a view creation point.", surveyContext.Poll.Id, surveyContext.Poll.Version, mobileQuestion.PollQuestionInstanceId, mobileQuestion.QuestionName);
            return null;
        }

        /// <summary>
        /// Writes the template name into the message metadata first, replacing any earlier value.
        /// The question object that CreateQuestionDom embeds therefore carries it, unless a
        /// questionData override replaces that object.
        /// </summary>
        private Tuple<View, ViewModelBase> CreateWebViewQuestionBrowser(QuavivioSurveyContext surveyContext, OutboundQuaviVioMessage mobileQuestion, string templateName, double screenWidth, double screenHeight, IDictionary<string, object> data)
        {
            mobileQuestion.Message.MetaData["templateName"] = templateName;
            // The resource path is QUESTIONS_PATH, a dot and the template name, for example
            // QUESTIONS_PATH + ".answer-date.html".
            var dom = CreateQuestionDom(surveyContext, mobileQuestion, $"{SurveyStringConstants.QUESTIONS_PATH}.{templateName}", screenWidth, screenHeight, data);

            // The web-view model receives the prebuilt DOM through WebViewDom plus the services it
            // needs. The view is bound to that model, and both are returned as a pair.
            var viewModelWebView = new QuestionWebViewQuestionViewModel(mobileQuestion, _ioc, _fileSystem, _messagingService, _mediaService, _surveyCacher) { WebViewDom = dom };
            return new Tuple<View, ViewModelBase>(new QuestionWebViewQuestion { BindingContext = viewModelWebView }, viewModelWebView);
        }

        /// <summary>
        /// Builds a DomHtml whose head loads styles and scripts, with the body assembled in a fixed
        /// order. That order is: survey container, body, question template, footer, device size,
        /// question data, country codes, translations, the answer-structure template, then optional
        /// debug output. The body, question, footer, question-data, country-code and translation
        /// sections can each be replaced by a named override from an IDomInterfaceInjector; without
        /// one the embedded default is used. When WriteHtmlFile is on, the result is wrapped in a
        /// DomWriter instead of returned directly.
        /// </summary>
        public IDom CreateQuestionDom(QuavivioSurveyContext survey, OutboundQuaviVioMessage question, string embededPath, double screenWidth, double screenHeight, IDictionary<string, object> data = null)
        {
            
            // Resolved on each call. When it is null, every overridable section falls back to its
            // embedded default.
            var domInterfaceInjector = ( IDomInterfaceInjector ) _ioc.TryGet( typeof( IDomInterfaceInjector ) );
            
            // The stylesheet and script paths added below are relative, and the document's base is
            // the app's local www/index.html resource.
            var myDocument = new DomHtml 
            { 
                BaseUri = WebOsHelper.GetOsResourcePath( "www/index.html" ) 
            };
            // The UTF-8 charset is declared twice: once as a meta charset and once as an
            // http-equiv Content-Type with the same encoding.
            var headMetaCharSet = new Meta();
            headMetaCharSet.Attrs.Add("charset", "UTF-8");
            myDocument.Header.Add(headMetaCharSet);

            var metaViewPort = new Meta();
            // Sizes the page to the device width at 1:1 zoom so the templates lay out for the
            // phone screen.
            metaViewPort.Attrs.Add("name", "viewport");
            metaViewPort.Attrs.Add("content", "width=device-width, initial-scale=1, shrink-to-fit=yes");
            myDocument.Header.Add(metaViewPort);

            var meta = new Meta();
            meta.Attrs.Add("http-equiv", "Content-Type");
            meta.Attrs.Add("content", "text/html; charset=UTF-8");
            myDocument.Header.Add(meta);

            // Stylesheets load in this order, so survey.css and app.css come after the bootstrap
            // sheets and win over them where selectors have equal specificity.
            myDocument.Header.Add(new Link { Href = "css/bootstrap-v4.3.1.min.css", Type = "text/css", Rel = "stylesheet" });
            myDocument.Header.Add(new Link { Href = "css/bootstrap-theme-v4.3.1.min.css", Type = "text/css", Rel = "stylesheet" });
            myDocument.Header.Add(new Link { Href = "css/survey.css", Type = "text/css", Rel = "stylesheet" });
            myDocument.Header.Add(new Link { Href = "css/app.css", Type = "text/css", Rel = "stylesheet" });


            // jQuery and popper load before bootstrap, which depends on both. Handlebars loads
            // before handlebars-helpers.
            myDocument.Header.Add(new JavaScript { Src = "js/jquery-3.5.1.min.js" });
            myDocument.Header.Add(new JavaScript { Src = "js/popper.min.js" });
            myDocument.Header.Add(new JavaScript { Src = "js/handlebars-v4.1.2.min.js" });
            
            myDocument.Header.Add(new JavaScript { Src = "js/js-helpers.js" });
            myDocument.Header.Add(new JavaScript { Src = "js/handlebars-helpers.js" });
            myDocument.Header.Add(new JavaScript { Src = "js/survey-helpers.js" });

            myDocument.Header.Add(new JavaScript { Src = "js/quavivio-process-answer.js" });
            myDocument.Header.Add(new JavaScript { Src = "js/bootstrap-v4.3.1.min.js" });
            myDocument.Header.Add(new JavaScript { Src = "js/listbox-combobox.js" });



            // An empty element with id survey is the first thing in the body.
            myDocument.Body.Add(new RawData { Data = "\n<div id=\"survey\"></div>\n" });

            if (domInterfaceInjector != null && domInterfaceInjector.HasOverride("body"))
            {
                myDocument.Body.Add(domInterfaceInjector.LoadOverride("body"));
            }
            else
            {
                // The default body section is the embedded question-body.html.
                myDocument.Body.Add(new RawFile { InputSource = Mobile.Web.Models.FileInputSource.EmbededResource, Path = SurveyStringConstants.QUESTIONS_PATH + ".question-body.html" });
            }

            if (domInterfaceInjector != null && domInterfaceInjector.HasOverride("question"))
            {
                myDocument.Body.Add(domInterfaceInjector.LoadOverride("question"));
            }
            else
            {
                // Uses the question-specific template found at embededPath. When a "question"
                // override exists, embededPath is ignored.
                myDocument.Body.Add(new RawFile { InputSource = Mobile.Web.Models.FileInputSource.EmbededResource, Path = embededPath });
            }

            if (domInterfaceInjector != null && domInterfaceInjector.HasOverride("footer"))
            {
                myDocument.Body.Add(domInterfaceInjector.LoadOverride("footer"));
            }
            else
            {
                // The default footer is the embedded question-footer.html.
                myDocument.Body.Add(new RawFile { InputSource = Mobile.Web.Models.FileInputSource.EmbededResource, Path = SurveyStringConstants.QUESTIONS_PATH + ".question-footer.html" });
            }


            // Non-positive sizes, including the -1 defaults, become null, so the page sees a
            // missing dimension rather than a negative one. Example: width 375 and height -1 give
            // Width 375 and Height null.
            var deviceInfo = new GarmeRia.Package.Survey.Models.DeviceInfo { Width = screenWidth > 0 ? screenWidth : (double?)null, Height = screenHeight > 0 ? screenHeight : (double?)null };
            // The device object has no extra data. It is emitted under DEVICE_KEY on every call
            // and cannot be overridden.
            var metaDataDevice = new MobileMetaData<Package.Survey.Models.DeviceInfo>(deviceInfo, new Dictionary<string, object>());
            myDocument.Body.Add(new JavaScriptObject<MobileMetaData<Package.Survey.Models.DeviceInfo>>(SurveyStringConstants.DEVICE_KEY, metaDataDevice));


            if (domInterfaceInjector != null && domInterfaceInjector.HasOverride("questionData"))
            {
                myDocument.Body.Add(domInterfaceInjector.LoadOverride("questionData"));
            }
            else
            {
                // Pairs the question with the moreData that GetView staged, so both reach the page
                // under QUESTION_KEY.
                var metaDataQuestion = new MobileMetaData<OutboundQuaviVioMessage>(question, data);
                myDocument.Body.Add(new JavaScriptObject<MobileMetaData<OutboundQuaviVioMessage>>(SurveyStringConstants.QUESTION_KEY, metaDataQuestion));
            }




            if (domInterfaceInjector != null && domInterfaceInjector.HasOverride("countrycodes"))
            {
                myDocument.Body.Add(domInterfaceInjector.LoadOverride("countrycodes"));
            }
            else
            {
                // These four raw pieces must stay adjacent and in this order. Together they form
                // one script element that assigns the embedded country-code JSON to
                // COUNTRYCODE_KEY and then declares selectedCountryCode.
                myDocument.Body.Add(new RawData { Data = "<script> var " + SurveyStringConstants.COUNTRYCODE_KEY + " = " });
                myDocument.Body.Add(new RawFile { InputSource = Mobile.Web.Models.FileInputSource.EmbededResource, Path = $"GarmeRia.Package.Survey.Resources.Embeded.Countries.countrycodes.json" });
                // The poll country is escaped before it is placed inside a double-quoted
                // JavaScript string. A null or empty country gives an empty string.
                myDocument.Body.Add(new RawData { Data = @";var selectedCountryCode=""" + JavaScriptStringEncode(survey.Poll.Country) + @""";" });
                myDocument.Body.Add(new RawData { Data = "</script>\n\n" });
            }

            if (domInterfaceInjector != null && domInterfaceInjector.HasOverride("translationData"))
            {
                myDocument.Body.Add(domInterfaceInjector.LoadOverride("translationData"));
            }
            else
            {
                // Falls back to an empty JSON object when no translator is set, so LANG_KEY is
                // still defined in the page. The missing translator is logged as an error rather
                // than thrown.
                string translationJson = "{}";
                if (!Translate.HasTranslator())
                {                    
                    Log.Error("Translat.Translator is not set when building html dom");
                }
                else
                {
                    translationJson = Translate.GetTranslationJson();
                }
                
                myDocument.Body.Add(new RawData { Data = "<script>var " + SurveyStringConstants.LANG_KEY + " = " + translationJson + "</script>\n\n"});
            }

            // The answer-structure template is always appended from embedded resources and has no
            // override.
            myDocument.Body.Add(new RawFile { InputSource = Mobile.Web.Models.FileInputSource.EmbededResource, Path = SurveyStringConstants.QUESTIONS_PATH + ".handlebars-answer-structure.html" } );


            // Debug output: when enabled, lists the user's answered responses below the question.
            if (SurveyConfig.ShowAnswers)
            {
                var questoinAnswers = new StringBuilder();
                // With a null or empty response list nothing is appended, not even the header with
                // the poll identifiers.
                if (survey.UserPollState.Responses != null && survey.UserPollState.Responses.Any())
                {
                    questoinAnswers.Append( "<br/><div style='background-color:#fdfffa' ><div>My Responses:</div><br/>" );
                    int count = 0;
                    // Only responses in state "Answered" are listed. count advances per listed
                    // row, so the colours alternate among the shown rows even when skipped
                    // responses lie between them, and the first shown row gets #e3e9ea.
                    survey.UserPollState.Responses.ForEach( ( resp ) =>
                    {
                        if (resp.State == "Answered")
                        {
                            // A non-empty LoopId is shown in place of the question name.
                            var questionName = string.IsNullOrEmpty(resp.LoopId) ? resp.QuestionName : resp.LoopId;
                            var color = ( count % 2 == 0 ) ? "#e3e9ea" : "#fdfffa";
                            // The name and the answer text are HTML-encoded before insertion; the
                            // row and column styling is fixed.
                            questoinAnswers.Append( $"\n<div class='row border-bottom' style='background-color:{color}'>"+
                                "<div class='col-sm' style='color:#666'>" + WebUtility.HtmlEncode(questionName) + "</div>" +
                                "<div class='col-sm' style='color:#77ab09'>" + WebUtility.HtmlEncode(resp.AnswerText) + "</div>" +
                                "</div>");
                            count++;
                        }


                    } );
                    questoinAnswers.Append( "</div>" );


                    // Shows the current question name, the poll id and version joined by a dash,
                    // and the user poll state id, followed by the response list.
                    myDocument.Body.Add( new RawData
                    {
                        Data = $"<div>{WebUtility.HtmlEncode(survey.UserPollState.CurrentUserResponse?.QuestionName)}<br />" +
                                $"{survey.Poll.Id}-{survey.Poll.Version}<br />" +
                                $"{survey.UserPollState.Id}</div>\n" +
                                $"<div><br />{questoinAnswers.ToString()}</div>"
                    } );

                }

            }


            // Normal path: return the in-memory document without touching the file system.
            if (!SurveyConfig.WriteHtmlFile)
            {
                return myDocument;
            }

            IDom dd = myDocument;
            // Read outside the try, so a failure to get the app directory is not caught by the
            // handler below.
            var workingDirectory = _fileSystem.GetAppDirectory();
            try
            {
                if (dd is DomHtml)
                {
                    // Puts spaces around each slash before the path is shown in the page; for
                    // example, "/data/app" becomes " / data / app".
                    var w = workingDirectory.Replace("/", " / ");

                    // Appended before DomWriter wraps the document, so this block is part of what
                    // gets written to the file.
                    myDocument.Body.Add( new RawData
                    {
                        Data = $"<div>{WebUtility.HtmlEncode(survey.UserPollState.CurrentUserResponse?.QuestionName)}<br />" +
                            $"{survey.Poll.Id}-{survey.Poll.Version}<br />" +
                            $"{survey.UserPollState.Id}</div>\n" +
                            $"<div><br />{w}</div>"
                    });

                }


                // Any earlier debug file is deleted first. The DomWriter then targets the same
                // file name inside the app directory.
                _fileSystem.FileDelete( workingDirectory, SurveyConfig.HtmlFileName );
                dd = new DomWriter(myDocument, Path.Combine(workingDirectory, SurveyConfig.HtmlFileName));
            }
            catch (Exception ex)
            {
                // Failures are logged as critical and not rethrown. dd still refers to the plain
                // document, including this block if it was already added, so the question still
                // renders.
                Log.Critical( $"Issue with creating {SurveyConfig.HtmlFileName} debugging system at " + workingDirectory, ex );
            }

            return dd;
            
        }

        private static string JavaScriptStringEncode(string value)
        {
            if (string.IsNullOrEmpty(value)) { return string.Empty; }
            // The capacity is only a starting size: each escaped character grows to six
            // characters, and the builder expands as needed.
            var sb = new StringBuilder(value.Length);
            foreach (var c in value)
            {
                if (char.IsLetterOrDigit(c) || c == ' ' || c == '-' || c == '_' || c == '.') { sb.Append(c); }
                else { sb.Append("\\u").Append(((int)c).ToString("x4")); }
            }
            return sb.ToString();
        }

       
    }
}
