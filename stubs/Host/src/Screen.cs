// Stands in for the Android renderers and the touch screen: draws the current page as plain text,
// numbering every control a user can touch, and does what a touch on control N would do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;

namespace Host
{
	public class Screen
	{
		readonly List<(Element element, object part)> _controls = new List<(Element, object)>();
		readonly Dictionary<ItemsView, Dictionary<object, View>> _itemViews = new Dictionary<ItemsView, Dictionary<object, View>>();
		readonly HashSet<object> _optionsShown = new HashSet<object>();
		readonly Dictionary<string, string> _notes = new Dictionary<string, string>();
		StringBuilder _text;

		/// <summary>Views the platform has its own renderer for (the hybrid web view); returns its line or null.</summary>
		public Func<View, string> Special;

		public string Render()
		{
			_controls.Clear();
			_notes.Clear();
			_text = new StringBuilder();
			var page = Application.Current?.MainPage;
			if (page == null)
				return "(no page)";
			Walk(page, 0);
			foreach (var modal in page.Navigation.ModalStack) {
				Line(0, "-- modal --");
				Walk(modal, 0);
			}
			return _text.ToString().TrimEnd();
		}

		/// <summary>Long option lists not shown yet: printed once with the screen, not in it.</summary>
		public IEnumerable<string> TakeNotes()
		{
			foreach (var note in _notes) {
				_optionsShown.Add(note.Key);
				yield return note.Value;
			}
		}

		void Line(int indent, string text) => _text.Append(new string(' ', indent * 2)).AppendLine(text);

		string Number(Element element, object part = null)
		{
			_controls.Add((element, part));
			return "[" + _controls.Count + "] ";
		}

		static bool Tappable(IGestureRecognizers element) => element.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

		void Walk(Element element, int indent)
		{
			if (element == null || element is VisualElement visual && !visual.IsVisible)
				return;
			string special = element is View v ? Special?.Invoke(v) : null;
			if (special != null) {
				Line(indent, Number(element) + special);
				return;
			}
			switch (element) {
				case ContentPage page:
					Line(indent, "== " + page.GetType().Name + (string.IsNullOrEmpty(page.Title) ? "" : ": " + page.Title) + " ==");
					Walk(page.Content, indent);
					return;
				case Label label:
					var text = LabelText(label);
					if (Tappable(label))
						Line(indent, Number(label) + "(tap) " + text);
					else if (!string.IsNullOrWhiteSpace(text))
						Line(indent, text);
					return;
				case Entry entry:
					Line(indent, Number(entry) + "entry \"" + (entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text) + "\" (" + entry.Placeholder + ")" + Disabled(entry));
					return;
				case Editor editor:
					Line(indent, Number(editor) + "editor \"" + editor.Text + "\" (" + editor.Placeholder + ")" + Disabled(editor));
					return;
				case Button button:
					Line(indent, Number(button) + "button \"" + button.Text + "\"" + Disabled(button));
					return;
				case ImageButton imageButton:
					Line(indent, Number(imageButton) + "image button " + imageButton.Source + Disabled(imageButton));
					return;
				case Image image:
					if (Tappable(image))
						Line(indent, Number(image) + "(tap) image " + image.Source);
					return;
				case Picker picker:
					var selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "";
					var options = string.Join(", ", picker.Items.Select((item, i) => i + "=" + item));
					Line(indent, Number(picker) + "picker " + picker.Title + " = \"" + selected + "\" (" + picker.Items.Count + " options)" + Disabled(picker));
					if (picker.Items.Count <= 12)
						Line(indent + 1, "options: " + options);
					else if (!_optionsShown.Contains(options))
						_notes[options] = "options of [" + _controls.Count + "]: " + options;
					return;
				case CheckBox checkBox:
					Line(indent, Number(checkBox) + (checkBox.IsChecked ? "[x]" : "[ ]") + Disabled(checkBox));
					return;
				case Switch toggle:
					Line(indent, Number(toggle) + "switch " + (toggle.IsToggled ? "on" : "off") + Disabled(toggle));
					return;
				case ProgressBar progress:
					Line(indent, "progress " + Math.Round(progress.Progress * 100) + "%");
					return;
				case ActivityIndicator busy:
					if (busy.IsRunning)
						Line(indent, "(busy)");
					return;
				case WebView web:
					Line(indent, Number(web) + "web view " + (web.Source as UrlWebViewSource)?.Url);
					return;
				case ListView list:
					WalkListView(list, indent);
					return;
				case ItemsView items:
					WalkItemsView(items, indent);
					return;
			}
			if (element is View view && Tappable(view)) {
				Line(indent, Number(view) + "(tap) " + view.GetType().Name + ":");
				indent++;
			}
			foreach (var child in ((IElementController)element).LogicalChildren.ToList())
				Walk(child, indent);
		}

