/*
 * Presents the results of one community poll: it turns the survey's per-answer statistics into a
 * Chart.js bar chart rendered in the view's WebView, lists the poll's comments newest first, and
 * lets the user post a new comment. Data flows from Results and Survey through UpdateAnswers into
 * Answers, then from Answers and the selected sort option through BuildGraph, CreateGraphDom and
 * one of the BuildGraphData variants into an HTML DOM. OnPropertyHasChanged routes changes of
 * Results, Answers, SelectedSortOption, Comments and View to the matching rebuild on the UI
 * thread. The chart cannot draw until View, its WebView and Answers exist and SelectedSortOption
 * is non-negative, which OnLoad arranges by setting it to 0. SubmitAction posts a comment over
 * REST and, on success, inserts it into the local list instead of reloading.
 */
using QuaviVio.Core.Models;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.Subviews;
using GarmeRia.Core;
using GarmeRia.Device.Extensions;
using GarmeRia.Device.Services;
using GarmeRia.FileSystem.Common;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Mobile.Web.Dom;
using GarmeRia.Mobile.Web.Models;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Package.CommunityPolls;
using GarmeRia.Package.CommunityPolls.Models;
using GarmeRia.Package.CommunityPolls.Network;
using GarmeRia.Package.Translator;
using GarmeRia.UI.Common.Components;
using GarmeRia.UI.Common.Extensions;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.Services;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.ViewModels
{
	public class CommunityPollResultsViewModel : ViewModelBase, IWebEventsBridge
	{
		#region Class Members
		private readonly IMessagingService _messagingService;

		private readonly IViewFactory _viewFactory;

		private readonly IRestService _restService;
		readonly INetworkSettings _networkSettings;
		private readonly IFileSystemMobile _fileSystem;
		private readonly IDeviceService _deviceService;

		private CommunityPollResults _view;

		private Survey _survey;

		private IList<AnswerItem> _answers = new List<AnswerItem>();

		private string _commentsCount;

		private int _selectedSortOption = -1;

		private string _addComment;
		private IList<CommentItem> _commentList;
		#endregion

		#region Properties
		/// <summary>
		/// Palette picked by an answer's position in the survey, not its position in Answers; with
		/// ten entries the eleventh answer reuses the first colour.
		/// </summary>
		private static readonly Color[] GRAPH_COLORS =
		{
			Color.FromRgb ( 67, 152, 182 ),
			Color.FromRgb ( 230, 113, 52 ),
			Color.FromRgb ( 244, 185, 68 ),
			Color.FromRgb ( 160, 216, 229 ),
			Color.FromRgb ( 76, 175, 80 ),
			Color.FromRgb ( 148, 103, 144 ),
			Color.FromRgb ( 231, 76, 60 ),
			Color.FromRgb ( 28, 65, 75 ),
			Color.FromRgb ( 181, 189, 189 ),
			Color.FromRgb ( 12, 93, 86 )
		};

		/// <summary>
		/// Entry order is the index space for SelectedSortOption: 0 draws per-answer totals and 1
		/// stacks each answer's counts by gender. OnLoad selects index 0.
		/// </summary>
		public IList<PickerItem> SortOptions {get;} = new List<PickerItem>
		{
			new PickerItem { SortOption = ResultSortOption.Totals, DefaultText = "- - -", LookupText = null },
			new PickerItem { SortOption = ResultSortOption.Gender, DefaultText = "Gender", LookupText = "community.filter_gender" }
		};


		/// <summary>
		/// Exposes this same instance so the view can route the WebView's loading events to the
		/// IWebEventsBridge methods below.
		/// </summary>
		public IWebEventsBridge GraphEvents => this;

		public ICommand SubmitCommand { get; }

		public ICommand ClearCommand { get; }

		public ICommand ArrowCommand { get; }

		public Survey Survey
		{
			get { return _survey; }
			// Question and ShowAddComment are derived from Survey, so their watchers are notified
			// only when the survey reference actually changes.
			set { if ( SetProperty( ref _survey, value ) ) { NotifyWatchers( nameof( Question ) ); NotifyWatchers( nameof( ShowAddComment ) ); } }
		}

		public string Question => Survey?.QuestionText ?? string.Empty;

		/// <summary>
		/// True unless the survey state is exactly "Expired"; with no survey at all the add-comment
		/// area is shown.
		/// </summary>
		public bool ShowAddComment => !"Expired".Equals( Survey?.State );

		public ResponseSurveyResults Results { get; set; }
		public IList<SurveyComment> Comments { get; set; }

		public CommunityPollResults View
		{
			get { return _view; }
			set { SetProperty( ref _view, value ); }
		}

		public IList<AnswerItem> Answers
		{
			get { return _answers; }
			private set { SetProperty( ref _answers, value ); }
		}

		public string CommentsCount
		{
			get { return _commentsCount; }
			set { SetProperty( ref _commentsCount, value ); }
		}

		public int SelectedSortOption
		{
			get { return _selectedSortOption; }
			set { SetProperty( ref _selectedSortOption, value ); }
		}

		public string AddComment
		{
			get { return _addComment; }
			set { if ( SetProperty( ref _addComment, value ) ) NotifyWatchers( nameof(AddCommentCount) ); }
		}

		/// <summary>
		/// Character count of the draft, 0 when it is null; SubmitAction refuses to send when this
		/// is 0.
		/// </summary>
		public int AddCommentCount => AddComment?.Count() ?? 0;

		public IList<CommentItem> CommentList
		{
			get { return _commentList; }
			set { SetProperty( ref _commentList, value ); }
		}
		#endregion

		#region Constructor
		public CommunityPollResultsViewModel( IMessagingService messagingService, IViewFactory viewFactory, IRestService restService, INetworkSettings networkSettings, IFileSystemMobile fileSystem, IDeviceService deviceService)
		{
			// Every dependency is required; a null argument throws before any command is created.
			_messagingService = messagingService ?? throw new ArgumentNullException( nameof( messagingService ) );
			_viewFactory = viewFactory ?? throw new ArgumentNullException( nameof( viewFactory ) );
			_restService = restService ?? throw new ArgumentNullException( nameof( restService ) );
			_networkSettings = networkSettings ?? throw new ArgumentNullException( nameof( networkSettings ) );
			_fileSystem = fileSystem ?? throw new ArgumentNullException( nameof( fileSystem ) );
			_deviceService = deviceService ?? throw new ArgumentNullException( nameof( deviceService ) );

			// SubmitAction guards itself with IsBusy, so taps made while a request is in flight
			// are dropped.
			SubmitCommand = new Command( async () => await SubmitAction() );
			ClearCommand = new Command( () => AddComment = string.Empty );
			ArrowCommand = new Command( () =>
			{
				// Focuses the picker only when the page is a HeaderBodyFooterPage whose body is
				// the results subview; otherwise the command does nothing.
				if ( Page is HeaderBodyFooterPage h ) if ( h.Body is CommunityPollResults v ) v.SetFocusToPicker();
			} );
		}
		#endregion

		#region Methods
		public override void OnLoad( PageBase page )
		{
			base.OnLoad( page );

			// Answers and comments are built first so the graph has data; moving
			// SelectedSortOption off its initial -1 is what lets BuildGraph draw, since it skips
			// negative indexes.
			UpdateAnswers();
			UpdateComments();
			SelectedSortOption = 0;
		}

		public override bool OnBackButton()
		{
			// navigate to base view
			View view = _viewFactory.GetView<CommunityHomeViewModel>();
			_messagingService.Send( new NavActionMessage( view, false, false ) );
			return true;
		}

		public override void OnPropertyHasChanged( string propertyName )
		{
			base.OnPropertyHasChanged( propertyName );

			// Each rebuild is queued on the UI thread. Results feeds Answers, while Answers, the
			// sort option and a newly attached View each redraw the chart from whatever data is
			// current.
			switch ( propertyName )
			{
				case nameof(Results):
					ThreadHelper.RunOnUiThread( () =>
					{
						UpdateAnswers();
					} );
					break;

				case nameof(Answers):
				case nameof(SelectedSortOption):
					ThreadHelper.RunOnUiThread( () =>
					{
						BuildGraph();
					} );
					break;

				case nameof(Comments):
					ThreadHelper.RunOnUiThread( () =>
					{
						UpdateComments();
					} );
					break;

				case nameof(View):
					ThreadHelper.RunOnUiThread( () =>
					{
						BuildGraph();
					} );
					break;
			}
		}

		public void PageLoadingStarted( string uri )
		{
			Log.Info( "Web.PageLoadingStarted " + uri );
		}

		public void PageResourceError( string uri, string msg = null )
		{
			// A timeout is logged as information rather than an error; any other message,
			// including null, is logged as an error.
			if ( "net::ERR_TIMED_OUT".Equals( msg ) ) Log.Info( "Web.PageResourceError " + uri + " " + ( msg ?? string.Empty ) );
			else Log.Error( "Web.PageResourceError " + uri + " " + ( msg ?? string.Empty ) );
		}

		public void PageLoadingFinished( bool success, string uri, string msg = null )
		{
			Log.Info( $"Web.PageLoadingFinished {success} {uri} {msg ?? string.Empty}" );
		}

		void UpdateAnswers()
		{
			// Does nothing until Results is set. Survey must already be set, because its Answers
			// list is read without a null check.
			if ( Results != null )
			{
				var items = new List<AnswerItem>();

				int c = 0;
				int total = Results.totalResponses;
				// Walks the survey's answers in their own order and keeps only those that have
				// stats. The colour counter advances for skipped answers too, so with answers A,
				// B, C and no stats for B, A gets colour 0 and C gets colour 2. Percent is the
				// share of totalResponses, e.g. 3 of 12 gives 25.
				foreach ( string answer in Survey.Answers )
				{
					if ( Results.stats.ContainsKey( answer ) )
					{
						var item = new AnswerItem
						{
							Text = answer,
							Color = GRAPH_COLORS[ c % GRAPH_COLORS.Length ],
							Count = Results.stats[ answer ].Total,
							Percent = GetPercent( Results.stats[ answer ].Total, total ),
							Sum = total,
							Stats = Results.stats[ answer ],
						};
						items.Add( item );
					}
					c++;
				}

				// A new list is assigned rather than the old one mutated, so SetProperty sees a
				// different reference.
				Answers = items;
			}
		}

		void UpdateComments()
		{
			// A null Comments is replaced by an empty list, so the count text still renders, as
			// zero comments.
			if ( Comments == null ) Comments = new List<SurveyComment>();
			if ( Comments != null )
			{
				var items = new List<CommentItem>();
				// Newest first; the date key falls back to tick 0, which places undated entries
				// last.
				foreach (var comment  in Comments.OrderByDescending( c => c?.DateCreated ?? new DateTime( 0 ) ) )
				{
					items.Add(new CommentItem{User = comment.UserName, Comment =  comment.Comment, DateAdded = comment.DateCreated});
				}
				CommentList = items;

				Dictionary<string, string> data = new Dictionary<string, string>
				{
					{ "COMMENT_COUNT", CommentList.Count.ToString() }
				};
				// The #COMMENT_COUNT# placeholder is filled from the rebuilt list, so 3 comments
				// give "3 COMMENTS" with the default text.
				CommentsCount = Translate.GetTranslation( "community.pollitem_comment", "#COMMENT_COUNT# COMMENTS", data );
			}
		}

		private void BuildGraph()
		{
			// Each missing prerequisite logs and returns, so an early call draws nothing and a
			// later View or Answers change redraws.
			if ( View == null )
			{
				Log.Error( "View is not yet loaded!" );
				return;
			}

			if ( View.WebView == null )
			{
				Log.Error( "View is loaded but there's no WebView.  Something is wrong in the View!" );
				return;
			}

			if ( Answers == null )
			{
				Log.Error( "Answers has not been set, this is what the graph is built off of" );
				return;
			}

			// A negative index means no option is chosen yet; otherwise the index picks the entry
			// in SortOptions and the WebView is reloaded with a fresh DOM.
			if ( SelectedSortOption >= 0 )
			{
				var dom = CreateGraphDom( Answers, SortOptions[ SelectedSortOption ].SortOption );
				View.WebView.LoadDom( dom );
			}
		}

		private IDom CreateGraphDom( IList<AnswerItem> answers, ResultSortOption sort )
		{
			Meta meta = null;

			// BaseUri points into the bundled www folder so the relative script path
			// js/Chart.min.js below can resolve against the app's bundled resources.
			var html = new DomHtml { BaseUri = System.IO.Path.Combine( _fileSystem.GetBundledResourceUri(), "www/index.html" ) };
			meta = new Meta();
			meta.Attrs.Add( "charset", Consts.ENCODING_STRING );
			html.Header.Add( meta );

			meta = new Meta();
			meta.Attrs.Add( "name", "viewport" );
			meta.Attrs.Add( "content", "width=device-width, initial-scale=1, shrink-to-fit=yes" );
			html.Header.Add( meta );

			meta = new Meta();
			meta.Attrs.Add( "http-equiv", "Content-Type" );
			meta.Attrs.Add( "content", "text/html; charset=" + Consts.ENCODING_STRING );
			html.Header.Add( meta );

			JavaScript js = new JavaScript { Src = "js/Chart.min.js" };
			html.Header.Add( js );


			var data = BuildGraphData( answers, sort );

			// Order matters: the canvas and the graphData object must exist before the onload
			// script looks up the canvas by id and hands graphData to Chart. The script sizes the
			// canvas to the window, using 97% of its height to match the inline style.
			html.Body.Add( new RawData { Data = @"
<canvas id=""chart"" style=""width:100%;height:97%"" ></canvas>
" } );
			html.Body.Add( new JavaScriptObject<ChartJsGraph>( "graphData", data ) );
			html.Body.Add( new RawData { Data = @"
<script>
window.onload = function(){
    var canvas = document.getElementById(""chart"");
    canvas.width = window.innerWidth;
    canvas.height = window.innerHeight * 0.97;
    new Chart(canvas.getContext(""2d""), graphData);
};
</script>" } );

			return html;
		}

		private ChartJsGraph BuildGraphData( IList<AnswerItem> answers, ResultSortOption sort )
		{
			// Unknown options log an error and fall back to totals, so an unexpected value still
			// produces a chart.
			switch ( sort )
			{
				case ResultSortOption.Totals:
					return BuildGraphDataTotals( answers, sort );

				case ResultSortOption.Gender:
					return BuildGraphDataGender( answers, sort );

				default:
					Log.Error( $"Unexpected Sort Option {sort}" );
					return BuildGraphDataTotals( answers, sort );
			}
		}

		private ChartJsGraph BuildGraphDataGender( IList<AnswerItem> answers, ResultSortOption sort )
		{
			var male = new ChartJsGraphDataset
			{
				type = "bar",
				label = Translate.GetTranslation( "community.label_male", "Male" ),
				backgroundColor = new List<string>(),
				data = new List<float?>()
			};

			var female = new ChartJsGraphDataset
			{
				type = "bar",
				label = Translate.GetTranslation( "community.label_female", "Female" ),
				backgroundColor = new List<string>(),
				data = new List<float?>()
			};

			var unknown = new ChartJsGraphDataset
			{
				type = "bar",
				label = Translate.GetTranslation( "community.label_unknown", "Unknown" ),
				backgroundColor = new List<string>(),
				data = new List<float?>()
			};

			// Adds one bar per answer to each of the three datasets, keeping the same index across
			// them. All three use the answer's colour: male at full alpha, female and unknown
			// faded and desaturated by different amounts so the stacked segments stay
			// distinguishable.
			foreach ( var answer in answers )
			{
				male.data.Add ( answer.Stats.Male );
				male.backgroundColor.Add( answer.Color.MultiplyAlpha( 1.0 ).ToRGBA() );

				female.data.Add ( answer.Stats.Female );
				female.backgroundColor.Add( answer.Color.MultiplyAlpha( 0.4 ).WithSaturation( 0.7 ).ToRGBA() );

				unknown.data.Add ( answer.Stats.UnknownGender );
				unknown.backgroundColor.Add( answer.Color.MultiplyAlpha( 0.7 ).WithSaturation( 0.4 ).ToRGBA() );
			}
			var first = answers.FirstOrDefault();
			// Every AnswerItem carries the same Sum, the poll's totalResponses, so the first
			// item's value labels the x axis; with no answers the label reads 0 responses.
			var data = new Dictionary<string,string> { { "RESPONSE_COUNT", ( first?.Sum.ToString() ?? "0" ) } };
			return new ChartJsGraph
			{
				type = "bar",
				data = new ChartJsGraphData
				{
					labels = CreateLabels( answers ),
					datasets = new List<ChartJsGraphDataset>
					{
						male,
						female,
						unknown
					}
				},
				options = new ChartJsGraphOptions
				{
					legend = new ChartJsGraphOptionsLegend
					{
						display = true
					},
					title = new ChartJsGraphOptionsTitle
					{
						display = false,
						text = Translate.GetTranslation( "community.label_totals", "Totals" )
					},
					scales = new ChartJsGraphOptionsScales
					{
						xAxes = new List<ChartJsGraphOptionsScalesAxis>
						{
							new ChartJsGraphOptionsScalesAxis
							{
								// Both axes are stacked, so the male, female and unknown values
								// for an answer pile into one column whose height is their sum.
								stacked = true,
								scaleLabel = new ChartJsScaleLabel
								{
									display = true,
									labelString = Translate.GetTranslation( "community.pollitem_reference", "#RESPONSE_COUNT# RESPONSES", data )
								}
							},
						},
						yAxes = new List<ChartJsGraphOptionsScalesAxis>
						{
							new ChartJsGraphOptionsScalesAxis
							{
								stacked = true,
								scaleLabel = new ChartJsScaleLabel
								{
									display = false,
									labelString = Translate.GetTranslation( "community.label_count", "Count" )
								}
							}
						}
					}
				}
			};
		}

		private ChartJsGraph BuildGraphDataTotals( IList<AnswerItem> answers, ResultSortOption sort )
		{
			List<string> labels = CreateLabels( answers );
			// labels, colors and data are parallel lists in answer order.
			List<string> colors = answers.Select( a => a.Color.ToRGBA() ).ToList();
			List<float?> data = answers.Select( a => (float?)a.Count ).ToList();
			// With at least one answer a trailing 0 is appended, making data one entry longer than
			// labels and colors; counts 4 and 7 become 4, 7, 0.
			if ( answers.Count() > 0 ) data.Add( 0f );

			var first = answers.FirstOrDefault();
			var data2 = new Dictionary<string,string> { { "RESPONSE_COUNT", ( first?.Sum.ToString() ?? "0" ) } };
			// Unlike the gender chart, this one hides the legend, shows the title and stacks
			// neither axis.
			return new ChartJsGraph
			{
				type = "bar",
				data = new ChartJsGraphData
				{
					labels = labels,
					datasets = new List<ChartJsGraphDataset>
					{
						new ChartJsGraphDataset
						{
							label = Translate.GetTranslation( "community.label_totals", "Totals" ),
							backgroundColor = colors,
							data = data
						}
					}
				},
				options = new ChartJsGraphOptions
				{
					legend = new ChartJsGraphOptionsLegend
					{
						display = false
					},
					title = new ChartJsGraphOptionsTitle
					{
						display = true,
						text = Translate.GetTranslation( "community.label_totals", "Totals" )
					},
					scales = new ChartJsGraphOptionsScales
					{
						xAxes = new List<ChartJsGraphOptionsScalesAxis>
						{
							new ChartJsGraphOptionsScalesAxis
							{
								stacked = false,
								scaleLabel = new ChartJsScaleLabel
								{
									display = true,
									labelString = Translate.GetTranslation( "community.pollitem_reference", "#RESPONSE_COUNT# RESPONSES", data2 )
								}
							},
						},
						yAxes = new List<ChartJsGraphOptionsScalesAxis>
						{
							new ChartJsGraphOptionsScalesAxis
							{
								stacked = false,
								scaleLabel = new ChartJsScaleLabel
								{
									display = false,
									labelString = Translate.GetTranslation( "community.label_count", "Count" )
								}
							}
						}
					}
				}
			};
		}

		async Task SubmitAction()
		{
			// IsBusy blocks a second submission while one is running; the finally block clears it
			// even when the request throws.
			if ( IsBusy ) return;
			IsBusy = true;
			try
			{
				if ( AddCommentCount > 0 )
				{
					var request = new RequestSubmitComment ();
					var requestData = new RequestSubmitCommentData
					{
						surveyid = Survey.Id,
						comment = AddComment
					};

					var responseData = await request.DoRequestAsync ( requestData, _restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider );
					// Three outcomes: a failed request shows the network error, a reply whose
					// Message is not "Success" (ignoring case) is a rejection, and anything else
					// is an accepted comment.
					if( !responseData.IsSuccess())
						this.Page.ShowNetworkError(responseData);
					else if( !"Success".Equals( responseData.Message, StringComparison.InvariantCultureIgnoreCase ) )
					{
						string title = QuickTranslate.DialogWarn;
						string message = "Unable to submit your comment.";
						// A "badwords" metadata entry switches to the terms-of-service wording,
						// with TERMS_URL filled in so the message can carry a link; any other
						// rejection uses the generic translated text.
						if( responseData.MetaData.Where( md => "badwords".Equals(md.Name)).Any())
						{
							title = Translate.GetTranslation( "community.comment_rejected", "Comment Rejected" );
							message = Translate.GetTranslation( "community.rejected_bad_words", "Unable to post comment because it does not abide by tyhe terms of service.",
								new Dictionary<string, string>
								{
									{"TERMS_URL", AppConfig.GetCommunityPollsTermsUrl(false)}
								}, false );
						}
						else message = Translate.GetTranslation( "community.rejected_generic", message );
						var dialog = this.Page.CreateQuaviVioMessageAction( title ?? QuickTranslate.DialogError, message, "GeoDialogInfoAccept", QuickTranslate.DialogClose );
						// Links tapped in the dialog message are opened through the device
						// service; a link without an href is ignored.
						dialog.MessageLabel.LinkCommand = new Command( async ld =>
						{
							string href = ( ( LinkData )ld ).GetAttributeValue( "href" );
							if ( !string.IsNullOrEmpty( href ) )
								await _deviceService.LaunchUriAsync( href );
						} );
						this.Page.ShowAlert( dialog );

					}
					else
					{
						// The server's "commentid" metadata value becomes the local comment's id,
						// or null if absent. The comment goes to the top with an empty user name
						// and the current UTC time.
						var nameValue = responseData?.MetaData?.FirstOrDefault(nv=> "commentid".Equals(nv.Name));
						if ( Comments == null ) Comments = new List<SurveyComment> ();
						Comments.Insert ( 0, new SurveyComment
						{
							_id = nameValue?.Value,
							Comment = AddComment,
							UserName = string.Empty,
							DateCreated = DateTime.UtcNow
						} );
						AddComment = string.Empty;
						// Comments is changed in place, not reassigned, so UpdateComments is
						// called directly to rebuild CommentList and the count text.
						UpdateComments ();
					}
				}
				else
				{
					// there is nothing to submit
					Log.Warning ( "No comment present, this shouldn't be possible" );
					// Reached only when the draft is empty or null.
					this.Page.ShowDialogAccept ( QuickTranslate.DialogError,
						Translate.GetTranslation( "community.error_enter_comment", "Please enter a comment." ), QuickTranslate.DialogOk, null, null, "GeoDialogInfoAccept" );
				}
			}
			finally
			{
				IsBusy = false;
			}
		}

		private List<string> CreateLabels( IList<AnswerItem> answers )
		{
			// because we will start blank string if more than 5 answers we will put blanks in
			// up 6 this explodes
			if ( answers.Count > 5 ) return answers?.Select( a => string.Empty ).ToList();

			// we try to fit all the lables and so they use the space well we adjust the character max
			int max = (6-answers.Count) * 4;

			var labels = answers?.Select( a => a.Text  ?? string.Empty ).ToList();
			for ( int i = 0; i < labels.Count; i++ )
				if ( ( labels[ i]?.Length ?? 0 ) > max + 3 ) labels[ i] = labels[ i ].Substring ( 0, max ).Trim() + "...";

			return labels;
		}

		private float GetPercent( int count, int sum )
		{
			// A zero or negative sum yields 0 instead of dividing; 3 of 12 gives 25.
			return sum > 0 ? ( count * 100f ) / sum : 0;
		}

		private float RoundPercent( float fullPercent )
		{
			// Truncates toward zero at two decimals rather than rounding: 66.6666 becomes 66.66.
			return ( ( int )( ( fullPercent * 100 ) ) ) / 100f;
		}
		#endregion
	}
}
