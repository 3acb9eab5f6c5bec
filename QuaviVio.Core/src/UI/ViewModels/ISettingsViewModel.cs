/*
 * Shared settings contract with a settable source Type, access level and login data. Limited is 0,
 * so a default SettingsAccessLevel value reads as Limited.
 */
using System;
using QuaviVio.Core.UI.Pages;
using GarmeRia.UI.PagesWithSubviews;

namespace QuaviVio.Core.UI.ViewModels
{
    public interface ISettingsViewModel
    {
        Type Source { get; set; }
        SettingsAccessLevel AccessLevel { get; set; }
        LoginUserData LoginData { get; set; }
    }

    public enum SettingsAccessLevel
    {
        Limited = 0,
        Full = 1
    }
}
