/*
 * Holds the state that settings view models pass to each next screen: the Type of the screen that
 * opened settings, the access level, and the login data. AccessLevel starts as Full.
 */
using System;
using QuaviVio.Core.UI.Pages;
using GarmeRia.UI.PagesWithSubviews.ViewModels;

namespace QuaviVio.Core.UI.ViewModels
{
	public class SettingsViewModelBase : ViewModelBase, ISettingsViewModel
	{
		private Type _source;
		public Type Source
		{
			get { return _source; }
			set { SetProperty(ref _source, value); }
		}

		private SettingsAccessLevel _accessLevel = SettingsAccessLevel.Full;
		public SettingsAccessLevel AccessLevel
		{
			get { return _accessLevel; }
			set { SetProperty(ref  _accessLevel, value); }
		}

		private LoginUserData _loginData;
		public LoginUserData LoginData
		{
			get { return _loginData; }
			set { SetProperty(ref _loginData, value); }
		}
	}
}
