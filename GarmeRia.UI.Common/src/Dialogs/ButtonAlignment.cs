namespace GarmeRia.UI.Common.Dialogs
{
    /// <summary>
    /// Layout of a dialog's two buttons, passed as its name in a string property. The second set
    /// of names is the one the app's dialogs use; each equals the first-set layout it draws.
    /// </summary>
    public enum ButtonAlignment
    {
        Start,
        End,
        Fill,
        Centered,
        CombinedCenter,
        PushedIn,
        PushedOut,

        Left = Start,
        Right = End,
        Balanced = Fill,
        Center = Centered,
        SideBySideCenter = CombinedCenter,
        SideBySideRight = PushedIn,
        SideBySideLeft = PushedOut
    }
}
