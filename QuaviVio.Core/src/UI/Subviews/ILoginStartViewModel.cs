/*
 * Contract for the first login step: a settable phone number and integer country code, and a
 * read-only error. It also exposes the country code list, each entry wrapped in a
 * ListDisplayTemplate, and a start command.
 */
using System.Collections.Generic;
using System.Windows.Input;
using GarmeRia.UI.Common.Models;
using GarmeRia.Core.Models;

namespace QuaviVio.Core.UI.Subviews
{
    public interface ILoginStartViewModel
    {
        string PhoneNumber { get; set; }
        int SelectedCountryCode { get; set; }
        string InlineError { get; }
        IList<ListDisplayTemplate<CountryCodeInfo>> CountryCodeList { get; }

        ICommand StartCommand { get; }
    }
}