		static string Disabled(VisualElement element) => element.IsEnabled ? "" : " (disabled)";

		string LabelText(Label label)
		{
			if (label.FormattedText == null)
				return label.Text;
			var text = new StringBuilder();
			foreach (var span in label.FormattedText.Spans) {
				if (Tappable(span))
					text.Append("<" + Number(label, span) + span.Text + ">");
				else
					text.Append(span.Text);
			}
			return text.ToString();
		}

		void WalkListView(ListView list, int indent)
		{
			Line(indent, "list:");
			var cells = list.TemplatedItems.ToList();
			for (int i = 0; i < cells.Count; i++) {
				var cell = cells[i];
				switch (cell) {
					case TextCell textCell:
						Line(indent + 1, Number(list, i) + textCell.Text + (string.IsNullOrEmpty(textCell.Detail) ? "" : " / " + textCell.Detail));
						break;
					case ViewCell viewCell:
						Line(indent + 1, Number(list, i) + "item " + i + ":");
						Walk(viewCell.View, indent + 2);
						break;
				}
			}
		}

		void WalkItemsView(ItemsView items, int indent)
		{
			Line(indent, "list:");
			if (!_itemViews.TryGetValue(items, out var views))
				_itemViews[items] = views = new Dictionary<object, View>();
			var selectable = items is SelectableItemsView s && s.SelectionMode != SelectionMode.None;
			int i = 0;
			foreach (var item in items.ItemsSource ?? new object[0]) {
				var template = items.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : items.ItemTemplate;
				if (template == null) {
					Line(indent + 1, (selectable ? Number(items, item) : "") + item);
				} else {
					if (!views.TryGetValue(item, out var view)) {
						// Every item gets a view that is made once and kept for later renders,
						// where Android makes views only for items on screen and reuses them while
						// scrolling.
						views[item] = view = (View)template.CreateContent();
						view.BindingContext = item;
						view.Parent = items;
					}
					Line(indent + 1, (selectable ? Number(items, item) : "") + "item " + i + ":");
					Walk(view, indent + 2);
				}
				i++;
			}
		}

		/// <summary>Does what the user's command on control number n does; returns an error text or null.</summary>
		public string Act(string command, int n, string argument)
		{
			if (n < 1 || n > _controls.Count)
				return "no control " + n;
			var (element, part) = _controls[n - 1];
			if (element is VisualElement visual && !visual.IsEnabled)
				return "control " + n + " is disabled";
			switch (command) {
				case "tap":
					switch (element) {
						// Only Clicked is raised, where Android's renderer also raises Pressed and
						// Released around a touch, so handlers of those never run here.
						case Button button:
							((IButtonController)button).SendClicked();
							return null;
						case ImageButton imageButton:
							((IButtonController)imageButton).SendClicked();
							return null;
						case ListView list:
							list.NotifyRowTapped((int)part, list.TemplatedItems[(int)part]);
							return null;
						case SelectableItemsView items:
							// SelectedItem is set even in multiple selection mode, where a tap on
							// Android adds the item to SelectedItems.
							items.SelectedItem = part;
							return null;
						case Label label when part is Span span:
							foreach (var gesture in span.GestureRecognizers.OfType<TapGestureRecognizer>())
								gesture.SendTapped(label);
							return null;
						case View view when Tappable(view):
							foreach (var gesture in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
								gesture.SendTapped(view);
							return null;
						case Entry _:
						case Editor _:
							Focus((VisualElement)element, true);
							return null;
					}
					break;
				case "type":
					if (element is InputView input) {
						Focus(input, true);
						// The whole text is set in one step, so TextChanged fires once, where
						// typing on a device changes it key by key.
						input.Text = argument;
						Focus(input, false);
						return null;
					}
					break;
				case "pick":
					if (element is Picker picker && int.TryParse(argument, out var index)) {
						if (index < 0 || index >= picker.Items.Count)
							return "no option " + argument;
						// The index is set directly, where Android first shows the options in a
						// dialog for the user to choose from.
						picker.SelectedIndex = index;
						return null;
					}
					break;
				case "check":
					if (element is CheckBox checkBox) {
						checkBox.IsChecked = !checkBox.IsChecked;
						return null;
					}
					if (element is Switch toggle) {
						toggle.IsToggled = !toggle.IsToggled;
						return null;
					}
					break;
			}
			return "can't " + command + " control " + n;
		}

		/// <summary>Focus as the platform reports it: the Focused/Unfocused events fire.</summary>
		static void Focus(VisualElement element, bool focused)
		{
			((IVisualElementController)element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focused);
		}
	}
}
