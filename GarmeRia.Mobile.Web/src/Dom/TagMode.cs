namespace GarmeRia.Mobile.Web.Dom
{
  /// <summary>
  /// Auto leaves the choice of tag form to the renderer.
  /// </summary>
  public enum TagMode
  {
    Auto,

    /// <summary>
    /// use a self closing tag, e.g. &lt;input type="text" /&gt;
    /// </summary>
    Single,

    /// <summary>
    /// use a tag with open and close - NOT a void input
    /// </summary>
    OpenClose
  }
}
