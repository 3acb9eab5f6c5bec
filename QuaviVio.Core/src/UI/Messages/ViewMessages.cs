/*
 * Messages for changing the login view, opening an in-app login URL and the two redeem steps, each
 * a plain carrier of data filled in by the sender.
 */
using GarmeRia.Messaging.Common;
using QuaviVio.Core.UI.Pages;
using System;
using QuaviVio.Core.UI.ViewModels;

namespace QuaviVio.Core.UI.Messages
{
    /// <summary>
    /// Also implements ILoginViewModelData, so the message itself can be passed wherever login view
    /// data is expected.
    /// </summary>
    public class ChangeLoginViewMessage : MessageBase, ILoginViewModelData
    {
        public ViewKey ViewKey { get; }
        public LoginUserData LoginData { get; set; }
        /// <summary>
        /// The constructor does not set ShowBack, so it stays false unless assigned.
        /// </summary>
        public bool ShowBack { get; set; }

        public ChangeLoginViewMessage(ViewKey view, LoginUserData loginData)
        {
            ViewKey = view;
            LoginData = loginData;
        }

    }

    public class LoginInAppUrl : MessageBase
    {
        public string Url { get; set; }
        public Action OnBackAction { get; set; }
    }

    public class RedeemActionMessage : MessageBase
    {
        public RedeemAction Action { get; }
        public RedeemPricePoint SelectedPricePoint { get; set; }
        
        public RedeemActionMessage(RedeemPricePoint selectedPricePoint)
        {
            SelectedPricePoint = selectedPricePoint;
        }
    }

    /// <summary>
    /// Has the same shape as RedeemActionMessage; only the type tells the two redeem steps apart.
    /// </summary>
    public class RedeemStepTwoActionMessage : MessageBase
    {
        public RedeemAction Action { get; }
        public RedeemPricePoint SelectedPricePoint { get; set; } 

        public RedeemStepTwoActionMessage(RedeemPricePoint selectedPricePoint)
        {
            SelectedPricePoint = selectedPricePoint;
        }
    }
}
